// More tests of the battle jobs (hero skills, enemy kinds and skills, drops and breakables, defeat and revive, pause,
// the daily and the guide battles) and the rules they rest on. Enters and fights battles through BattleTests' helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static BattleTests;

/// <summary>
/// Shares the "Engine" collection with BattleTests, so xUnit runs all these tests one after another
/// and not in parallel with BattleTests. That matters because each test changes static tables such
/// as Constrant.baseInfo and finds objects by type across the whole scene.
/// </summary>
[Collection("Engine")]
public class BattleSkillTests
{
	/// <summary>
	/// Tap appends the slot and the skill key to this prefix. For example, slot 3 with "armorup"
	/// gives "UICamera/PlayingView/SkillMenu/Skill3/armorup(Clone)".
	/// </summary>
	const string Skills = "UICamera/PlayingView/SkillMenu/";

	/// <summary>
	/// The manager is looked up again on every access, so it always belongs to the scene loaded at
	/// that moment. FindObjectOfType gives null when no HeroEventManager exists, such as outside a
	/// battle.
	/// </summary>
	static HeroEventManager Events { get { return (HeroEventManager)Object.FindObjectOfType(typeof(HeroEventManager)); } }

	/// <summary>
	/// This wrapper is also passed as a method group to ToDictionary, which snapshots each enemy's
	/// blood.
	/// </summary>
	static int Blood(NewSoldierComponent enemy) { return enemy.getSoliderBlood(); }

	// Whether any of these enemies has lost blood since (or died).
	static bool Hurt(Dictionary<NewSoldierComponent, int> before)
	{
		// An enemy counts as hurt either when it can no longer be attacked or when its blood is
		// below the snapshot. For example, a snapshot {A:60, B:60} with A now at 45 gives true.
		return before.Any(kv => !kv.Key.isAttackAble || Blood(kv.Key) < kv.Value);
	}

	/// <summary>
	/// This is the first map of the first art. Tests change its waves and fields after Menu and
	/// before EnterMap01, so the battle built from it uses those changes.
	/// </summary>
	static MapData Map01 { get { return Constrant.maps.arts[0].maps[0]; } }

	// The menu, loaded, before any map is chosen: the game's tables are there to look at.
	static void Menu(GameRun run)
	{
		// It waits up to 30 s, checking every half second, and does not fail on a timeout; a later
		// step then fails instead.
		Until(run, () => Shown("UICamera/HomeView"), 30);
	}

	static NewSoldierComponent Nearest()
	{
		// Distance here is the full 3D distance, height included. The result is null once no enemy
		// can be attacked.
		return Enemies().OrderBy(e => Vector3.Distance(e.transform.position, Hero.transform.position)).FirstOrDefault();
	}

	// Taps the skill's button once the hero may cast (no skill lock, under control; aimed: an enemy within 3 units, turned
	// to with a short step), again if a blow stunned the hero meanwhile; returns the magic spent.
	static int Cast(GameRun run, int slot, string key, bool aim = false)
	{
		// A spent value of 0 means the tap did nothing, for example because a blow stunned the
		// hero. The loop then tries again, up to 200 times.
		int spent = 0;
		for (int i = 0; i < 200 && spent == 0; i++)
		{
			// `&&` binds tighter than `||`, so the 3-unit distance test applies only when aim is
			// set. Each refused round lets 0.1 s of game time pass.
			if (Events.isHeroSkillLock() || !Events.isHeroControlAble() || aim && Vector3.Distance(Nearest().transform.position, Hero.transform.position) > 3f)
			{
				run.Do("wait 0.1");
				continue;
			}
			// Both coordinates are read before any game time passes, so they belong to the same
			// enemy.
			if (aim)
				RunTo(run, Nearest().transform.position.x, Nearest().transform.position.z, 0.1f);
			spent = Tap(run, slot, key);
		}
		return spent;
	}

	// Runs the game until the hero may cast: no skill lock, under control.
	static void Ready(GameRun run)
	{
		// It waits at most 100 steps of 0.1 s and never taps. A zero from the Tap that follows
		// therefore means the button refused, not that the hero was locked.
		for (int i = 0; i < 100 && (Events.isHeroSkillLock() || !Events.isHeroControlAble()); i++)
			run.Do("wait 0.1");
	}

	// One tap on the skill's button; returns the magic spent.
	static int Tap(GameRun run, int slot, string key)
	{
		// Magic is read before the click and again after its 0.1 s wait. Any other change in that
		// window, such as regeneration, also shows up in the difference.
		int magic = Events.getHeroMagic();
		run.Do("click " + Skills + "Skill" + slot + "/" + key + "(Clone)", "wait 0.1");
		return magic - Events.getHeroMagic();
	}

