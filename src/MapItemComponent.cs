/*
 * Shows one map entry with a background button and a star button. `init` stores the map and a
 * code: -1 for locked, 0 for open and unplayed, or 1 and up for stars. `resetState` turns that
 * code into button states. A click on a locked entry shows a message. Otherwise it sets
 * `Constrant.CurrentMap`, resets every item, marks this one and opens the map start view.
 */
using UnityEngine;

public class MapItemComponent : MonoBehaviour {

	public UIStateToggleBtn bgButton;
	public UIStateToggleBtn scoreBtn;
	private MapData mapData;
	private int score;
	// Use this for initialization
	void Start () {
		if(scoreBtn.gameObject.activeSelf){
			scoreBtn.collider.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void init(MapData data, int thescore){
		mapData = data;
		score = thescore;
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "bgButtonOnClick";
		resetState();
	}
	/// <summary>
	/// Locked and star-gated gives background state 4; locked otherwise gives 2. Stars set the star
	/// button to score − 1 (3 stars → state 2) with background 0, and 0 gives background 1.
	/// </summary>
	public void resetState(){
		if(score < 0){
			if(mapData.m_opencond >0){
				scoreBtn.gameObject.SetActive(false);
				bgButton.SetState(4);
			}else{
				scoreBtn.gameObject.SetActive(false);
				bgButton.SetState(2);
			}
		}else if(score >0){
			scoreBtn.gameObject.SetActive(true);
			scoreBtn.SetState(score - 1);
			bgButton.SetState(0);
		}else{
			scoreBtn.gameObject.SetActive(false);
			bgButton.SetState(1);
		}
	}
//  UIToggleButton only allow click when it is on state.
	private void bgButtonOnClick(){
		if(score < 0){
			if(mapData.m_opencond > 0){
				MenuManager.getMenuManager().showConfirmMenu(null,null,"map.open.need.star",new string[]{mapData.opencond});
				resetState();
			}else{
				MenuManager.getMenuManager().showConfirmMenu(null,null,"map.open.need.before");
				resetState();
			}
			return;
		}
		AudioManager.getAudioManager().playSoundEffect(AudioManager.UIIntoMap);
		Constrant.CurrentMap = mapData;
		// Every item is reset first so that only the clicked one ends in state 3 with its star
		// button hidden.
		MapItemComponent[] mics = GameObject.FindObjectsOfType(typeof(MapItemComponent)) as MapItemComponent[];
		foreach(MapItemComponent mic in mics){
			mic.resetState();
		}
		scoreBtn.gameObject.SetActive(false);
		bgButton.SetState(3);
		MenuManager.getMenuManager().showMapStartView();
	}
}
