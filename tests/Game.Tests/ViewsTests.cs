// Tests of the scenes' views: every object field that the menu and the battle code dereference is wired.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class ViewsTests
{
	// Views the menu code loads from Resources, beside the scene itself.
	static readonly string[] MenuPrefabs = {
		"UI/Map/ArtView", "UI/Map/MapBg1", "UI/Map/MapItem", "UI/Map/MapStartView", "UI/Hero/WeaponItem",
		"UI/Hero/ArmorItem", "UI/Hero/DecorationItem", "UI/Hero/StoneItem", "UI/Skill/SkillItem",
		"UI/Talent/TalentItem", "UI/Common/PriceIcon", "UI/Assist/AssistHand", "UI/DailyBonus/DailyBonusView",
		"UI/DailyBonus/gold", "UI/Reward/RewardsView", "UI/Reward/TaskItem", "UI/Reward/GiftItem",
		"UI/Reward/OtherItem", "UI/Setting/SettingView", "UI/Shop/ShopItem", "UI/Common/ExtraShopView",
		"UI/GiftPack/GiftPackView", "UI/GiftPack/GiftTabButton", "UI/Ads/BigAdsView", "UI/Ads/ListAdsView",
		"UI/Ads/AdsItem", "UI/Icons/Skills/flame" };

	// Fields no code reads (or only null-checks).
	static readonly string[] MenuUnread = {
		"HomeViewComponent.rightView", "GiftPackComponent.buyButton", "GiftPackComponent.ownedText",
		"GiftPackComponent.buyText", "GiftPackTabComponent.imageSprite", "RewardsViewComponent.taskObj",
		"RewardsViewComponent.giftObj", "RewardsViewComponent.otherObj", "UISkillButtonComponent.activeTexture",
		"UISkillButtonComponent.inactiveTexture" };

	// Views the battle code loads from Resources, beside the scene itself.
	static readonly string[] BattlePrefabs = {
		"UI/Buffer/BufferView", "UI/Buffer/BufferItem", "UI/Guide/GuideView", "UI/PlayingScene/TalkView",
		"UI/PlayingScene/Wave", "UI/PlayingScene/BattleResultView", "UI/PlayingScene/GameOverMenu",
		"UI/PlayingScene/PauseView", "UI/PlayingScene/EnemyBlood", "UI/PlayingScene/SoldierBlood",
		"UI/Common/AttackedText", "UI/Common/CritText", "UI/Common/MissText", "UI/Common/AddBloodText",
		"Effects/Prefabs/Spark" };

	// Fields no code reads, or that the code itself fills at run time.
	static readonly string[] BattleUnread = {
		"PlayingViewComponent.flashButton", "HeroCameraComponent.PivotTransform", "SceneManager.BossObject",
		"SceneManager.guideMarkObj", "SceneManager.localHero", "BattleResultComponent.bigBgButton",
		"BattleResultComponent.lotteryObj" };

	[Fact]
	public void ScenesAndTheirPrefabsWireEveryField()
	{
		Assert.Empty(Unwired("MenuScene", MenuPrefabs, MenuUnread).Concat(Unwired("PlayingScene", BattlePrefabs, BattleUnread)));
		Assert.NotNull(((GameObject)Resources.Load("Effects/Prefabs/Spark")).animation.clip);
	}

	// The game's public object fields (and arrays of them) left empty in the scene's roots and the prefabs.
	static List<string> Unwired(string scene, string[] prefabs, string[] unread)
	{
		Host.Reset();
		Host.LoadScene(scene);
		var roots = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToList();
		foreach (string path in prefabs)
			roots.Add((GameObject)Resources.Load(path));

		var unwired = new List<string>();
		foreach (GameObject root in roots)
			foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					string name = c.GetType().Name + "." + f.Name;
					if (f.DeclaringType.Assembly.GetName().Name != "Game" || unread.Contains(name))
						continue;
					object v = f.GetValue(c);
					if (typeof(Object).IsAssignableFrom(f.FieldType) && (Object)v == null)
						unwired.Add(root.name + ": " + name);
					else if (v is Object[] items && (items.Length == 0 || items.Any(x => x == null)))
						unwired.Add(root.name + ": " + name + "[]");
				}
		Host.Reset();
		return unwired;
	}
}
