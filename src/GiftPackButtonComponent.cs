/*
 * Each frame, copies the gift button's click target onto the new button while the new button has
 * none, and pulses the new button's scale.
 */
using UnityEngine;

using JsonFx.Json;

public class GiftPackButtonComponent : MonoBehaviour {
	
	public UIButton giftButton;
	
	public UIButton newButton;
	
	private float scale = 0f;
	
	private float step = 0.1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(newButton.scriptWithMethodToInvoke == null) {
			newButton.scriptWithMethodToInvoke = giftButton.scriptWithMethodToInvoke;
			newButton.methodToInvoke = giftButton.methodToInvoke;
		}
		
		// The offset moves 0.4 units per second and reverses past ±0.1, so x and y swing between
		// about 0.7 and 0.9.
		scale += step * Time.deltaTime * 4;
		newButton.transform.localScale = new Vector3(0.8f + scale, 0.8f + scale, 1.0f);
		if(scale >= 0.1f) {
			step = -0.1f;
		} else if(scale <= -0.1f) {
			step = 0.1f;
		}
	}
}
