// Tests of the battle jobs (load and boosts, talks and the hero, move, attack, enemies, victory) and the rules they rest on.
// Shared helpers, also for BattleSkillTests: BattleTests.EnterMap01(run) plays a returning player from the start into
// map01's battle (menu, map, loading, boost shop, the talk) until the hero stands on the field; BattleTests.Fight(run, n)
// fights the nearest enemies for n rounds; Hero, State, Enemies() and RunTo(run, x, z) look at and steer the battle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class BattleTests
{
	const string Map01 = "UICamera/HomeView/MapView/Arts/art1/BG/P1/map01/Bg";
	const string Map02 = "UICamera/HomeView/MapView/Arts/art1/BG/P2/map02/Bg";
	const string Attack = "UICamera/PlayingView/HeroMenu/Attack";

	// From the start through the menu to the chosen map's loading overlay, filled and waiting for a tap;
	// chosen runs once the map is picked, before the battle starts.
	internal static string LoadMap(GameRun run, string map = Map01, Action chosen = null)
	{
		run.ToMenu("click " + map, "wait 1");
		if (chosen != null)
			chosen();
		return run.Do("click UICamera/MapStartView/Start", "wait 6", "screen");
	}

	// From the start into map01's battle: loaded, boost shop closed, the talk read, the hero on the field.
	internal static void EnterMap01(GameRun run, Action chosen = null)
	{
		LoadMap(run, Map01, chosen);
		run.Do("click UICamera/ChangingView/Bg", "wait 1", "click UICamera/BufferView/Content/Start", "wait 1",
			"click UICamera/TalkView/Bg", "wait 1");
	}

	internal static HeroComponent Hero { get { return (HeroComponent)Object.FindObjectOfType(typeof(HeroComponent)); } }

	// The enemies that may still be fought.
	internal static NewSoldierComponent[] Enemies()
	{
		return ((NewSoldierComponent[])Object.FindObjectsOfType(typeof(NewSoldierComponent))).Where(e => e.isAttackAble).ToArray();
	}

	static int[] Waves()
	{
		return ((WaveComponent[])Object.FindObjectsOfType(typeof(WaveComponent))).Select(w => w.index).Distinct().OrderBy(i => i).ToArray();
	}

	static float Distance(Component a, Vector3 b)
	{
		Vector3 d = a.transform.position - b;
		d.y = 0;
		return d.magnitude;
	}

	internal static SceneManager.GameState State { get { return SceneManager.getSceneManager().state; } }

	// Runs the hero towards a point of the ground (one-finger drag; speed 5), all the way or for that long.
	internal static void RunTo(GameRun run, float x, float z, float seconds = -1)
	{
		Vector3 way = new Vector3(x, 0, z) - Hero.transform.position;
		float ahead = Camera.main.transform.TransformDirection(Vector3.forward).z;
		Vector3 dir = new Vector3(way.x, 0, way.z / ahead).normalized;
		run.Do(string.Format(CultureInfo.InvariantCulture, "touch 200 200 {0} {1} {2}", 200 + dir.x * 100, 200 + dir.z * 100, seconds < 0 ? way.magnitude / 5f : seconds));
	}

	// Fights as a person does: runs to the nearest enemy that counts and holds the attack button, while the
	// battle goes on, for at most that many rounds.
	internal static void Fight(GameRun run, int rounds, Func<NewSoldierComponent, bool> counts = null)
	{
		for (int i = 0; i < rounds && State == SceneManager.GameState.PLAYING; i++)
		{
			NewSoldierComponent near = Enemies().Where(e => counts == null || counts(e))
				.OrderBy(e => Vector3.Distance(e.transform.position, Hero.transform.position)).FirstOrDefault();
			if (near == null)
			{
				run.Do("wait 1");
				continue;
			}
			float far = Vector3.Distance(near.transform.position, Hero.transform.position);
			if (far > 1.5f)
				RunTo(run, near.transform.position.x, near.transform.position.z, Math.Min(1f, (far - 1f) / 5f));
			run.Do("press " + Attack + " 1");
		}
	}

	[Fact]
	public void LoadingThenTheBoostShopRefusesWhenShortSellsAndStartCloses()
	{
		using (var run = new GameRun())
		{
			string loaded = LoadMap(run);
			Assert.Contains("Progress [bar 1.00]", loaded);
			Assert.Contains("Touch \"Tap to start\"", loaded);
			string shop = run.Do("click UICamera/ChangingView/Bg", "wait 1", "screen");
			Assert.DoesNotContain("ChangingView", shop);
			Assert.Contains("Desc \"Health +10% in the next battle.\"", shop);

			Constrant.currentInfo.gold = 150;
			string refused = run.Do("click UICamera/BufferView/Content/List/b03/Bg", "wait 1", "screen");
			Assert.Contains("Content \"Not enough gold.\"", refused);
			Assert.Equal(150, Constrant.currentInfo.gold);
			Constrant.currentInfo.gold = 1000;
			run.Do("click UICamera/ConfirmMenu/Confirm", "wait 1", "click UICamera/BufferView/Content/List/b03/Bg", "wait 1");
			Assert.Equal(800, Constrant.currentInfo.gold);

			string battle = run.Do("click UICamera/BufferView/Content/Start", "wait 1", "click UICamera/TalkView/Bg", "wait 1", "screen");
			Assert.DoesNotContain("BufferView", battle);
			Assert.Contains("Value \"370/370\"", battle); // health 336 and 10%
		}
	}

	[Fact]
	public void TalkComesBeforeTheBattleThenTheHeroStandsAtTheHeroPoint()
	{
		using (var run = new GameRun())
		{
			LoadMap(run);
			string talk = run.Do("click UICamera/ChangingView/Bg", "wait 1", "click UICamera/BufferView/Content/Start", "wait 1", "screen");
			Assert.Contains("Content \"They are after our base. Hold them back!\"", talk);
			Assert.Null(GameObject.Find("HeroObj"));

			string field = run.Do("click UICamera/TalkView/Bg", "wait 1", "screen");
			Assert.DoesNotContain("TalkView", field);
			Assert.Contains("Attack [button NORMAL]", field);
			Assert.Equal(GameObject.Find("Map/HeroPoint").transform.position, Hero.transform.position);
			Assert.Equal(SceneManager.GameState.PLAYING, State);
		}
	}

	[Fact]
	public void TouchDragSteersTheHeroAndReleaseStopsIt()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			Vector3 start = Hero.transform.position;
			run.Do("touch 200 200 300 200 1");
			Vector3 moved = Hero.transform.position;
			run.Do("wait 1");

			Assert.InRange(moved.x - start.x, 4f, 6f); // speed 5 to the right
			Assert.Equal(start.z, moved.z, 2);
			Assert.Equal(moved, Hero.transform.position);
			Assert.Equal(HeroComponent.HeroState.STAY, Hero.state);

			// A finger lifted while the hero can't be steered is let go: the next drag steers from where it lands.
			Hero.isControlAble = false;
			run.Do("touch 200 200 300 200 0.5");
			Hero.isControlAble = true;
			start = Hero.transform.position;
			run.Do("touch 400 200 400 300 1");
			Assert.InRange(Vector3.Distance(start, Hero.transform.position), 4f, 6f);
			Assert.InRange(Hero.transform.position.x - start.x, -0.5f, 0.5f); // up the screen, not to the right
		}
	}

	[Fact]
	public void AttackButtonRunsTheFourHitComboOnEnemiesInFrontAndTheFourthKnocksBack()
	{
		using (var run = new GameRun())
		{
			// The first wave is made tough enough to take a whole combo.
			EnterMap01(run, () => { foreach (string kind in new[] { "s01", "s02", "s03", "s04" }) Constrant.baseInfo.enemies[kind][0].e_blood = 1000; });
			for (int i = 0; i < 60 && !Enemies().Any(e => Distance(e, Hero.transform.position) < 2.5f); i++)
				run.Do("wait 0.25");
			// A blow that stuns the hero may cut a swing short; the person then swings again.
			Animation swing = Hero.transform.Find("body").animation;
			string swings = "";
			bool numbers = false, combo = false;
			for (int i = 0; i < 24 && !combo; i++)
			{
				var before = Enemies().ToDictionary(e => e, e => (blood: e.getSoliderBlood(), away: Distance(e, Hero.transform.position)));
				string shown = run.Do("press " + Attack + " 0.1", "wait 0.3", "screen");
				swings += Enumerable.Range(1, 4).FirstOrDefault(n => swing.IsPlaying("Attack" + n));
				var hit = before.Keys.Where(e => e.getSoliderBlood() < before[e].blood).ToList();
				numbers |= hit.Any(e => Regex.IsMatch(shown, "(Attack|Crit)Text \"" + (before[e].blood - e.getSoliderBlood()) + "\""));
				run.Do("wait 0.6");
				combo = swings.EndsWith("1234") && hit.Any(e => Distance(e, Hero.transform.position) - before[e].away > 1.5f);
			}

			Assert.True(combo, swings);
			Assert.True(numbers);
		}
	}

	[Fact]
	public void EnemiesComeFromTheirBornPointsRoundTheRockAndAttackTheHero()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 8", "click UICamera/DailyBonusView/Close", "wait 1", "click " + Map01, "wait 1", "click UICamera/MapStartView/Start");
			var seen = new Dictionary<NewSoldierComponent, Vector3>();
			for (int i = 0; i < 100 && seen.Count < 5; i++)
			{
				run.Do("wait 0.1");
				foreach (NewSoldierComponent e in Enemies().Where(e => !seen.ContainsKey(e)).ToList())
					seen[e] = e.transform.position;
			}
			// Map01's first wave: s01|2|1 at Born1, then s02, s03 and s04 at Born2, Born3 and Born4.
			string[] kinds = { "NewSoldierComponent", "NewSoldierComponent", "ArcherComponent", "WizardSoliderComponent", "MagicianComponent" };
			string[] born = { "Born1", "Born1", "Born2", "Born3", "Born4" };
			var first = seen.Keys.OrderBy(e => e.name).ToArray();
			Assert.Equal(kinds, first.Select(e => e.GetType().Name));
			for (int i = 0; i < first.Length; i++)
				Assert.InRange(Vector3.Distance(seen[first[i]], GameObject.Find("Map/" + born[i]).transform.position), 0f, 1.8f);

			// The hero waits just behind the rock: the grid leads the enemies round it.
			run.Do("wait 6", "click UICamera/ChangingView/Bg", "wait 1", "click UICamera/BufferView/Content/Start", "wait 1", "click UICamera/TalkView/Bg", "wait 1");
			Bounds rock = GameObject.Find("Map/Rock").collider.bounds;
			RunTo(run, rock.center.x, rock.center.z - rock.extents.z - 2);
			bool throughRock = false;
			for (int i = 0; i < 100 && !Enemies().Any(e => Distance(e, Hero.transform.position) < 2.5f); i++)
			{
				run.Do("wait 0.2");
				throughRock |= Enemies().Any(e => Math.Abs(e.transform.position.x - rock.center.x) < rock.extents.x && Math.Abs(e.transform.position.z - rock.center.z) < rock.extents.z);
			}
			Assert.Contains(Enemies(), e => Distance(e, Hero.transform.position) < 2.5f);
			Assert.False(throughRock);
			string hurt = run.Do("screen");
			for (int i = 0; i < 20 && hurt.Contains("Value \"336/336\""); i++)
				hurt = run.Do("wait 0.5", "screen");
			Assert.DoesNotContain("Value \"336/336\"", hurt);
		}
	}

	[Fact]
	public void WaveComesOnItsCountdownThoughTheOneBeforeLives()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run, () => Constrant.CurrentMap.enemyperiod = "3");
			Assert.Equal(new[] { 1 }, Waves());
			string marks = run.Do("wait 4", "screen");
			Assert.Equal(new[] { 1, 2 }, Waves());
			Assert.Equal(2, Regex.Matches(marks, @"Wave\(Clone\) \[toggle coming\]").Count);
		}
	}

	[Fact]
	public void WaveFollowsTheOneBeforeItAndATriggerWaveWaitsForTheHeroAndOpensTheDoor()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run, () => Constrant.CurrentMap.enemyperiod = "1000");
			run.Do("wait 3");
			Assert.Equal(new[] { 1 }, Waves());
			foreach (NewSoldierComponent e in Enemies())
				e.reduceObjectBlood(1000);
			run.Do("wait 5");
			Assert.Equal(new[] { 2 }, Waves());
			// The changing soldier of the second wave turns into another when it falls.
			for (int i = 0; i < 4 && Waves().Length > 0; i++)
			{
				foreach (NewSoldierComponent e in Enemies())
					e.reduceObjectBlood(1000);
				run.Do("wait 3");
			}
			run.Do("wait 3");
			Assert.Empty(Waves());
			Assert.NotNull(GameObject.Find("Map/Door1"));
			Assert.Equal(SceneManager.GameState.PLAYING, State);

			Vector3 trigger = GameObject.Find("Map/Trigger1").transform.position;
			RunTo(run, trigger.x, trigger.z);
			run.Do("wait 1");
			Assert.Null(GameObject.Find("Map/Door1"));
			Assert.Equal(new[] { 3 }, Waves());
			Assert.IsType<BossBloodComponent>(Assert.Single(Enemies()));
		}
	}

	[Fact]
	public void DamageIsForceLessDefenceTimesTheTypeRateAndACritAddsHalf()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			// Defence 5 takes 5/(5+50) off; typeData: electric on fire 1.5, physic on physic 1; a crit is 1.5 times.
			Assert.Equal(37, Hit<ArcherComponent>("physic", 40, 0));
			Assert.Equal(28, Hit<WizardSoliderComponent>("electric", 20, 0));
			Assert.Equal(29, Hit<MagicianComponent>("physic", 20, 100));
			// Dodge 5 against hit 95 misses one swing in twenty (5*100/(5+95)).
			ArcherComponent archer = (ArcherComponent)Object.FindObjectOfType(typeof(ArcherComponent));
			int missed = Enumerable.Range(0, 100).Count(i => archer.physicalAttacked(new AttackInfo { hit = 95, weapon = new Equipment { type = "physic" }, objectTranform = Hero.transform }).ismiss);
			Assert.InRange(missed, 1, 15);
			// A swing that turns to the best-aligned enemy strikes one standing within a unit behind the hero once, not twice.
			NewSoldierComponent[] two = Enemies().Take(2).ToArray();
			two[0].transform.position = Hero.transform.position + new Vector3(-0.6f, 0, -0.3f);
			two[1].transform.position = Hero.transform.position + new Vector3(2, 0, 0.5f);
			foreach (NewSoldierComponent e in two)
				e.GetComponent<Rigidbody>().isKinematic = true;
			run.Do("press " + Attack + " 0.1", "wait 0.3");
			Assert.Equal(new[] { 4, 4 }, two.Select(e => e.getSoliderBlood()));
		}
	}

	[Fact]
	public void KillingAllWavesWinsCommitsAndTheResultAddsTheRewardsThenRetryReloads()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			Fight(run, 60);
			Assert.Empty(Waves());
			Vector3 trigger = GameObject.Find("Map/Trigger1").transform.position;
			RunTo(run, trigger.x, trigger.z);
			run.Do("wait 1");
			Fight(run, 60);
			Assert.Equal(SceneManager.GameState.VICTORY, State);
			int time = Mathf.CeilToInt(SceneManager.getSceneManager().getBattlePeriod()), lost = SceneManager.getSceneManager().getLostBlood();
			string result = run.Do("wait 6", "screen");
			Assert.Contains("method=mapbasic.commitBattleResult&mapid=map01&time=" + time + "&lostblood=" + lost + "&", run.Output.ToString());
			Assert.Contains("TimeValue \"" + time / 60 + " min " + time % 60 + " s\"", result);
			Assert.Contains("LostValue \"" + lost + "\"", result);
			Assert.Contains("ResultScore [toggle star", result);
			Assert.Contains("GoldValue \"80\"", result);
			Assert.Contains("Num \"X1\"", result);
			Assert.Equal(20080, Constrant.currentInfo.gold);
			Assert.Equal(6, Constrant.currentInfo.stone1);
			Assert.Equal(410, Constrant.currentInfo.hero.exp);

			string again = run.Do("click UICamera/BattleResultView/Step2/Retry", "wait 7", "click UICamera/ChangingView/Bg", "wait 1",
				"click UICamera/BufferView/Content/Start", "wait 1", "screen");
			Assert.DoesNotContain("TalkView", again);
			Assert.Contains("Attack [button NORMAL]", again);
			Assert.Equal(SceneManager.GameState.PLAYING, State);
		}
	}

	[Fact]
	public void KillingTheNumberOfAKindWinsThenHomeReturnsToTheMenu()
	{
		using (var run = new GameRun())
		{
			LoadMap(run, Map02);
			run.Do("click UICamera/ChangingView/Bg", "wait 1", "click UICamera/BufferView/Content/Start", "wait 1");
			// Map02 is won by killing two s01 soldiers: those carry the pass mark.
			Fight(run, 60, e => e.GetComponent<MapPassTargetComponent>() != null);
			Assert.Equal(SceneManager.GameState.VICTORY, State);
			Assert.Contains(Enemies(), e => e.GetComponent<MapPassTargetComponent>() == null);
			string result = run.Do("wait 6", "screen");
			Assert.Contains("method=mapbasic.commitBattleResult&mapid=map02&", run.Output.ToString());
			Assert.Contains("ResultTitle [toggle victory]", result);

			string menu = run.Do("click UICamera/BattleResultView/Step2/Home", "wait 2", "screen");
			Assert.Contains("Gold \"20300\"", menu); // the first win of map02 gives 300
			Assert.Contains("Level \"LV:4\"", menu); // and 300 exp: 650 is short of level 5's 1000
			Assert.DoesNotContain("BattleResultView", menu);
		}
	}

	static int Hit<T>(string weapon, int force, int critRate) where T : NewSoldierComponent
	{
		T enemy = (T)Object.FindObjectOfType(typeof(T));
		int blood = enemy.getSoliderBlood();
		enemy.physicalAttacked(new AttackInfo { force = force, critRate = critRate, hit = 100, weapon = new Equipment { type = weapon }, objectTranform = Hero.transform });
		return blood - enemy.getSoliderBlood();
	}
}
