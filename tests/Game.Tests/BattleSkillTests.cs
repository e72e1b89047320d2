// Tests of the battle jobs part 2 (hero skills, enemy kinds and skills, drops and breakables, defeat and revive, pause,
// the daily and the guide battles) and the rules they rest on. Enters battles through BattleTests.LoadMap/EnterMap01.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class BattleSkillTests
{
	const string Skills = "UICamera/PlayingView/SkillMenu/";

	static HeroComponent Hero { get { return (HeroComponent)Object.FindObjectOfType(typeof(HeroComponent)); } }

	static HeroEventManager Events { get { return (HeroEventManager)Object.FindObjectOfType(typeof(HeroEventManager)); } }

	static SceneManager.GameState State { get { return SceneManager.getSceneManager().state; } }

	static NewSoldierComponent[] Enemies()
	{
		return ((NewSoldierComponent[])Object.FindObjectsOfType(typeof(NewSoldierComponent))).Where(e => e.isAttackAble).ToArray();
	}

	static int Blood(NewSoldierComponent enemy) { return enemy.getSoliderBlood(); }

	// Whether any of these enemies has lost blood since (or died).
	static bool Hurt(Dictionary<NewSoldierComponent, int> before)
	{
		return before.Any(kv => !kv.Key.isAttackAble || Blood(kv.Key) < kv.Value);
	}

	static MapData Map01 { get { return Constrant.maps.arts[0].maps[0]; } }

	// The menu, loaded, before any map is chosen: the game's tables are there to look at.
	static void Menu(GameRun run) { run.Do("wait 8"); }

	// Runs the hero towards a point of the ground (one-finger drag; speed 5), all the way or for that long.
	static void RunTo(GameRun run, float x, float z, float seconds = -1)
	{
		Vector3 way = new Vector3(x, 0, z) - Hero.transform.position;
		float ahead = Camera.main.transform.TransformDirection(Vector3.forward).z;
		Vector3 dir = new Vector3(way.x, 0, way.z / ahead).normalized;
		run.Do(string.Format(CultureInfo.InvariantCulture, "touch 200 200 {0} {1} {2}", 200 + dir.x * 100, 200 + dir.z * 100, seconds < 0 ? way.magnitude / 5f : seconds));
	}

	static NewSoldierComponent Nearest()
	{
		return Enemies().OrderBy(e => Vector3.Distance(e.transform.position, Hero.transform.position)).FirstOrDefault();
	}

	// Holds the attack button by the nearest enemy, round after round, while the battle goes on.
	static void Hunt(GameRun run, int rounds)
	{
		for (int i = 0; i < rounds && State == SceneManager.GameState.PLAYING; i++)
		{
			NewSoldierComponent near = Nearest();
			if (near == null)
			{
				run.Do("wait 1");
				continue;
			}
			if (Vector3.Distance(near.transform.position, Hero.transform.position) > 1.5f)
				RunTo(run, near.transform.position.x, near.transform.position.z);
			run.Do("press UICamera/PlayingView/HeroMenu/Attack 1");
		}
	}

	// Taps the skill's button once the hero may cast (no skill lock, under control; aimed: an enemy within 3 units, turned
	// to with a short step), again if a blow stunned the hero meanwhile; returns the magic spent.
	static int Cast(GameRun run, int slot, string key, bool aim = false)
	{
		int spent = 0;
		for (int i = 0; i < 200 && spent == 0; i++)
		{
			if (Events.isHeroSkillLock() || !Events.isHeroControlAble() || aim && Vector3.Distance(Nearest().transform.position, Hero.transform.position) > 3f)
			{
				run.Do("wait 0.1");
				continue;
			}
			if (aim)
				RunTo(run, Nearest().transform.position.x, Nearest().transform.position.z, 0.1f);
			int magic = Events.getHeroMagic();
			run.Do("click " + Skills + "Skill" + slot + "/" + key + "(Clone)", "wait 0.1");
			spent = magic - Events.getHeroMagic();
		}
		return spent;
	}

	static int Cost(string key) { return Constrant.baseInfo.skills[key][Constrant.currentInfo.hero.skillsLevel.GetValueOrDefault(key, 1) - 1].s_magiccost; }

	static void Equip(params string[] keys)
	{
		for (int i = 0; i < 3; i++)
		{
			Constrant.currentInfo.hero.skills[i] = keys[i];
			Constrant.currentInfo.hero.skillsLevel.TryAdd(keys[i], 1);
		}
	}

	[Fact]
	public void NineHeroSkillsSpendMagicShowCooldownAndTakeEffect()
	{
		// Near the enemies: the blows, the whirl, the lightning and the burn.
		using (var run = new GameRun())
		{
			Menu(run);
			Equip("landchop", "whirlwind", "arrowelectricity");
			BattleTests.EnterMap01(run);
			RunTo(run, 16, 20);
			foreach (var (slot, key) in new[] { (3, "arrowelectricity"), (1, "landchop"), (2, "whirlwind") })
			{
				var before = Enemies().ToDictionary(e => e, Blood);
				Assert.Equal(Cost(key), Cast(run, slot, key, true));
				run.Do("wait 1");
				Assert.True(Hurt(before), key);
			}
			Assert.Matches("CountDown \"[1-7]\"", run.Do("screen"));
		}
		// On the field: the dash, defence up, rebound, life steal, the burn, and the god model and its return.
		using (var run = new GameRun())
		{
			Menu(run);
			Equip("armorup", "rebound", "bloodthirsty");
			BattleTests.EnterMap01(run);
			Vector3 start = Hero.transform.position;
			Assert.Equal(Cost("rapidflash"), Cast(run, 0, "rapidflash"));
			run.Do("wait 1");
			Assert.InRange(Vector3.Distance(start, Hero.transform.position), 3f, 7f);
			Assert.Equal(Cost("armorup"), Cast(run, 1, "armorup"));
			Assert.True(Hero.GetComponent<HeroTempPropertyComponent>().defense > 0);
			Assert.Equal(Cost("rebound"), Cast(run, 2, "rebound"));
			Assert.NotNull(Hero.GetComponent<ReboundSkillComponent>());
			Assert.Equal(Cost("bloodthirsty"), Cast(run, 3, "bloodthirsty"));
			Assert.NotNull(Hero.GetComponent<BloodthirstySkillComponent>());
		}
		using (var run = new GameRun())
		{
			Menu(run);
			Equip("godmode", "flame", "armorup");
			BattleTests.EnterMap01(run);
			Assert.Equal(Cost("godmode"), Cast(run, 1, "godmode"));
			run.Do("wait 1");
			Assert.True(GameObject.Find("HeroObj/Hero").activeSelf);
			Assert.Null(GameObject.Find("HeroObj/body"));
			run.Do("wait 10");
			Assert.Null(GameObject.Find("HeroObj/Hero"));
			Assert.NotNull(GameObject.Find("HeroObj/body"));

			RunTo(run, 16, 24);
			Assert.Equal(Cost("flame"), Cast(run, 2, "flame"));
			run.Do("wait 1");
			NewSoldierComponent burning = Enemies().First(e => e.GetComponent<FireHellClientComponent>() != null);
			int blood = Blood(burning);
			run.Do("wait 1");
			Assert.True(Blood(burning) < blood);
		}
	}

	static EnemyData Data(NewSoldierComponent enemy)
	{
		return (EnemyData)typeof(NewSoldierComponent).GetField("info", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(enemy);
	}

	static string[] GrooveSkills(EnemyData data)
	{
		return new[] { data.Groove1skill, data.Groove2skill, data.Groove3skill, data.Groove4skill }
			.Where(g => !string.IsNullOrEmpty(g)).SelectMany(g => g.Split('|')).ToArray();
	}

	[Fact]
	public void EachEnemyKindFightsAsItsClassAndCastsItsGrooveSkills()
	{
		foreach (string[] kinds in new[] { new[] { "s01", "s02", "s03", "s04", "s05", "s06", "s08" }, new[] { "b01", "b02", "b03", "b04" }, new[] { "b05", "b06", "b07", "b08" }, new[] { "s07" } })
			using (var run = new GameRun())
			{
				Menu(run);
				// One wave of these kinds, born at the hero's point.
				foreach (WaveData wave in Map01.waves)
					wave.compose1 = wave.compose2 = wave.compose3 = wave.compose4 = null;
				Map01.waves[0].compose1 = string.Join("&", kinds.Select(k => k + "|1|1"));
				Map01.waves[0].born1 = "HeroPoint";
				BattleTests.EnterMap01(run);
				SceneManager.getSceneManager().isGod = true; // the scene's own switch: blows leave the hero standing

				var cast = new Dictionary<NewSoldierComponent, HashSet<string>>();
				var shots = new HashSet<string>();
				for (int i = 0; i < 400; i++)
				{
					shots.UnionWith(new[] { typeof(ArrowComponent), typeof(FireballComponent) }.Where(t => Object.FindObjectOfType(t) != null).Select(t => t.Name));
					foreach (NewSoldierComponent e in Enemies())
						foreach (skillLogic skill in e.GetComponents<skillLogic>())
							(cast.TryGetValue(e, out var seen) ? seen : cast[e] = new HashSet<string>()).Add(skill.GetType().Name);
					run.Do("wait 0.1");
					if (i % 5 == 0) System.IO.File.AppendAllText("/tmp/b2-debug.txt", i + " hero " + (Hero == null ? "dead" : Events.getHeroBlood() + " " + Hero.state + " " + Hero.transform.position) + " " + SceneManager.getSceneManager().state + " | " + string.Join(" | ", Enemies().Where(e => Data(e).key == "b05").Select(e => Data(e).key + " " + e.transform.position + " " + e.GetComponent<StateControlComponent>()?.GetType().GetField("state", BindingFlags.NonPublic|BindingFlags.Public|BindingFlags.Instance)?.GetValue(e.GetComponent<StateControlComponent>()) + " " + string.Join(",", e.GetComponents<MonoBehaviour>().Select(k => k.GetType().Name)))) + "\n");
				}
				foreach (NewSoldierComponent e in cast.Keys.Concat(Enemies()).Distinct())
				{
					EnemyData data = Data(e);
					Assert.Equal(data.ai, e.GetType().Name);
					if (GrooveSkills(data).Length > 0)
						Assert.True(cast.ContainsKey(e) && cast[e].Intersect(GrooveSkills(data)).Any(), data.key + " cast none of its skills");
				}
				if (kinds[0] == "s01")
					Assert.Equal(new[] { "ArrowComponent", "FireballComponent" }, shots.OrderBy(n => n)); // the archer's arrows, the wizard's fireballs
				if (kinds[0] != "s07")
					continue;
				// The egg only idles; struck down, it turns into its post-soldier where it stood.
				NewSoldierComponent egg = Enemies().Single();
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
}
