// Tests of the start job: LoadingScene through versions, user, tables and assets to the menu, the story or a dialog.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StartTests
{
	[Fact]
	public void ReturningPlayerReachesTheMenuWithTablesAndAssetsSaved()
	{
		using (var run = new GameRun())
		{
			// "screen" dumps the shown views into the printed text, which is where the gold
			// label's quoted value is found.
			string printed = run.Do("wait 8", "screen");
			Assert.Equal("MenuScene", Application.loadedLevelName);
			Assert.Contains("Gold \"20000\"", printed);
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gamebasic.dat")));
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "a01.Asset")));
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "english.dat")));
		}
	}

	// A failed login-prize download still reaches the menu, and its version is not stored, so the next start asks again.
	[Fact]
	public void FailedBonusDownloadStillReachesTheMenuAndIsAskedForAgain()
	{
		// The server cannot serve the login prize while bonus.json is renamed; the finally block
		// restores it so later tests get the file.
		string bonus = Path.Combine(AppContext.BaseDirectory, "Data", "bonus.json");
		File.Move(bonus, bonus + ".off");
		try
		{
			using (var run = new GameRun())
			{
				run.Do("wait 8");
				Assert.Equal("MenuScene", Application.loadedLevelName);
				// The stored login-prize version stays empty, so the next start requests it again.
				Assert.True(string.IsNullOrEmpty(Utility.loadVersions().conloginprize));
			}
		}
		finally
		{
			File.Move(bonus + ".off", bonus);
		}
	}

	[Fact]
	public void NewPlayerTapsThroughTheStoryIntoTheGuideBattle()
	{
		using (var run = new GameRun("new"))
		{
			string story = run.Do("wait 6", "screen");
			Assert.Contains("Text \"Long ago, the kingdom lived in peace.\"", story);
			// On a new player's start the progress bar is full when the first story line shows;
			// each tap on the story view moves it forward.
			Assert.Contains("ProgressBar [bar 1.00]", story);
			Assert.Contains("Text \"Then a dark army came out of the north.\"", run.Do("click UICamera/StoryView", "wait 2", "screen"));
			// Three more taps end the story and load the guide battle on map00.
			run.Do("click UICamera/StoryView", "wait 2", "click UICamera/StoryView", "wait 2", "click UICamera/StoryView", "wait 2");
			Assert.Equal("PlayingScene", Application.loadedLevelName);
			Assert.Equal("map00", Constrant.CurrentMap.mapid);
		}
	}

	[Fact]
	public void FailedVersionCheckShowsTheEnglishRetryDialogAndRetryWorksOnceTheServerIsBack()
	{
		// Starting without the server makes the version check fail; once it is started, Confirm
		// retries the check and the start reaches the menu.
		using (var run = new GameRun(startServer: false))
		{
			Assert.Contains("Content \"Could not check the game version. Retry?\"", run.Do("wait 3", "screen"));
			run.StartServer();
			run.Do("click UICamera/ConfirmMenu/Confirm", "wait 8");
			Assert.Equal("MenuScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ForcedUpgradeOpensTheUpgradeUrlAndQuits()
	{
		// A client version of 0.17 is answered with a forced upgrade, whose confirm opens the
		// upgrade address and asks the host to quit.
		using (var run = new GameRun(version: "0.17"))
		{
			Assert.Contains("Content \"A new version is out. Please upgrade to go on playing.\"", run.Do("wait 3", "screen"));
			Assert.Contains("Application.OpenURL: https://example.com/upgrade", run.Do("click UICamera/ConfirmMenu/Confirm"));
			Assert.True(Host.QuitRequested);
		}
	}

	[Fact]
	public void SecondStartReadsTheCacheAndDownloadsOnlyTheMissingFile()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 8");
			File.Delete(Path.Combine(Application.persistentDataPath, "a01.Asset"));
			// The second start is a new player process on the same data folder.
			var start = new ProcessStartInfo("dotnet", "Player.dll --data " + Application.persistentDataPath) {
				WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
			// The second process reaches the same server through the GAME_SERVER environment
			// variable.
			start.Environment["GAME_SERVER"] = GameRun.Server;
			Process player = Process.Start(start);
			player.StandardInput.Write("wait 8\nscreen\nquit\n");
			// Output is read to the end before waiting for exit, so a full output pipe cannot
			// block the child while the test waits on it.
			string printed = player.StandardOutput.ReadToEnd();
			player.WaitForExit();
			Assert.Contains("HomeView", printed);
			// No getGameBaseInfo call means the tables came from the saved cache, and the single
			// download match shows only the deleted a01.Asset was fetched.
			Assert.DoesNotContain("getGameBaseInfo", printed);
			Assert.Contains("download?filename=a01.Asset", printed);
			Assert.Single(Regex.Matches(printed, "download\\?"));
		}
	}
}
