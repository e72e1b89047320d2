/*
 * Shows a popup that closes itself when tapped. init starts a coroutine that waits about 1.1
 * seconds, then points both buttons at the handler that destroys the popup.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class DesViewComponent : MonoBehaviour {

	public UIButton background;

	public UIButton blankBg;

	public NormalTextComponent contentText;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void init(string key, string[] parameters) {

		StartCoroutine (showText (key, parameters));
	}

	IEnumerator showText(string key, string[] parameters) {
	
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForSeconds(1.0f);
		addEvent ();
	}

	private void addEvent() {
	
		blankBg.scriptWithMethodToInvoke = this;
		blankBg.methodToInvoke = "blankBgOnClick";

		background.scriptWithMethodToInvoke = this;
		background.methodToInvoke = "blankBgOnClick";
	}

	/// <summary>
	/// Both buttons share this handler, and destroying the game object removes the whole view.
	/// </summary>
	private void blankBgOnClick() {

		Destroy(gameObject);
	}

}
