// Tests of the player stand-in: a scripted command list run against the game-server stand-in.
using Xunit;

[Collection("Engine")]
public class PlayerTests
{
	[Fact]
	public void StartReachesTheMenuAndClicksActOnIt()
	{
		using (var run = new GameRun())
		{
			string screen = run.ToMenu("click UICamera/HomeView/MapView/Arts/art1/BG/P1/map01/Bg", "wait 1", "screen");
			Assert.Contains("Gold \"20000\"", screen);
			Assert.DoesNotContain("DailyBonusView", screen);
			Assert.Contains("MapId \"map01\"", screen);
		}
	}
}
