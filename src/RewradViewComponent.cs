/*
 * Shows one reward entry and lets the player claim it. init stores the reward and wires the claim
 * button and the view's own button. It also picks an icon state and a count from the first
 * positive amount, checked in the order gold, diamond, stone1, stone2, stone3. Claiming shows a
 * waiting view and runs the server request to completion. On success it adds the reward to the
 * current player info and refreshes the home view; on failure it shows a network-failure confirm
 * menu.
 */
using UnityEngine;
using System.Collections;

public class RewradViewComponent : MonoBehaviour {

	public UIButton getButton;

	public TitleTextComponent getText;

	public UIStateToggleBtn iconButton;

	public TitleTextComponent countText;

	public UIButton bgButton;

	private RewardData data;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void init(RewardData theData) {

		data = theData;

		getButton.scriptWithMethodToInvoke = this;
		getButton.methodToInvoke = "getButtonOnClick";

		// Only one icon is shown even when several amounts are positive: gold 0, diamond 5 and
		// stone1 3 selects state 1 and shows 5. If every amount is zero, the icon and count are
		// left as they were.
		if (data.gold > 0) {
		
			iconButton.SetState(0);
			iconButton.controlIsEnabled = false;
			LanguagePackageComponent.getLanguageComponent().setText(countText, data.gold.ToString());
		
		}else if (data.diamond > 0) {
		
			iconButton.SetState(1);
			iconButton.controlIsEnabled = false;
			LanguagePackageComponent.getLanguageComponent().setText(countText, data.diamond.ToString());
			
		}else if (data.stone1 > 0) {
			
			iconButton.SetState(2);
			iconButton.controlIsEnabled = false;
			LanguagePackageComponent.getLanguageComponent().setText(countText, data.stone1.ToString());
			
		}else if (data.stone2 > 0) {
			
			iconButton.SetState(3);
			iconButton.controlIsEnabled = false;
			LanguagePackageComponent.getLanguageComponent().setText(countText, data.stone2.ToString());
			
		}else if (data.stone3 > 0) {
			
			iconButton.SetState(4);
			iconButton.controlIsEnabled = false;
			LanguagePackageComponent.getLanguageComponent().setText(countText, data.stone3.ToString());
			
		}

		// Clicking the view's own button dismisses it without claiming anything.
		UIButton button = GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "cancelButtonOnClick";
	}

	private void getButtonOnClick() {
	
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);

		StartCoroutine(startGetReward());
	}

	private void cancelButtonOnClick() {
	
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);

		MenuManager.getMenuManager().hideRewardsView();
	}

	private IEnumerator startGetReward() {
	
		MenuManager.getMenuManager().showWaitingView();

		GameAPIComponent apiComponent = new GameAPIComponent();

		yield return StartCoroutine(apiComponent.getUserRewards(data.id));

		MenuManager.getMenuManager().hideWaitingView();

		if (apiComponent.isSuccess) {
		
			// All five amounts are added, not just the one displayed, and only after the server
			// reports success.
			Constrant.currentInfo.gold +=data.gold;
			Constrant.currentInfo.diamond+=data.diamond;
			Constrant.currentInfo.stone1+=data.stone1;
			Constrant.currentInfo.stone2+=data.stone2;
			Constrant.currentInfo.stone3+=data.stone3;
			Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");

			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIBuyAudio);

			MenuManager.getMenuManager().hideRewardsView();
		}else{

			MenuManager.getMenuManager().showConfirmMenu(null, string.Empty, "network.connect.faild", null);
		}

	}

}
