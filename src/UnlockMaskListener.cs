/*
 * Wires the unlock button's click to the given script and method name, sets its label key, shows
 * the price, and labels this object's own button from a key and parameters.
 */
using UnityEngine;

public class UnlockMaskListener : MonoBehaviour {
	
	public UIButton unlockButton;
	
	public SpriteText priceText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void init(string key, string[] theparams, int price, MonoBehaviour callBackScript, string callBackMethod) {
		unlockButton.scriptWithMethodToInvoke = callBackScript;
		unlockButton.methodToInvoke = callBackMethod;
		unlockButton.spriteText.setKey("troop.text.unlock");
		
		priceText.Text = "" + price;
		
		GetComponent<UIButton>().spriteText.setKeyAndParams(key, theparams);
	}
}
