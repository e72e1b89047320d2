/*
 * Pulses the scale of newButton up and down by about 0.1 around 0.8 at 0.4 units per second,
 * reversing when a limit is passed. It also copies the reward button's handler to it once that
 * handler is set.
 */
using UnityEngine;

public class RewardButttonComponent : MonoBehaviour {

    public UIButton rewardButton;
    public UIButton newButton;
    private float scale;
    private float step = 0.1f;
	// Use this for initialization
	void Start () {
	
    }
	
	// Update is called once per frame
	void Update () {
	    if (newButton.scriptWithMethodToInvoke == null) {
            newButton.scriptWithMethodToInvoke = rewardButton.scriptWithMethodToInvoke;
            newButton.methodToInvoke = rewardButton.methodToInvoke;
        }
        scale += step * Time.deltaTime * 4;
        newButton.transform.localScale = new Vector3(0.8f + scale, 0.8f + scale, 1);
        if (scale >= 0.1f) {
            step = -0.1f;
        }
        else if (scale <= -0.1f) {
            step = 0.1f;
        }	
	}
}
