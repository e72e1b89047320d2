/*
 * Plays a sequence of map dialogue lines one per click, with a speaker bubble and portrait on the
 * left or right. init stores the lines, routes all three buttons to one click handler, hides both
 * sides and loads the first line. loadTalk shows talks[index], builds the portrait from an
 * encrypted asset bundle and then advances index. isLock makes clicks ignored while a line is
 * loading. A click after the last line finishes the scene step, records the map id and hides the
 * view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TalkViewComponent : MonoBehaviour {
	public UIButton leftBg;
	public UIButton rightBg;
	public Transform leftHead;
	public Transform rightHead;
	private GameObject leftObj;
	private GameObject rightObj;
	
	private List<MapTalkData> talks;
	
	public TitleTextComponent leftContentText;
	public TitleTextComponent rightContentText;
	
	public UIButton bgButton;

	private string step;
	private int index = 0;

	private bool isLock = false;
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void init(List<MapTalkData> theTalks){
		// Nothing is set up without a current map, whose mapid the click handler records at the
		// end.
		if(Constrant.CurrentMap == null){
			return;
		}
		talks = theTalks;
		
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "bgButtonOnClick";
		leftBg.scriptWithMethodToInvoke = this;
		leftBg.methodToInvoke = "bgButtonOnClick";
		rightBg.scriptWithMethodToInvoke = this;
		rightBg.methodToInvoke = "bgButtonOnClick";
		
		// Both sides stay hidden until the first line has loaded.
		rightBg.transform.localScale = Vector3.zero;
		leftBg.transform.localScale = Vector3.zero;
		leftHead.transform.localScale = Vector3.zero;
		rightHead.transform.localScale = Vector3.zero;
		StartCoroutine(loadTalk(0.1f));
	}

	private IEnumerator loadTalk(float delay){
		// The lock covers the delay and the bundle load, so clicks in that time do not start a
		// second load.
		isLock = true;
		yield return new WaitForSeconds (delay);
		MapTalkData data = talks[index];
		// Any position other than "left" is shown on the right.
		if("left".Equals(data.position)){
			LanguagePackageComponent.getLanguageComponent().setText(leftContentText,string.Empty);
			leftBg.transform.localScale = Vector3.one;
			rightBg.transform.localScale = Vector3.zero;
			leftHead.transform.localScale = Vector3.one;
			rightHead.transform.localScale = Vector3.zero;
			if(leftObj != null){
				Destroy(leftObj);
			}
			// The icon's ".png" name is mapped to an ".Asset" file, which is decrypted with
			// Constrant.SecKey and loaded from memory.
			string assetPath = Utility.getAssetFilePath(data.icon.Replace(".png",".Asset"));
			AssetBundleCreateRequest bundleRequest = AssetBundle.CreateFromMemory(Utility.Decrypt(assetPath,Constrant.SecKey));
			yield return bundleRequest;
			if(bundleRequest != null && bundleRequest.assetBundle !=null && bundleRequest.assetBundle.mainAsset != null){
				leftObj = Instantiate(bundleRequest.assetBundle.mainAsset) as GameObject;
				leftObj.transform.parent = leftHead;
				leftObj.transform.localPosition = Vector3.zero;
				// An x scale of -1 mirrors the left portrait. The right bubble is mirrored the
				// same way further down.
				leftObj.transform.localScale = new Vector3(-1,1,1);
				leftObj.layer = Constrant.UILayer;
				// Unload(false) frees the bundle but keeps the instantiated portrait.
				bundleRequest.assetBundle.Unload(false);
			}
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(leftContentText,data.content);
		}else {
			LanguagePackageComponent.getLanguageComponent().setText(rightContentText,string.Empty);
			leftBg.transform.localScale = Vector3.zero;
			rightBg.transform.localScale = new Vector3(-1,1,1);
			leftHead.transform.localScale = Vector3.zero;
			rightHead.transform.localScale = Vector3.one;
			if(rightObj != null){
				Destroy(rightObj);
			}
			string assetPath = Utility.getAssetFilePath(data.icon.Replace(".png",".Asset"));
						AssetBundleCreateRequest bundleRequest = AssetBundle.CreateFromMemory(Utility.Decrypt(assetPath,Constrant.SecKey));
						yield return bundleRequest;
						if(bundleRequest != null && bundleRequest.assetBundle !=null && bundleRequest.assetBundle.mainAsset != null){
				rightObj = Instantiate(bundleRequest.assetBundle.mainAsset) as GameObject;
				rightObj.transform.parent = rightHead;
				rightObj.transform.localPosition = Vector3.zero;
				rightObj.transform.localScale = Vector3.one;
				rightObj.layer = Constrant.UILayer;
				bundleRequest.assetBundle.Unload(false);
			}
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(rightContentText,data.content);
		}
		// The index advances only after a line is shown. With 2 lines, index reaches 2 after the
		// second one, and the next click takes the end branch.
		index = index + 1;
		isLock = false;
	}
	
	private void bgButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);

		// In PREPARE the hero is shown and the map is recorded in talkDataBefore. In VICTORY the
		// battle is finished and the map goes to talkDataAfter. Data is saved only when the id is
		// new, so each id appears at most once in each list.
		if(index >= talks.Count){
			if(SceneManager.getSceneManager().state == SceneManager.GameState.PREPARE){
				SceneManager.getSceneManager().showHero();
				if(!Constrant.localData.talkDataBefore.Contains(Constrant.CurrentMap.mapid)){
					Constrant.localData.talkDataBefore.Add(Constrant.CurrentMap.mapid);
					Utility.saveLocalUserData();
				}
			}else if(SceneManager.getSceneManager().state == SceneManager.GameState.VICTORY){
				SceneManager.getSceneManager().finishBattle();
				
				if(!Constrant.localData.talkDataAfter.Contains(Constrant.CurrentMap.mapid)){
					Constrant.localData.talkDataAfter.Add(Constrant.CurrentMap.mapid);
					Utility.saveLocalUserData();
				}
			}
			// The view is hidden at the end whatever the game state.
			MenuManager.getMenuManager().hideTalkView();
			return;
		}

		// The next line loads with no delay, but only when no load is in progress.
		if(!isLock){
			StartCoroutine(loadTalk(0));
		}
	}
	
	
}