	/// <summary>
	/// A skill missing from skillsLevel counts as level 1, and level n reads entry n-1. For
	/// example, "armorup" at level 1 gives skills["armorup"][0].s_magiccost.
	/// </summary>
	static int Cost(string key) { return Constrant.baseInfo.skills[key][Constrant.currentInfo.hero.skillsLevel.GetValueOrDefault(key, 1) - 1].s_magiccost; }

	static void Equip(params string[] keys)
	{
		// This needs at least three keys and tables loaded by Menu. Button SkillN holds
		// skills[N-1], and Skill0 holds rapidflash, which is not in this list. TryAdd keeps a
		// level that already exists.
		for (int i = 0; i < 3; i++)
		{
			Constrant.currentInfo.hero.skills[i] = keys[i];
			Constrant.currentInfo.hero.skillsLevel.TryAdd(keys[i], 1);
		}
	}

	[Fact]
	public void NineHeroSkillsSpendMagicShowCooldownAndTakeEffect()
	{
		// Near the enemies: the lightning, the cone blow, the whirl; a cooldown shown.
		using (var run = new GameRun())
		{
			Menu(run);
			Equip("landchop", "whirlwind", "arrowelectricity");
			EnterMap01(run);
			RunTo(run, 16, 20);
			// The tuples pair each button with its key in cast order, so the lightning is fired
			// before the cone blow and the whirl.
			foreach (var (slot, key) in new[] { (3, "arrowelectricity"), (1, "landchop"), (2, "whirlwind") })
			{
				// Each skill gets a fresh snapshot of the attackable enemies, so the damage one
				// skill did is not credited to the next.
				var before = Enemies().ToDictionary(e => e, Blood);
				Assert.Equal(Cost(key), Cast(run, slot, key, true));
				run.Do("wait 1");
				Assert.True(Hurt(before), key);
			}
			// After the three casts, at least one button must still show a single-digit countdown
			// from 1 to 7.
			Assert.Matches("CountDown \"[1-7]\"", run.Do("screen"));
		}
		// On the field: the dash, defence up, rebound, life steal.
		using (var run = new GameRun())
		{
			Menu(run);
			Equip("armorup", "rebound", "bloodthirsty");
			EnterMap01(run);
			Vector3 start = Hero.transform.position;
			// Slot 0 is not set by Equip, but rapidflash can still be cast from it.
			Assert.Equal(Cost("rapidflash"), Cast(run, 0, "rapidflash"));
			run.Do("wait 1");
			// The dash must carry the hero between 3 and 7 units from the start.
			Assert.InRange(Vector3.Distance(start, Hero.transform.position), 3f, 7f);
			Assert.Equal(Cost("armorup"), Cast(run, 1, "armorup"));
			Assert.True(Hero.GetComponent<HeroTempPropertyComponent>().defense > 0);
			Assert.Equal(Cost("rebound"), Cast(run, 2, "rebound"));
			Assert.NotNull(Hero.GetComponent<ReboundSkillComponent>());
			Assert.Equal(Cost("bloodthirsty"), Cast(run, 3, "bloodthirsty"));
			Assert.NotNull(Hero.GetComponent<BloodthirstySkillComponent>());
		}
		// God mode's model and its return, then the burn.
		using (var run = new GameRun())
		{
			Menu(run);
			Equip("godmode", "flame", "armorup");
			EnterMap01(run);
			// In this run godmode sits in slot 1, since Equip put it first.
			Assert.Equal(Cost("godmode"), Cast(run, 1, "godmode"));
			run.Do("wait 0.3");
			// The checks come 0.3 s and 1 s after the cast; the model is swapped back 10 s later.
			Assert.False(Events.isHeroSkillLock()); // the lock held while the model loads is released
			run.Do("wait 0.7");
			Assert.True(GameObject.Find("HeroObj/Hero").activeSelf);
			Assert.Null(GameObject.Find("HeroObj/body"));
			run.Do("wait 10");
			Assert.Null(GameObject.Find("HeroObj/Hero"));
			Assert.NotNull(GameObject.Find("HeroObj/body"));

			// The hero moves closer to the enemies so that the aimed flame has a target within 3
			// units.
			RunTo(run, 16, 24);
			Assert.Equal(Cost("flame"), Cast(run, 2, "flame", true));
			run.Do("wait 1");
			// Only enemies carrying the burn component are snapshotted, so the second check
			// measures burning alone.
			var burning = Enemies().Where(e => e.GetComponent<FireHellClientComponent>() != null).ToDictionary(e => e, Blood);
			Assert.NotEmpty(burning);
			run.Do("wait 1");
			Assert.True(Hurt(burning)); // burns on, second by second
		}
	}

