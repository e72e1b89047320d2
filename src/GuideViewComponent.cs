/*
 * Slides the guide panel down into place from one screen height above. After a delay, a click on
 * the panel or its background button closes it and starts the talks.
 */
using UnityEngine;
using System.Collections;

public class GuideViewComponent : MonoBehaviour {

	public UIButton bgButton;
	
	private Transform myTransform;
	
	void Start(){
		myTransform = transform;
		Vector3 localPosition = myTransform.localPosition;
		// Moves the panel up by SCREEN_HEIGHT so the slide starts off screen.
		myTransform.localPosition = new Vector3(localPosition.x, localPosition.y + Constrant.SCREEN_HEIGHT, localPosition.z);
		
		Invoke("startMove", 0.1f);
	}
	
	void Update(){
		
	}
	
	void startMove(){
		StartCoroutine(moving());
	}
	
	private IEnumerator moving(){
		Vector3 v = myTransform.localPosition;
		v.x = 0;
		v.y = 0;
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", 0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
		// The 0.5 s slide ends well before this 2.6 s wait. No handler is set until the wait is
		// over, so clicks do nothing before then.
		yield return new WaitForSeconds(2.6f);
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "bgButtonOnClick";
		UIButton btn = GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "bgButtonOnClick";
	}
	
	/// <summary>
	/// Sets the same handlers at once, without the delay.
	/// </summary>
	void clickAble(){
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "bgButtonOnClick";
		UIButton btn = GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "bgButtonOnClick";
	}
	
	private void bgButtonOnClick(){
		SceneManager.getSceneManager().showTalks();
		MenuManager.getMenuManager().hideGuideView();
	}
	
}
