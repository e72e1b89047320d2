/*
 * Plays the after-battle results panel as a timed sequence and credits the rewards to the player.
 * init hides the panel at zero scale, moves the reward panel one screen to the right, resets every
 * label, hides the exit buttons and then starts showResult after 0.1 s. showResult runs the steps
 * one after another: step 1 zooms in the title, time and lost blood, and on a victory also the
 * score badge. On a defeat step 1 wires and shows the first pair of buttons. When the scene state
 * is VICTORY, step 2 slides the reward panel in, reveals exp, gold, diamonds and goods, adds them
 * to Constrant.currentInfo and then shows the second pair of buttons. Each reveal sets a label,
 * shrinks it from ten times size to normal with iTween and plays the reward sound partway through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战斗结果界面，展示结算信息
/// </summary>
public class BattleResultComponent : MonoBehaviour {

    public UIButton bigBgButton;
	
    /// <summary>
    /// SetState is given 0 on a victory and 1 on a defeat in showResultStep1; it is also the first
    /// element to zoom in.
    /// </summary>
    public UIStateToggleBtn resultTitleBtn; //结果大标题
    public TitleTextComponent timeTitleText;
	public TitleTextComponent timeValueText;//通关时间
	public TitleTextComponent lostTitleText;
	public TitleTextComponent lostValueText;//损失血量
	public TitleTextComponent scoreTitleText;
	public TitleTextComponent scoreValueText ;//得分

	/// <summary>
	/// Its state index is own_score - 1, so a score of 3 selects state 2. It is destroyed on a
	/// defeat, so only the victory path uses it.
	/// </summary>
	public UIStateToggleBtn resultScoreBtn; //评分标题
	public TitleTextComponent goldTitleText;
    public TitleTextComponent goldValueText; //通过获得金币奖励
    public TitleTextComponent diamondTitleText;
    public TitleTextComponent diamondValueText; //通过获得钻石奖励
    public TitleTextComponent expTitleText; 
    public TitleTextComponent expValueText; //通过获得经验奖励
	/// <summary>
	/// Filled only after the rewards have been credited, so it shows progress within the level
	/// reached after this battle.
	/// </summary>
	public UIProgressBar expProgressBar;

	/// <summary>
	/// The "1" controls sit on the step-1 panel and are shown only on a defeat; the "2" controls
	/// sit on the reward panel and are shown at the end of step 2.
	/// </summary>
	public TitleTextComponent retryText1; //再战
	public UIButton homeButton1;//回家
	public TitleTextComponent homeText1; //回家
	public UIButton retryButton1;//再战

	
	public TitleTextComponent retryText2; //再战
	public UIButton homeButton2;//回家
	public TitleTextComponent homeText2; //回家
	public UIButton retryButton2;//再战
	/// <summary>
	/// The two panels sit side by side: init pushes step2Obj one screen width to the right, and
	/// step 2 slides step1Obj out to the left and step2Obj to the local origin.
	/// </summary>
	public GameObject step1Obj;
	public GameObject step2Obj;

    public GameObject lotteryObj;
    /// <summary>
    /// Locked in state 1 and disabled in init, so they only serve as display slots for the first
    /// two goods icons.
    /// </summary>
    public UIStateToggleBtn lotteryBtn1; //抽奖1按钮
    public UIStateToggleBtn lotteryBtn2; //抽奖2按钮
    public TitleTextComponent lotteryNumText1; //抽奖1数量
    public TitleTextComponent lotteryNumText2; //抽奖2数量

    /// <summary>
    /// Cached in init; the panel stays at zero scale until showResult sets it back to one.
    /// </summary>
    private Transform myTransform;
	// Use this for initialization
	void Start () {
        init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//Battle Result界面展示
    public void init() {
        myTransform = transform;
        // Zero scale keeps the panel invisible while the labels are reset and until the sequence
        // starts.
        myTransform.localScale = Vector3.zero;
		
		#region 步骤2的位置先挪到屏幕外
		Vector3 step2Pos = step2Obj.transform.localPosition;
		// Only x changes and z is forced to 0; the final position comes from the tween in
		// showResultStep2, which moves the panel to the local origin.
		step2Obj.transform.localPosition = new Vector3(step2Pos.x+Constrant.SCREEN_WIDTH,step2Pos.y,0);
		#endregion

		LanguagePackageComponent.getLanguageComponent().setTextWithKey(homeText1, "result.text.home");
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(retryText1, "result.text.retry");
        lotteryBtn1.SetState(1);
        lotteryBtn2.SetState(1);
		lotteryBtn2.controlIsEnabled = false;
		lotteryBtn1.controlIsEnabled = false;
		// All four exit buttons stay hidden until their step has finished revealing, so none can
		// be pressed during the animations.
		homeButton1.gameObject.SetActive(false);
		homeButton2.gameObject.SetActive(false);
		retryButton1.gameObject.SetActive(false);
		retryButton2.gameObject.SetActive(false);
			
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(homeText2, "result.text.home");
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(retryText2, "result.text.retry");
		// In guide mode the second retry button is disabled, but step 2 can still activate it, so
		// it shows without responding.
		if (SceneManager.getSceneManager ().isGuide) {
			retryButton2.controlIsEnabled = false;
		}
		
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(timeTitleText,"battle.text.time");
		// Each value label is emptied here and filled later by its own reveal coroutine; titles
		// get their localized text straight away.
		LanguagePackageComponent.getLanguageComponent().setText(timeValueText,string.Empty);
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(lostTitleText,"battle.text.lost");
		LanguagePackageComponent.getLanguageComponent().setText(lostValueText,string.Empty);
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(scoreTitleText,"battle.text.score");
		LanguagePackageComponent.getLanguageComponent().setText(scoreValueText,string.Empty);
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(goldTitleText,"battle.text.gold");
		LanguagePackageComponent.getLanguageComponent().setText(goldValueText,string.Empty);
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(diamondTitleText,"battle.text.diamond");
		LanguagePackageComponent.getLanguageComponent().setText(diamondValueText,string.Empty);
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(expTitleText,"battle.text.exp");
		LanguagePackageComponent.getLanguageComponent().setText(expValueText,string.Empty);
		
		resultTitleBtn.transform.localScale = Vector3.zero;
		
		// Invoke can only call a method by its name, so show exists to start the coroutine; the
		// 0.1 s delay comes before the panel becomes visible.
		Invoke ("show", 0.1f);
    }
	
	private void show(){
		StartCoroutine (showResult());
	}
	
	
	/// <summary>
	/// 战后结算界面动画调度
	/// </summary>
	private IEnumerator showResult() {
		myTransform.localScale = Vector3.one;
        // Each yield return StartCoroutine waits for the inner coroutine to finish, so the steps
        // never overlap.
        yield return StartCoroutine(showResultStep1());
        // Step 2 is gated on the scene state, while step 1 branches on isVictory. Only the defeat
        // branch of step 1 activates buttons, so on a victory the exit buttons appear only through
        // step 2.
        if (SceneManager.getSceneManager().state == SceneManager.GameState.VICTORY)			
		{
            yield return StartCoroutine(showResultStep2());
        }
    }

	/// <summary>
	/// 战后结算第一阶段，成功则继续第二阶段
	/// </summary>
    private IEnumerator showResultStep1() {
        // Both badges are collapsed before the branch; only the ones a branch reveals get scaled
        // back up.
        resultTitleBtn.transform.localScale = Vector3.zero;
        resultScoreBtn.transform.localScale = Vector3.zero;
        if (SceneManager.getSceneManager().isVictory) {
			//遭遇战
			yield return StartCoroutine(showResultTitle(0));
			yield return StartCoroutine(setBattleTime ());
			yield return StartCoroutine(showLost ());
            yield return StartCoroutine(showBattleScore());
            yield return StartCoroutine(showOwnScore());
        } else {
			//遭遇战
            Destroy(resultScoreBtn.gameObject);
            yield return StartCoroutine(showResultTitle(1));
            yield return StartCoroutine(setBattleTime());
			yield return StartCoroutine(showLost ());
			// The buttons reference their handler by name string, so renaming homeButtonOnClick or
			// retryButtonOnClick also requires changing these strings.
			homeButton1.scriptWithMethodToInvoke = this;
			homeButton1.methodToInvoke = "homeButtonOnClick";
			retryButton1.scriptWithMethodToInvoke = this;
			retryButton1.methodToInvoke = "retryButtonOnClick";
			homeButton1.gameObject.SetActive(true);
			retryButton1.gameObject.SetActive(true);
        }
    }
	
	/// <summary>
	/// 战后结算第二阶段，展示奖励
	/// </summary>
	private IEnumerator showResultStep2() {
		Vector3 pos = step1Obj.transform.localPosition;
		pos.x -= Constrant.SCREEN_WIDTH;
		// The step-1 panel slides one screen width left over 0.2 s; the 0.21 s wait lets the tween
		// end before the next one starts.
		iTween.MoveTo (step1Obj,iTween.Hash("position" , pos , "islocal" , true , "time" , 0.2f  , "easetype" , iTween.EaseType.linear ));
		
		yield return new WaitForSeconds(0.21f);

		pos = step2Obj.transform.localPosition;
		pos.x -= Constrant.SCREEN_WIDTH;
		// The target is the local origin, not the pos computed just above, so the panel lands at
		// the origin wherever it started.
		iTween.MoveTo (step2Obj,iTween.Hash("position" , Vector3.zero , "islocal" , true , "time" , 0.2f  , "easetype" , iTween.EaseType.linear ));
		yield return new WaitForSeconds(0.21f);

        // Read once and shared by every reveal and by the crediting below.
        BattleResult result = SceneManager.getSceneManager().battleResult;
        yield return StartCoroutine(showOwnExp(result));
        yield return StartCoroutine(showOwnGold(result));
        yield return StartCoroutine(showOwnDiamond(result));
        // showOwnGoods already adds stones and unlocks equipment while it animates; only gold,
        // exp, diamonds and stars are credited afterwards.
        yield return StartCoroutine(showOwnGoods(result));

        Constrant.currentInfo.gold += result.own_gold;
        Constrant.currentInfo.hero.addExp(result.own_exp);
        Constrant.currentInfo.diamond += result.own_diamond;
        // Stores own_score as the star count for the current map.
        Constrant.currentInfo.hero.saveStar(Constrant.CurrentMap.mapid, result.own_score);
		
		// Read after addExp, so the bar reflects any level-up. For example, 30 extra exp with 120
		// needed gives 30 * 1.0f / 120 = 0.25; the 1.0f forces float division.
		int currentExp = Constrant.currentInfo.hero.getCurrentLevelExtraExp();
		int maxExp = Constrant.currentInfo.hero.getNextLevelNeedExp();
		expProgressBar.Value = currentExp * 1.0f / maxExp;
		
		homeButton2.scriptWithMethodToInvoke = this;
		homeButton2.methodToInvoke = "homeButtonOnClick";
		homeButton2.gameObject.SetActive(true);
		// Daily tasks get no retry button; homeButtonOnClick clears the daily-task flag.
		if(Constrant.isDailyTask){
			retryButton2.gameObject.SetActive(false);
		}else{
			retryButton2.gameObject.SetActive(true);
			retryButton2.scriptWithMethodToInvoke = this;
			retryButton2.methodToInvoke = "retryButtonOnClick";
		}
    }


    /// <summary>
    /// Total length is 0.6 s: the 0.5 s zoom is still running when the sound plays at 0.4 s, then
    /// 0.2 s more is waited.
    /// </summary>
    private IEnumerator showResultTitle(int state) {
        resultTitleBtn.SetState(state);
        resultTitleBtn.controlIsEnabled = false;
        resultTitleBtn.transform.localScale = Vector3.one * 10;
        iTween.ScaleTo(resultTitleBtn.gameObject, iTween.Hash("scale", Vector3.one
            , "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.4f);
        AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
		yield return new WaitForSeconds(0.2f);
    }
	
	private IEnumerator setBattleTime(){
		// Partial seconds round up. For example, 125.2 s becomes 126, so minute = 2 and sec = 6,
		// and the two strings are passed as arguments to the "result.time" text.
		int battlePeriod = Mathf.CeilToInt(SceneManager.getSceneManager().getBattlePeriod());
		int minute = battlePeriod / 60;
		int sec = battlePeriod % 60;
		string[] values = new string[]{minute.ToString(),sec.ToString()};
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(timeValueText
		                                                               ,"result.time"
		                                                               ,values);
		//时间缩放动画
		timeValueText.transform.localScale = Vector3.one * 10;
		iTween.ScaleTo(timeValueText.gameObject, iTween.Hash("scale", Vector3.one , "time", 0.3f, "easeyype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.2f);
		AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
		yield return new WaitForSeconds(0.1f);
	}
	
	private IEnumerator showLost(){
		// Lost blood is also rounded up, so 12.1 is shown as 13.
		int battleBlood = Mathf.CeilToInt(SceneManager.getSceneManager().getLostBlood());
		
		LanguagePackageComponent.getLanguageComponent().setText(lostValueText,battleBlood.ToString());
		
		//损失血量缩放动画
		lostValueText.transform.localScale = Vector3.one * 10;
		iTween.ScaleTo(lostValueText.gameObject, iTween.Hash("scale", Vector3.one , "time", 0.3f, "easeyype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.2f);
		AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
		yield return new WaitForSeconds(0.1f);
	}
	
    /// <summary>
    /// The score label is set to an empty string, so this step plays only the zoom of an empty
    /// label and the sound.
    /// </summary>
    private IEnumerator showOwnScore() {
        LanguagePackageComponent.getLanguageComponent().setText(scoreValueText,string.Empty);

        //得分缩放动画
        scoreValueText.transform.localScale = Vector3.one * 10;
        iTween.ScaleTo(scoreValueText.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easeyype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
        yield return new WaitForSeconds(0.1f);
    }
	
	private IEnumerator showBattleScore(){
		// own_score must be at least 1 to give a non-negative state; for example, 1 maps to state
		// 0.
		resultScoreBtn.SetState(SceneManager.getSceneManager().battleResult.own_score - 1);
        resultScoreBtn.controlIsEnabled = false;
		resultScoreBtn.transform.localScale = Vector3.one * 10;
        iTween.ScaleTo(resultScoreBtn.gameObject, iTween.Hash("scale", Vector3.one
		                                                      , "time", 0.5f, "easeyype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.4f);
		AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
		yield return new WaitForSeconds(0.1f);
	}
	
	/// <summary>
	/// Same reveal pattern as the other values: text, zoom from 10 to 1 over 0.3 s, sound at 0.2 s,
	/// and 0.3 s in total.
	/// </summary>
	private IEnumerator showOwnGold(BattleResult result){
		//金币文本数据赋值
		LanguagePackageComponent.getLanguageComponent().setText(goldValueText, result.own_gold.ToString());
		
		//金币缩放动画
		goldValueText.transform.localScale = Vector3.one * 10;
		iTween.ScaleTo(goldValueText.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easeyype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.2f);
		AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// 展示钻石结果
	/// </summary>
    private IEnumerator showOwnDiamond(BattleResult result) {
        LanguagePackageComponent.getLanguageComponent().setText(diamondValueText, result.own_diamond.ToString());

        //钻石缩放动画
        diamondValueText.transform.localScale = Vector3.one * 10;
        iTween.ScaleTo(diamondValueText.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easeyype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
        yield return new WaitForSeconds(0.1f);
    }

	/// <summary>
	/// 展示经验结算
	/// </summary>
    private IEnumerator showOwnExp(BattleResult result) {
        LanguagePackageComponent.getLanguageComponent().setText(expValueText, result.own_exp.ToString());

        //经验缩放动画
        expValueText.transform.localScale = Vector3.one * 10;
        iTween.ScaleTo(expValueText.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easeyype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
        yield return new WaitForSeconds(0.1f);
    }
	
    /// <summary>
    /// 展示物品结算
    /// </summary>
    private IEnumerator showOwnGoods(BattleResult result) {
        // 1 selects the first lottery slot and any later value selects the second.
        int index = 1;

        //物品以抽奖方式展示，最多展示两个
        foreach (string goodKey in result.own_goods.Keys) {

            Transform ts; //抽奖附着图标
            TitleTextComponent numText;//抽奖数量展示组件
            if (index == 1) {
                ts = lotteryBtn1.transform;
                numText = lotteryNumText1;
            } else {
                ts = lotteryBtn2.transform;
                numText = lotteryNumText2;
            }
			
			//对获得物品数据分支处理，持久化数据
            if (Constrant.Shop_Stone1.Equals(goodKey)) {
                Constrant.currentInfo.stone1 += result.own_goods[goodKey];
                foreach (ShopItemData shopData in Constrant.baseInfo.shops) {
                    if (Constrant.Shop_Stone1.Equals(shopData.id)) {
                        yield return StartCoroutine(rewardGoodsAnimation("UI/Icons/Shops/" + shopData.icon, ts, numText, result.own_goods[goodKey]));
                        break;
                    }
                }
            } else if (Constrant.Shop_Stone2.Equals(goodKey)) {
                Constrant.currentInfo.stone2 += result.own_goods[goodKey];
                foreach (ShopItemData shopData in Constrant.baseInfo.shops) {
                    if (Constrant.Shop_Stone2.Equals(shopData.id)) {
                        yield return StartCoroutine(rewardGoodsAnimation("UI/Icons/Shops/" + shopData.icon, ts, numText, result.own_goods[goodKey]));
                        break;
                    }
                }
            } else if (Constrant.Shop_Stone3.Equals(goodKey)) {
                Constrant.currentInfo.stone3 += result.own_goods[goodKey];
                foreach (ShopItemData shopData in Constrant.baseInfo.shops) {
                    if (Constrant.Shop_Stone3.Equals(shopData.id)) {
                        yield return StartCoroutine(rewardGoodsAnimation("UI/Icons/Shops/" + shopData.icon, ts, numText, result.own_goods[goodKey]));
                        break;
                    }
                }
            } else if (Constrant.baseInfo.weapons.ContainsKey(goodKey)) {
                // The first win of a weapon unlocks it at level 1; if it is already owned, its
                // level is left alone and Add is skipped, so a duplicate key cannot throw.
                if (!Constrant.currentInfo.hero.weaponsLevel.ContainsKey(goodKey)) {
                    Constrant.currentInfo.hero.weaponsLevel.Add(goodKey, 1);
                }

                Constrant.currentInfo.stone3 += result.own_goods[goodKey];//默认本次获得wp，ap，dp都加给wp
                // The icon comes from the first entry of that weapon's equipment list.
                Equipment equipment = Constrant.baseInfo.weapons[goodKey][0];
                yield return StartCoroutine(rewardGoodsAnimation("UI/Icons/Weapons/" + equipment.icon, ts, numText, result.own_goods[goodKey]));
            } else if (Constrant.baseInfo.armors.ContainsKey(goodKey)) {
                if (!Constrant.currentInfo.hero.armorsLevel.ContainsKey(goodKey)) {
                    Constrant.currentInfo.hero.armorsLevel.Add(goodKey, 1);
                }

                Equipment equipment = Constrant.baseInfo.armors[goodKey][0];
                yield return StartCoroutine(rewardGoodsAnimation("UI/Icons/Armors/" + equipment.icon, ts, numText, result.own_goods[goodKey]));
            } else if (Constrant.baseInfo.decorations.ContainsKey(goodKey)) {
                if (!Constrant.currentInfo.hero.decorationsLevel.ContainsKey(goodKey)) {
                    Constrant.currentInfo.hero.decorationsLevel.Add(goodKey, 1);
                }

                Equipment equipment = Constrant.baseInfo.decorations[goodKey][0];
                yield return StartCoroutine(rewardGoodsAnimation("UI/Icons/Decorations/" + equipment.icon, ts, numText, result.own_goods[goodKey]));
            }

            // The counter advances even for keys that match no branch, so an unknown key still
            // uses up a slot. After two entries the loop ends, and later goods are neither shown
            // nor credited here.
            index++;
            if (index > 2) {
                break;
            }
        }
    }

	//装备抽奖动画统一效果
    private IEnumerator rewardGoodsAnimation(string icon, Transform ts, TitleTextComponent numText, int num) {
		
		//动画依次为图标缩放动画，数字缩放动画，音效播放
		Object iconResource = Resources.Load (icon);
		// If the icon resource is missing, the whole reveal is skipped, including the count text
		// and sound, and the coroutine ends at once.
		if(iconResource != null){
			GameObject iconObj = Instantiate(iconResource) as GameObject;
			// The icon becomes a child of the slot button, placed slightly in front at z -0.1, and
			// shrinks from 10 to 0.8 local scale.
			iconObj.transform.parent = ts;
			iconObj.transform.localPosition = new Vector3(0,0,-0.1f);
			iconObj.transform.localScale = Vector3.one * 10;
			iTween.ScaleTo(iconObj, iTween.Hash("scale",Vector3.one*0.8f
			                                    ,"islocal" , true
			                                    , "time",0.2f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.21f);
			
			numText.transform.localScale = Vector3.one * 10;
			// The count is prefixed with "X"; for example, 3 is shown as "X3".
			LanguagePackageComponent.getLanguageComponent().setText(numText, "X"+num);
			iTween.ScaleTo(numText.gameObject, iTween.Hash("scale", Vector3.one*1.0f
			                                               ,"islocal" , true
			                                               , "time", 0.2f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.2f);
			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIReward);
			yield return new WaitForSeconds(0.1f);
		}
    }
	
	public void retryButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// While the game is paused the click only plays its sound; otherwise the battle scene is
		// reloaded from scratch.
		if (SceneManager.getSceneManager().state != SceneManager.GameState.PAUSE)			
		{
			Application.LoadLevel(Constrant.PlayingSceneName);
		}
	}
	
	public void homeButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// The daily-task flag is cleared before the pause check, so it is reset even if no
		// navigation follows.
		Constrant.isDailyTask=false;
		if (SceneManager.getSceneManager().state != SceneManager.GameState.PAUSE)			
		{
			// In guide mode the previous view is restored through MenuManager instead of loading
			// the menu scene.
			if(SceneManager.getSceneManager().isGuide){
				MenuManager.getMenuManager().showBeforeView();
			}else{
				Application.LoadLevel(Constrant.MenuSceneName);
			}
		}
	}
}