	/// <summary>
	/// This reads the private field "info" through reflection. If the field were renamed, GetField
	/// would return null and the call would throw.
	/// </summary>
	static EnemyData Data(NewSoldierComponent enemy)
	{
		return (EnemyData)typeof(NewSoldierComponent).GetField("info", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(enemy);
	}

	static string[] GrooveSkills(EnemyData data)
	{
		// Each groove field may hold several names separated by '|', and empty fields are dropped.
		// For example, "A|B", null, "C" gives [A, B, C]. These are compared with skillLogic type
		// names.
		return new[] { data.Groove1skill, data.Groove2skill, data.Groove3skill, data.Groove4skill }
			.Where(g => !string.IsNullOrEmpty(g)).SelectMany(g => g.Split('|')).ToArray();
	}

	[Fact]
	public void EachEnemyKindFightsAsItsClassAndCastsItsGrooveSkills()
	{
		// The soldiers together, each boss on its own, then the egg.
		var battles = new List<string[]> { new[] { "s01", "s02", "s03", "s04", "s05", "s06", "s08" } };
		// This makes ten battles in all: the soldiers together, b01 to b08 one per battle, and
		// then s07. Each battle gets a fresh GameRun.
		battles.AddRange(Enumerable.Range(1, 8).Select(b => new[] { "b0" + b }));
		battles.Add(new[] { "s07" });
		foreach (string[] kinds in battles)
			using (var run = new GameRun())
			{
				// Menu must come first, because the wave tables edited next exist only once the
				// game has loaded.
				Menu(run);
				// One wave of these kinds, born at the hero's point.
				foreach (WaveData wave in Map01.waves)
					wave.compose1 = wave.compose2 = wave.compose3 = wave.compose4 = null;
				// The loop above empties the compose fields of every wave, so only this entry
				// spawns. For example, {"s01","s02"} gives "s01|1|1&s02|1|1".
				Map01.waves[0].compose1 = string.Join("&", kinds.Select(k => k + "|1|1"));
				Map01.waves[0].born1 = "HeroPoint";
				EnterMap01(run);
				SceneManager.getSceneManager().isGod = true; // the scene's own switch: blows leave the hero standing
				RunTo(run, 23, 6, 0.5f); // a step aside from the enemies' feet

				// For each enemy, this records the name of every skillLogic component ever seen on
				// it during the 40 s below (400 steps of 0.1 s).
				var cast = new Dictionary<NewSoldierComponent, HashSet<string>>();
				var shots = new HashSet<string>();
				for (int i = 0; i < 400; i++)
				{
					// Any arrow or fireball alive in this frame is recorded by its type name.
					shots.UnionWith(new[] { typeof(ArrowComponent), typeof(FireballComponent) }.Where(t => Object.FindObjectOfType(t) != null).Select(t => t.Name));
					// TryGetValue either returns the enemy's set or the conditional assignment
					// creates it, so the first sighting of an enemy adds its entry.
					foreach (NewSoldierComponent e in Enemies())
						foreach (skillLogic skill in e.GetComponents<skillLogic>())
							(cast.TryGetValue(e, out var seen) ? seen : cast[e] = new HashSet<string>()).Add(skill.GetType().Name);
					run.Do("wait 0.1");
				}
				// Current enemies are added so that one never seen with a skill component is still
				// checked; Distinct removes the overlap.
				foreach (NewSoldierComponent e in cast.Keys.Concat(Enemies()).Distinct())
				{
					EnemyData data = Data(e);
					// An enemy's data field "ai" must name the component class it was built as.
					Assert.Equal(data.ai, e.GetType().Name);
					// Kinds without groove skills are exempt; every other kind must have shown at
					// least one of its own.
					if (GrooveSkills(data).Length > 0)
						Assert.True(cast.ContainsKey(e) && cast[e].Intersect(GrooveSkills(data)).Any(), data.key + " cast none of its skills");
				}
				// Only the first battle, with the soldiers, checks projectiles. Ordinal sorting
				// puts Arrow before Fireball.
				if (kinds[0] == "s01")
					Assert.Equal(new[] { "ArrowComponent", "FireballComponent" }, shots.OrderBy(n => n)); // the archer's arrows, the wizard's fireballs
				if (kinds[0] != "s07")
					continue;
				// The egg only idles; struck down, it turns into its post-soldier where it stood.
				NewSoldierComponent egg = Enemies().Single();
				// Each of up to 30 rounds takes a 0.1 s step onto the egg and a one-second attack
				// press. The loop stops once the egg can't be attacked.
				for (int i = 0; i < 30 && egg.isAttackAble; i++)
				{
					RunTo(run, egg.transform.position.x, egg.transform.position.z, 0.1f);
					run.Do("press UICamera/PlayingView/HeroMenu/Attack 1");
				}
				run.Do("wait 3");
				NewSoldierComponent hatched = Enemies().Single();
				Assert.Equal("s01", Data(hatched).key);
				Assert.InRange(Vector3.Distance(egg.transform.position, hatched.transform.position), 0f, 2f);
			}
	}

	// Runs the game half a second at a time until the condition holds, for at most that many seconds.
	static void Until(GameRun run, Func<bool> done, int seconds)
	{
		// The condition is checked before each half-second wait, so a condition that is already
		// true costs no time. A timeout returns without failing.
		for (int i = 0; i < seconds * 2 && !done(); i++)
			run.Do("wait 0.5");
	}

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	[Fact]
	public void DropsAreTakenByWalkingOverThemAndTheCooldownDropEndsTheCooldowns()
	{
		using (var run = new GameRun())
		{
			Menu(run);
			foreach (EnemyData[] levels in Constrant.baseInfo.enemies.Values)
			{
				levels[0].dropid = "drop_blood|drop_magic|drop_attack|drop_defense|drop_cd";
				levels[0].droprate = "101|101|101|101|101";
			}
			EnterMap01(run);
			RunTo(run, 16, 20);
			// Whirlwind is cast last, so its cooldown is timed from the value of `cast` recorded
			// next.
			Assert.Equal(Cost("flame"), Cast(run, 2, "flame", true));
			Assert.Equal(Cost("whirlwind"), Cast(run, 1, "whirlwind", true));
			float cast = Time.time;
			Assert.Matches("whirlwind\\(Clone\\) \\[button NORMAL\\]\\s+Button\\s+CountDown \"7\"", run.Do("wait 0.1", "screen"));
			// The appearance of a defence drop is taken as the sign that the drops have fallen;
			// the wait lasts up to 5 s.
			Until(run, () => Object.FindObjectOfType(typeof(DropDefenseItemComponent)) != null, 5);

			// Each kind, walked over: the cooldown drop first, while whirlwind (8 s) still cools down.
			var taken = new List<string>();
			// The cooldown drop comes first, while the whirlwind cooldown is still running.
			foreach (Type kind in new[] { typeof(DropCDItemComponent), typeof(DropMagicItemComponent), typeof(DropBloodItemComponent), typeof(DropAttackItemComponent), typeof(DropDefenseItemComponent) })
			{
				var drop = (MonoBehaviour)Object.FindObjectOfType(kind);
				bool walked = drop != null; // else already taken on the way to another
				int magic = Events.getHeroMagic();
				if (walked)
					RunTo(run, drop.transform.position.x, drop.transform.position.z);
				run.Do("wait 0.1");
				// Unity's `==` treats a destroyed object as null. A drop picked up here or earlier
				// therefore both count as taken.
				if (drop == null)
					taken.Add(kind.Name);
				if (kind == typeof(DropCDItemComponent))
				{
					// Less than 8 s have passed since the cast, so the countdown could not have
					// ended by itself.
					Assert.True(Time.time - cast < 8f);
					// A CountDown with no text before the line break means the cooldown was
					// cleared.
					Assert.Matches("whirlwind\\(Clone\\) \\[button NORMAL\\]\\s+Button\\s+CountDown\\n", run.Do("screen"));
				}
				// Magic is checked only when this drop was walked to here, because `magic` was
				// read just before that walk.
				if (kind == typeof(DropMagicItemComponent) && walked)
					Assert.True(Events.getHeroMagic() >= Math.Min(Events.getHeroMaxMagic(), magic + 20)); // regeneration gives 7
			}
			// All five kinds must be gone, whether taken here or on the way to another drop.
			Assert.Equal(5, taken.Count);
			HeroTempPropertyComponent[] boosts = Hero.GetComponents<HeroTempPropertyComponent>();
			Assert.Contains(boosts, b => b.force > 0);
			Assert.Contains(boosts, b => b.defense > 0);
			// "has no receiver" is the text Unity logs for a SendMessage that found no method to
			// call.
			Assert.DoesNotContain("has no receiver", run.Output.ToString());
		}
	}

	[Fact]
	public void BoxesAndBarrelsBreakUnderTheHerosBlows()
	{
		using (var run = new GameRun())
		{
			// No Menu call is needed here, since no table is changed before entering.
			EnterMap01(run);
			Assert.True(Shown("Map/Box1") && Shown("Map/Bucket1"));
			RunTo(run, 8, 13);
			// At most six rounds: the box is struck first while it stands, then the bucket.
			for (int i = 0; i < 6 && (Shown("Map/Box1") || Shown("Map/Bucket1")); i++)
			{
				Transform left = (GameObject.Find("Map/Box1") ?? GameObject.Find("Map/Bucket1")).transform;
				RunTo(run, left.position.x, left.position.z, 0.1f);
				run.Do("press UICamera/PlayingView/HeroMenu/Attack 1", "wait 1");
			}
			Assert.False(Shown("Map/Box1"));
			Assert.False(Shown("Map/Bucket1"));
		}
	}

	[Fact]
	public void FallenHeroRevivesForDiamondsAtARisingPriceOrGoesBackToTheResult()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			RunTo(run, 16, 24);
			Vector3 fell = Vector3.zero;
			// The hero's position is kept while a hero exists, so `fell` holds the last point seen
			// before the game-over menu. The wait lasts up to 90 s among the enemies.
			Until(run, () => { fell = Hero?.transform.position ?? fell; return Shown("UICamera/GameOverMenu"); }, 90);
			string offer = run.Do("screen");
			Assert.Contains("Content \"Your hero has fallen. Revive?\"", offer);
			Assert.Contains("Count \"10\"", offer); // lifeprice 10 at the first death

			run.Do("click UICamera/GameOverMenu/Resurrect", "wait 2");
			Assert.Contains("method=mapbasic.resurrectionHero", run.Output.ToString());
			// 490 is the diamond count left after paying the first price of 10.
			Assert.Equal(490, Constrant.currentInfo.diamond);
			Assert.Equal(SceneManager.GameState.PLAYING, State);
			Assert.False(Shown("UICamera/GameOverMenu"));
			// The revived hero must stand within 1.5 units of where it fell.
			Assert.InRange(Vector3.Distance(fell, Hero.transform.position), 0f, 1.5f);

			Until(run, () => Shown("UICamera/GameOverMenu"), 90);
			Assert.Contains("Count \"15\"", run.Do("screen")); // and lifestep 5 more for each death after
			// Finishing without paying must leave the diamonds at 490.
			string result = run.Do("click UICamera/GameOverMenu/Finish", "wait 2", "screen");
			Assert.Contains("ResultTitle [toggle defeat]", result);
			Assert.Equal(490, Constrant.currentInfo.diamond);
		}
	}

	[Fact]
	public void ReviveForMoneyStaysUnpaidAndShortDiamondsOpenTheExtraShop()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			RunTo(run, 16, 24);
			Until(run, () => Shown("UICamera/GameOverMenu"), 90);

			// Five diamonds are fewer than the price of 10, so the tap opens the extra shop.
			Constrant.currentInfo.diamond = 5;
			string shop = run.Do("click UICamera/GameOverMenu/Resurrect", "wait 1", "screen");
			Assert.Contains("ExtraShopView", shop);
			Assert.Equal(SceneManager.GameState.OVER, State);

			// With the money of the "life" shop entry set to "6", the second tap still leaves the
			// game over. It shows no WaitingView and keeps the diamonds at 5.
			Constrant.baseInfo.shops.First(i => i.type == "life").money = "6";
			run.Do("click UICamera/GameOverMenu/Resurrect", "wait 2");
			Assert.Equal(SceneManager.GameState.OVER, State);
			Assert.True(Shown("UICamera/GameOverMenu"));
			Assert.False(Shown("UICamera/WaitingView"));
			Assert.Equal(5, Constrant.currentInfo.diamond);
		}
	}

	[Fact]
	public void TimeLimitRunningOutFailsTheBattle()
	{
		using (var run = new GameRun())
		{
			Menu(run);
			// A limit of 5 s reads "0:3" once EnterMap01 returns; 4 more seconds run it out.
			Map01.m_passtime = 5;
			EnterMap01(run);
			Assert.Contains("Count \"0:3\"", run.Do("screen"));
			string failed = run.Do("wait 4", "screen");
			Assert.Equal(SceneManager.GameState.OVER, State);
			Assert.Contains("Content \"The battle is lost.\"", failed);
			Assert.Contains("ResultTitle [toggle defeat]", run.Do("click UICamera/GameOverMenu/Finish", "wait 2", "screen"));
		}
	}

	[Fact]
	public void DestroyedBaseLosesTheBattle()
	{
		using (var run = new GameRun())
		{
			Menu(run);
			// With the base's blood set to 20, the enemies can destroy it within the 60 s wait.
			Map01.m_base_blood = 20;
			EnterMap01(run);
			RunTo(run, 37, 37); // away from the base, out of the enemies' sight
			Until(run, () => Shown("UICamera/BattleResultView"), 60);
			Assert.Equal(SceneManager.GameState.OVER, State);
			Assert.Contains("ResultTitle [toggle defeat]", run.Do("wait 1", "screen"));
			Assert.Null(GameObject.Find("Map/Base1/body"));
		}
	}

	[Fact]
	public void PauseResumeRetryAndQuitThenTheNextBattleLoads()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			string paused = run.Do("click UICamera/PlayingView/HeadMenu/Pause", "screen");
			Assert.Contains("PauseView", paused);
			// The position is recorded while paused and compared 2 s later; it must match exactly,
			// because time scale 0 freezes movement.
			Vector3 enemy = Enemies()[0].transform.position;
			run.Do("wait 2");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(enemy, Enemies()[0].transform.position);
			run.Do("click UICamera/PauseView/Play", "wait 1");
			Assert.Equal(SceneManager.GameState.PLAYING, State);
			Assert.Equal(1f, Time.timeScale);

			// After a retry, a 6 s reload brings back the loading overlay.
			run.Do("click UICamera/PlayingView/HeadMenu/Pause", "click UICamera/PauseView/Retry", "click UICamera/ConfirmMenu/Confirm", "wait 6");
			Assert.Contains("Touch \"Tap to start\"", run.Do("screen"));
			// No talk click is needed here, because the retry skips the talk, as BattleTests'
			// retry test also finds.
			run.Do("click UICamera/ChangingView/Bg", "wait 1", "click UICamera/BufferView/Content/Start", "wait 1");
			Assert.Equal(SceneManager.GameState.PLAYING, State);

			run.Do("click UICamera/PlayingView/HeadMenu/Pause", "click UICamera/PauseView/Menu", "click UICamera/ConfirmMenu/Confirm", "wait 3");
			Assert.True(Shown("UICamera/HomeView"));
			// The daily bonus dialog must be closed again before the map can be chosen.
			string loaded = run.Do("click UICamera/DailyBonusView/Close", "wait 1", "click UICamera/HomeView/MapView/Arts/art1/BG/P1/map01/Bg", "wait 1",
				"click UICamera/MapStartView/Start", "wait 6", "screen");
			Assert.Contains("Progress [bar 1.00]", loaded);
			run.Do("click UICamera/ChangingView/Bg", "wait 1", "click UICamera/BufferView/Content/Start", "wait 1");
			Assert.Equal(SceneManager.GameState.PLAYING, State);
			Assert.NotEmpty(Enemies());
		}
	}

	[Fact]
	public void DailyChallengeScalesTheEnemiesAndItsVictoryMarksTheDifficultyDone()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 8", "click UICamera/DailyBonusView/Close", "wait 1", "click UICamera/HomeView/ChallengeView/Daily", "wait 1",
				"click UICamera/HomeView/ChallengeView/Panel/Hard", "wait 8", "click UICamera/ChangingView/Bg", "wait 1",
				"click UICamera/BufferView/Content/Start", "wait 1", "click UICamera/TalkView/Bg", "wait 1");
			// The start request must name the returning player, the map and the hard difficulty.
			Assert.Contains("method=mapbasic.dailyChallengeStart&uid=player-returning&mapid=map01&difficulty=hard", run.Output.ToString());
			Assert.All(Enemies(), e => Assert.Equal(90, Blood(e))); // blood 60, bloodFactor 1.5
			// Cancelling the pause menu's leave dialog keeps the daily battle.
			run.Do("click UICamera/PlayingView/HeadMenu/Pause", "click UICamera/PauseView/Menu", "click UICamera/ConfirmMenu/Cancel", "click UICamera/PauseView/Play", "wait 1");

			// Three runs to the trigger each start from the hero's current position, so a run cut
			// short by a blow is finished by the next one.
			Fight(run, 60);
			for (int i = 0; i < 3; i++)
				RunTo(run, 33, 18); // the trigger of the last wave
			Fight(run, 60);
			// The 8 s wait lets the victory be committed before the checks.
			run.Do("wait 8");
			Assert.Equal(SceneManager.GameState.VICTORY, State);
			Assert.Contains("method=mapbasic.commitDailyChallengeResult&mapid=map01", run.Output.ToString());
			Assert.Contains("hard", Constrant.currentInfo.hero.dailyMap.difficultyCompleted);
			string result = run.Do("screen");
			Assert.Contains("ResultTitle [toggle victory]", result);
			// The result of a daily battle offers no Retry.
			Assert.DoesNotContain("Retry", result);
			run.Do("click UICamera/BattleResultView/Step2/Home", "wait 3");
			Assert.True(Shown("UICamera/HomeView"));
			// Going home clears the daily flag.
			Assert.False(Constrant.isDailyTask);
		}
	}

	[Fact]
	public void GuideBattleGivesFixedGearAndSkillsShowsTheMarkAfterWaveThreeThenLeadsToTheMenu()
	{
		// "new" starts a new player instead of the returning one that EnterMap01 plays. Nine taps
		// go through the story.
		using (var run = new GameRun("new"))
		{
			run.Do("wait 8");
			for (int i = 0; i < 9; i++)
				run.Do("click UICamera/StoryView", "wait 2");
			run.Do("wait 6", "click UICamera/ChangingView/Bg", "wait 4");
			Assert.True(Shown("UICamera/GuideView"));
			string field = run.Do("click UICamera/GuideView", "wait 1", "click UICamera/TalkView/Bg", "wait 1", "click UICamera/TalkView/Bg", "wait 1", "screen");
			// The guide battle sets the hero's health to 1000 and equips godmode, whirlwind and
			// landchop, whatever the player owns.
			Assert.Contains("Value \"1000/1000\"", field);
			Assert.Contains("godmode(Clone)", field);
			Assert.Contains("whirlwind(Clone)", field);
			Assert.Contains("landchop(Clone)", field);
			Assert.Contains("filename=a09.Asset", run.Output.ToString());
			Assert.False(Shown("Map/Mark"));

			// Fight gets up to 80 rounds; the mark must appear only after the guide's waves fall.
			Fight(run, 80);
			Assert.Equal(SceneManager.GameState.VICTORY, State);
			Assert.True(Shown("Map/Mark"));
			string result = run.Do("click UICamera/TalkView/Bg", "wait 6", "screen");
			Assert.Contains("method=mapbasic.commitBattleResult&mapid=map00", run.Output.ToString());
			Assert.Contains("ResultTitle [toggle victory]", result);
			Assert.Contains("Text \"The true battle begins now.\"", run.Do("click UICamera/BattleResultView/Step2/Home", "wait 2", "screen"));
			run.Do("click UICamera/BeforeView", "wait 6");
			Assert.True(Shown("UICamera/HomeView"));
		}
	}

	[Fact]
	public void SkillButtonRefusesWhileCoolingDownAndWhenMagicIsShort()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			// Slot 3 already holds armorup here without Equip.
			Assert.Equal(Cost("armorup"), Cast(run, 3, "armorup"));
			run.Do("wait 5"); // the cooldown of 8 s is not over
			Ready(run);
			Assert.Equal(0, Tap(run, 3, "armorup"));
			// By now 5 s, the Ready wait and 4 s have passed, so the 8 s cooldown is over.
			run.Do("wait 4");
			// The level-1 cost is set one above the hero's current magic, so the tap must refuse
			// for lack of magic.
			Constrant.baseInfo.skills["armorup"][0].s_magiccost = Events.getHeroMagic() + 1;
			Ready(run);
			Assert.Equal(0, Tap(run, 3, "armorup"));
			Constrant.baseInfo.skills["armorup"][0].s_magiccost = 10;
			// With the cost back at 10, Cast must spend exactly 10.
			Assert.Equal(10, Cast(run, 3, "armorup"));
		}
	}

	[Fact]
	public void GrooveCastsOnlyInItsBloodBandAndAfterItsCooldown()
	{
		using (var run = new GameRun())
		{
			Menu(run);
			// The asserts below read this as a band of 0 to 50 percent of blood: 60 of 60 lies
			// above it, while 30 of 60 is inside.
			Constrant.baseInfo.enemies["s01"][0].Groove1blood = "0|50";
			EnterMap01(run);
			NewSoldierComponent soldier = Enemies().First(e => Data(e).key == "s01");
			// This reads the enemy's private list of grooves through reflection.
			var grooves = (List<skillGroove>)typeof(NewEnmeySkillComponent).GetField("mskillGrooves", BindingFlags.NonPublic | BindingFlags.Instance)
				.GetValue(soldier.GetComponent<NewEnmeySkillComponent>());
			// The soldier is placed 2 units beside the hero, within its skill's reach.
			soldier.transform.position = Hero.transform.position + new Vector3(2, 0, 0);
			// A currentTime of 100 is well past the groove's time, so only the blood band can
			// block the cast.
			grooves[0].currentTime = 100;
			Assert.Null(soldier.findEnemyInSkillAttackArea()); // 60 of 60 blood: above the band

			soldier.reduceObjectBlood(30);
			Assert.Same(Hero.gameObject, soldier.findEnemyInSkillAttackArea()); // 30 of 60: in the band
			grooves[0].currentTime = 4;
			Assert.Null(soldier.findEnemyInSkillAttackArea()); // before the groove's time of 6 s (give or take 1)
		}
	}

	/// <summary>
	/// This reads the base's private "blood" field through reflection.
	/// </summary>
	static int BaseBlood(BuildComponent unit) { return (int)typeof(BuildComponent).GetField("blood", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(unit); }

	// A caster of an enemy's area skill, standing at that point.
	static GameObject Caster(Vector3 at)
	{
		// The new object carries only a transform at the given point; the skill component added
		// later takes that position. The caster is never removed.
		GameObject caster = new GameObject("Caster");
		caster.transform.position = at;
		return caster;
	}

	[Fact]
	public void EnemyAreaSkillsHitEachUnitInRangeOnceAndSkillClipsLastTheirLength()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			BuildComponent home = GameObject.Find("Map/Base1/body").GetComponent<BuildComponent>();
			// The force of 10 is the amount the base must lose exactly once.
			EnemyData data = new EnemyData { e_force = 10, e_level = 1 };

			// A soldier's clip played by name lasts the length it reports (Die: 1.2 s).
			NewSoldierComponent soldier = Enemies().First();
			// With the state machine off, no other clip replaces Die before the check.
			soldier.GetComponent<StateControlComponent>().enabled = false; // its state machine held still
			// The length is compared to 3 decimal places. At 1.1 s the 1.2 s clip must still be
			// playing.
			Assert.Equal(1.2f, soldier.GetComponent<SoldierAnimationComponent>().playAnimationByName("Die", WrapMode.Once), 3);
			run.Do("wait 1.1");
			Assert.True(soldier.transform.Find("body").animation.IsPlaying("Die"));

			// The tornado debuffs the hero and the base beside it in one frame: the base loses the force once.
			Hero.transform.position = home.transform.position + new Vector3(2, 0, 0);
			// The hero stands 2 units from the base and the caster 1 unit, so both units are
			// within reach.
			int blood = BaseBlood(home);
			Caster(home.transform.position + new Vector3(1, 0, 0)).AddComponent<EnemyDebufferLogicComponent>()
				.init(Constrant.baseInfo.enemyskills["EnemySkillTornado"][0], data, Constrant.EnemySkillTornado, SimpleRTS.Camp.CampB);
			run.Do("wait 0.5");
			// The base must lose exactly the force once, not once for each unit hit in that frame.
			Assert.Equal(blood - 10, BaseBlood(home));

			// The area blow at the base stuns no hero out of its reach; at the hero's side, it does.
			Skill blow = Constrant.baseInfo.enemyskills["EnemySkillBlowAOE"][0];
			// The hero is placed 4 units beyond the blow's radius from the caster at the base.
			Hero.transform.position = home.transform.position + new Vector3(blow.s_radius + 4, 0, 0);
			Caster(home.transform.position).AddComponent<TimeControlBlowAOE>().init(blow, data, Constrant.EnemyFireDebuffer, SimpleRTS.Camp.CampB);
			// No game time passes before this check, so the stun must already be applied by the
			// time init returns.
			Assert.False(Hero.GetComponent<HeroLockComponent>().isAllLock());
			Caster(Hero.transform.position).AddComponent<TimeControlBlowAOE>().init(blow, data, Constrant.EnemyFireDebuffer, SimpleRTS.Camp.CampB);
			Assert.True(Hero.GetComponent<HeroLockComponent>().isAllLock());
		}
	}

	[Fact]
	public void DropsFallByTheirRates()
	{
		using (var run = new GameRun())
		{
			Menu(run);
			Constrant.baseInfo.enemies["s01"][0].dropid = "drop_cd|drop_blood";
			// drop_cd gets rate 101 and drop_blood rate 0.
			Constrant.baseInfo.enemies["s01"][0].droprate = "101|0";
			EnterMap01(run);
			NewSoldierComponent soldier = Enemies().First(e => Data(e).key == "s01");
			// Five direct calls must give five cooldown drops and no blood drops after 0.1 s.
			for (int i = 0; i < 5; i++)
				soldier.DropItem();
			run.Do("wait 0.1");
			Assert.Equal(5, Object.FindObjectsOfType(typeof(DropCDItemComponent)).Length);
			Assert.Empty(Object.FindObjectsOfType(typeof(DropBloodItemComponent)));
		}
	}

	// Going to the background pauses a battle that is playing and shows the pause view; coming back leaves it paused.
	[Fact]
	public void GoingToTheBackgroundPausesTheBattle()
	{
		using (var run = new GameRun())
		{
			EnterMap01(run);
			Vector3 enemy = Enemies()[0].transform.position;
			// The battle goes to the background and comes back, then 2 s of play pass before the
			// screen is read.
			Assert.Contains("PauseView", run.Do("background", "foreground", "wait 2", "screen"));
			Assert.Equal(SceneManager.GameState.PAUSE, State);
			Assert.Equal(enemy, Enemies()[0].transform.position);
		}
	}
}
