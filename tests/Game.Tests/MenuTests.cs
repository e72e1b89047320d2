// Tests of the menu jobs of a returning player (home header, equipment, stones, skills, talents, maps, daily challenge) and the rules they rest on.
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class MenuTests
{
	/// <summary>
	/// Each path constant is a prefix that the tests join with object names under the home view,
	/// the hero list, the first art's map background and the confirm dialog's message text.
	/// </summary>
	const string Home = "UICamera/HomeView/";
	const string List = Home + "HeroView/List/";
	const string Map = Home + "MapView/Arts/art1/BG/";
	const string Confirm = "UICamera/ConfirmMenu/Content";

	/// <summary>
	/// Reads the shown string of a SpriteText on the object that GamePlayer.Lookup resolves, so the
	/// assertions compare what the player sees rather than the model behind it.
	/// </summary>
	static string Text(string path)
	{
		return GamePlayer.Lookup(path).GetComponent<SpriteText>().Text;
	}

	/// <summary>
	/// Shortcut to the live user record; tests write to it directly to set up shortages before a
	/// click, and read it back to check what a job changed.
	/// </summary>
	static UserData User { get { return Constrant.currentInfo; } }

	[Fact]
	public void HomeHeaderShowsStatsCurrenciesAndNewBadges()
	{
		using (var run = new GameRun())
		{
			run.ToMenu();
			string[] header = { "Level", "Force", "Defense", "Blood", "Magic", "Hit", "Crit", "Gold", "Diamond", "HeroMark/Text", "SkillMark/Text", "TalentMark/Text" };
			// The expected strings are paired in order with the header paths, so adding or moving
			// a path means moving its expected value too.
			Assert.Equal(new[] { "LV:3", "61", "19", "336", "130", "95", "14", "20000", "500", "2", "2", "5" }, header.Select(p => Text(Home + p)));
			// The precision argument compares the bar value rounded to 2 decimal places, so any
			// value that rounds to 0.17 passes.
			Assert.Equal(0.17f, GameObject.Find(Home + "LevelProgress").GetComponent<UIProgressBar>().Value, 2);
		}
	}

	[Fact]
	public void EquipmentBuyTakesTheGoldThenUseEquipsAndUpgradeRaisesTheLevel()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Home + "HeroTab", "wait 1", "click " + Home + "HeroView/ArmorTab", "wait 1", "click " + List + "ArmorItem(Clone)#2/Buy", "wait 2");
			Assert.Equal("19200", Text(Home + "Gold"));
			// The hero badge counts down from 2 to 1 once the armor is bought.
			Assert.Equal("1", Text(Home + "HeroMark/Text"));
			Assert.Equal(1, User.hero.armorsLevel["a02"]);

			run.Do("click " + List + "ArmorItem(Clone)#2/Use", "wait 2");
			Assert.Equal("a02", User.hero.armor_key);
			Assert.NotNull(GameObject.Find(Home + "HeroView/ArmorPoint/a02(Clone)"));
			// Equipping a02 raises shown defense from 19 to 22, and its level-2 upgrade below
			// raises it to 30.
			Assert.Equal("22", Text(Home + "Defense"));

			run.Do("click " + List + "ArmorItem(Clone)#2/Upgrade", "wait 2");
			// The upgrade is paid in diamonds: 500 minus 10.
			Assert.Equal("490", Text(Home + "Diamond"));
			Assert.Equal("LV:2", Text(List + "ArmorItem(Clone)#2/Level"));
			Assert.Equal("30", Text(Home + "Defense"));
		}
	}

	[Fact]
	public void EquipmentBuyIsRefusedWhenShort()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Home + "HeroTab", "wait 1", "click " + Home + "HeroView/ArmorTab", "wait 1");
			User.gold = 799;
			string printed = run.Do("click " + List + "ArmorItem(Clone)#2/Buy", "wait 2");
			Assert.Equal("Not enough gold.", Text(Confirm));
			// The printed output has no buyArmor request, so the refusal comes before any request
			// is sent, and no armor level is recorded.
			Assert.DoesNotContain("buyArmor", printed);
			Assert.False(User.hero.armorsLevel.ContainsKey("a02"));
		}
	}

	[Fact]
	public void EquipmentPreviewShowsTheStatDifferences()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Home + "HeroTab", "wait 1", "click " + List + "w02/Bg", "wait 1");
			Assert.Equal("-6", Text(Home + "Preview/Force"));
			Assert.Equal("-1", Text(Home + "Preview/Crit"));
			// A null text counts the same as an empty one: no defense difference is shown.
			Assert.Equal("", Text(Home + "Preview/Defense") ?? "");
		}
	}

	// The price shows one currency (diamond, stone3, stone2, stone1, then gold); the checks refuse on the first short one (diamond, gold, stones).
	[Fact]
	public void PriceShowsOneCurrencyAndTheFirstShortOneRefuses()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Home + "HeroTab", "wait 1");
			// w01 is priced in 2 stone1 and w02 in 10 diamonds, each showing one currency, as the
			// comment above says.
			Assert.Equal(new[] { "stone1", "2" }, new[] { GameObject.Find(List + "w01/Price").GetComponent<UIStateToggleBtn>().StateName, Text(List + "w01/Price/Text") });
			Assert.Equal(new[] { "diamond", "10" }, new[] { GameObject.Find(List + "w02/Price").GetComponent<UIStateToggleBtn>().StateName, Text(List + "w02/Price/Text") });

			User.stone1 = 0;
			run.Do("click " + List + "w01/Upgrade", "wait 1");
			Assert.Equal("Not enough small stones.", Text(Confirm));
			User.diamond = 0;
			// The Confirm click closes the first refusal dialog before w02 is tried, so the second
			// message is read from a fresh dialog.
			run.Do("click UICamera/ConfirmMenu/Confirm", "wait 1", "click " + List + "w02/Upgrade", "wait 1");
			Assert.Equal("Not enough diamonds.", Text(Confirm));
			// Both refusals leave w01 at level 2.
			Assert.Equal(2, User.hero.weaponsLevel["w01"]);
		}
	}

	[Fact]
	public void StonesCombineThreeIntoOneOfTheNextTierAndAreRefusedBelowThree()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Home + "HeroTab", "wait 1", "click " + Home + "HeroView/OtherTab", "wait 1", "click " + List + "StoneItem(Clone)/Buy", "wait 1");
			Assert.Equal("Combine 3 small stones into 1 medium stone?", Text(Confirm));
			run.Do("click UICamera/ConfirmMenu/Confirm", "wait 2");
			Assert.Equal(new[] { 2, 4, 1 }, new[] { User.stone1, User.stone2, User.stone3 });
			Assert.Equal("x2", Text(List + "StoneItem(Clone)/Num"));
			Assert.Equal("x4", Text(List + "StoneItem(Clone)#2/Num"));

			run.Do("click " + List + "StoneItem(Clone)/Buy", "wait 1");
			// Two small stones are one short of the three a combine needs, and the count stays at
			// 2.
			Assert.Equal("You need 3 stones to combine.", Text(Confirm));
			Assert.Equal(2, User.stone1);
		}
	}

	[Fact]
	public void SkillIsRefusedWhenShortThenLearnedAndEquippedByDrag()
	{
		using (var run = new GameRun())
		{
			const string skills = Home + "SkillView/";
			run.ToMenu("click " + Home + "SkillTab", "wait 1", "click " + skills + "Points/P2/landchop/Bg", "wait 1");
			User.gold = 50;
			run.Do("click " + skills + "Study", "wait 1");
			Assert.Equal("Not enough gold.", Text(Confirm));
			Assert.False(User.hero.skillsLevel.ContainsKey("landchop"));

			User.gold = 20000;
			// Learning landchop takes 100 gold (20000 to 19900); the refusal at 50 is below that
			// price.
			run.Do("click UICamera/ConfirmMenu/Confirm", "wait 1", "click " + skills + "Study", "wait 2");
			Assert.Equal(1, User.hero.skillsLevel["landchop"]);
			Assert.Equal("19900", Text(Home + "Gold"));
			Assert.Equal("LV:1", Text(skills + "LevelBg/Level"));

			string printed = run.Do("drag " + skills + "Points/P2/landchop/landchop " + skills + "Slot2", "wait 2");
			// Dropping on Slot2 sends index=2, and landchop ends up as the second entry of the
			// hero's skill list.
			Assert.Contains("herobasic.useSkill&skillid=landchop&index=2", printed);
			Assert.Equal(new[] { "whirlwind", "landchop", "armorup" }, User.hero.skills);
			Assert.NotNull(GameObject.Find(skills + "Slot2/landchop(Clone)"));
		}
	}

	[Fact]
	public void TalentIsRefusedWhenShortThenLearned()
	{
		using (var run = new GameRun())
		{
			const string talents = Home + "TalentView/";
			run.ToMenu("click " + Home + "TalentTab", "wait 1", "click " + talents + "Points/P2/TalentItem(Clone)/Bg", "wait 1");
			User.gold = 100;
			run.Do("click " + talents + "Study", "wait 1");
			Assert.Equal("Not enough gold.", Text(Confirm));
			Assert.False(User.hero.talentsLevel.ContainsKey("bloodrecover"));

			User.gold = 20000;
			run.Do("click UICamera/ConfirmMenu/Confirm", "wait 1", "click " + talents + "Study", "wait 2");
			Assert.Equal(1, User.hero.talentsLevel["bloodrecover"]);
			// bloodrecover takes 150 gold, which is more than the 100 set before the refused
			// study.
			Assert.Equal("19850", Text(Home + "Gold"));
			Assert.Equal("Lv:1", Text(talents + "Level"));

			run.Do("click " + talents + "Points/P6/TalentItem(Clone)/Bg", "wait 1", "click " + talents + "Study", "wait 2");
			Assert.Equal("20", Text(Home + "Defense")); // 19 with the armor talent's 5%, shown right after the study
		}
	}

	[Fact]
	public void LockedMapAnswersWhyAndAnOpenOneStartsTheBattle()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Map + "P3/map03/Bg", "wait 1");
			// map03 is star-gated and answers with its star count; map02 opens a start view
			// instead.
			Assert.Equal("You need 1 stars to open this map.", Text(Confirm));
			run.Do("click UICamera/ConfirmMenu/Confirm", "wait 1", "click " + Map + "P2/map02/Bg", "wait 1");
			Assert.Equal("map02", Text("UICamera/MapStartView/MapId"));
			run.Do("click UICamera/MapStartView/Start", "wait 2");
			Assert.Equal("PlayingScene", Application.loadedLevelName);
			Assert.Equal("map02", Constrant.CurrentMap.mapid);
		}
	}

	[Fact]
	public void MapWithMissingArtDownloadsItBeforeTheBattle()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Map + "P2/map02/Bg", "wait 1");
			string scene = Path.Combine(Application.persistentDataPath, "scene01.Asset");
			File.Delete(scene);
			run.Do("click UICamera/MapStartView/Start", "wait 1");
			// Without the scene file the start stays in MenuScene and waits for a confirm; the
			// confirm triggers the download, after which the file exists and the battle loads.
			Assert.Equal("MenuScene", Application.loadedLevelName);
			string printed = run.Do("click UICamera/ConfirmMenu/Confirm", "wait 3");
			Assert.Contains("download?filename=scene01.Asset", printed);
			Assert.True(File.Exists(scene));
			Assert.Equal("PlayingScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void DailyChallengeDifficultyFetchesTheDailyMapAndStartsTheBattle()
	{
		using (var run = new GameRun())
		{
			run.ToMenu("click " + Home + "ChallengeView/Daily", "wait 1");
			// Only Easy is checked as disabled; Hard is then clicked to start the daily battle.
			Assert.False(GameObject.Find(Home + "ChallengeView/Panel/Easy").GetComponent<UIButton>().controlIsEnabled);
			try
			{
				string printed = run.Do("click " + Home + "ChallengeView/Panel/Hard", "wait 3");
				Assert.Contains("mapbasic.dailyChallengeMapdata", printed);
				Assert.True(Constrant.isDailyTask);
				Assert.Equal(Constrant.DifficultyHard, Constrant.dailyDifficultyFactor);
				Assert.Equal("PlayingScene", Application.loadedLevelName);
			}
			finally
			{
				Constrant.isDailyTask = false;
				Constrant.dailyDifficultyFactor = Constrant.DifficultyNormal;
			}
		}
	}

	// Base level values plus the three pieces; force and blood with their talent %, then each buffer %, rounding up after each step.
	[Fact]
	public void HeroStatsSumLevelEquipmentTalentsAndBuffers()
	{
		using (var run = new GameRun())
		{
			run.ToMenu();
			try
			{
				var stats = new HeroPropertyComponent();
				Assert.Equal(new[] { 61, 19, 336 }, new[] { stats.getForce(), stats.getDefense(), stats.getBlood() });
				Constrant.buffers[Constrant.Buffer_Attack] = new BufferItemData { effectvalue = "10" };
				Constrant.buffers[Constrant.Buffer_Blood] = new BufferItemData { effectvalue = "10" };
				// With 10% attack and blood buffers, force 61 becomes 67.1, rounded up to 68, and
				// blood 336 becomes 369.6, rounded up to 370; defense has no buffer and stays 19.
				Assert.Equal(new[] { 68, 19, 370 }, new[] { stats.getForce(), stats.getDefense(), stats.getBlood() });
				// init puts w02 at level 3, a02 and d02 at level 1 on the same component, while
				// the 10% buffers stay in place.
				stats.init("w02", 3, "a02", 1, "d02", 1);
				Assert.Equal(new[] { 97, 22, 382 }, new[] { stats.getForce(), stats.getDefense(), stats.getBlood() });
			}
			finally
			{
				// The buffer table is static and would carry these 10% entries into later tests,
				// so it is cleared whatever the outcome.
				Constrant.buffers.Clear();
			}
		}
	}

	// A map opens when the one before is played, or (star-gated) when enough maps of its art have 3 stars.
	[Fact]
	public void MapsUnlockByTheMapBeforeAndByThreeStarMaps()
	{
		using (var run = new GameRun())
		{
			run.ToMenu();
			User.hero.map_stars["map01"].star = 3;
			// With map01 at 3 stars, map01 reads played, map02 opens because the map before it was
			// played, and map03 opens through the star count.
			Assert.Equal(new[] { "played", "open", "open" }, ArtStates());

			User.hero.map_stars.Remove("map01");
			// With map01's record removed, map01 is open, map02 is locked since nothing before it
			// was played, and map03 lacks the stars it needs.
			Assert.Equal(new[] { "open", "locked", "needstars" }, ArtStates());
		}
	}

	/// <summary>
	/// Builds a throwaway view of the first art and reads each map item's background button state
	/// in child order; the view is then destroyed so it does not stay in the scene.
	/// </summary>
	static string[] ArtStates()
	{
		var art = new GameObject("Art").AddComponent<ArtViewComponent>();
		art.init(Constrant.maps.arts[0]);
		string[] states = art.GetComponentsInChildren<MapItemComponent>().Select(m => m.bgButton.StateName).ToArray();
		Object.Destroy(art.gameObject);
		return states;
	}
}
