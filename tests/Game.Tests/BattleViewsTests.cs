// Tests of the playing scene's views: every object field that the battle code dereferences is wired.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class BattleViewsTests
{
	// Views the battle code loads from Resources, beside the scene itself.
	static readonly string[] Prefabs = {
		"UI/Buffer/BufferView", "UI/Buffer/BufferItem", "UI/Guide/GuideView", "UI/PlayingScene/TalkView",
		"UI/PlayingScene/Wave", "UI/PlayingScene/BattleResultView", "UI/PlayingScene/GameOverMenu",
		"UI/PlayingScene/PauseView", "UI/PlayingScene/EnemyBlood", "UI/PlayingScene/SoldierBlood",
		"UI/Common/AttackedText", "UI/Common/CritText", "UI/Common/MissText", "UI/Common/AddBloodText",
		"Effects/Prefabs/Spark" };

	// Fields no code reads, or that the code itself fills at run time.
	static readonly string[] Unread = {
		"PlayingViewComponent.flashButton", "HeroCameraComponent.PivotTransform", "SceneManager.BossObject",
		"SceneManager.guideMarkObj", "SceneManager.localHero", "BattleResultComponent.bigBgButton",
		"BattleResultComponent.lotteryObj" };

	[Fact]
	public void PlayingSceneAndItsPrefabsWireEveryField()
	{
		Host.Reset();
		Host.LoadScene("PlayingScene");
		var roots = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToList();
		foreach (string path in Prefabs)
			roots.Add((GameObject)Resources.Load(path));

		var unwired = new List<string>();
		foreach (GameObject root in roots)
			foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					string name = c.GetType().Name + "." + f.Name;
					if (f.DeclaringType.Assembly.GetName().Name != "Game" || Unread.Contains(name))
						continue;
					if (typeof(Object).IsAssignableFrom(f.FieldType) && (Object)f.GetValue(c) == null)
						unwired.Add(root.name + ": " + name);
				}
		bool sparkAnimated = ((GameObject)Resources.Load("Effects/Prefabs/Spark")).animation.clip != null;
		Host.Reset();

		Assert.Empty(unwired);
		Assert.True(sparkAnimated);
	}
}
