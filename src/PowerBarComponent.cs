/*
 * Splits one power value across three consecutive UIProgressBar segments (left, middle, right), so
 * that together they read as a single gauge.
 */
using UnityEngine;

public class PowerBarComponent : MonoBehaviour {

	public GameObject LeftBg;
	public GameObject MiddleBg;
	public GameObject RightBg;

	public UIProgressBar leftBlueProgress;
	public UIProgressBar middleBlueProgress;
	public UIProgressBar rightBlueProgress;
	public UIProgressBar leftRedProgress;
	public UIProgressBar middleRedProgress;
	public UIProgressBar rightRedProgress;
	
	private int leftPower = 1;
	private int middlePower = 1;
	private int rightPower = 1;
	
	private float power = 3;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void init(int initPower,int maxPower,float powerPerSecond){
		// The middle segment takes whatever capacity is left after the fixed left and right
		// segments. For example, a maxPower of 10 with both ends at 1 gives a middle of 8.
		middlePower = maxPower - leftPower - rightPower;
	}
	
	/// <summary>
	/// Fills the segments in order. With power 3, left 1 and middle 8: 3 is not below 1 but is
	/// below 9, so left is 1, middle is (3-1)/8 = 0.25 and right is 0. Because power is a float,
	/// these divisions are not truncated.
	/// </summary>
	private void updateProgress(){
		if (power < leftPower) {
			leftBlueProgress.Value = power / leftPower;
			middleBlueProgress.Value = 0;
			rightBlueProgress.Value = 0;
		}else if(power < (leftPower + middlePower)){
			leftBlueProgress.Value = 1;
			middleBlueProgress.Value = (power - leftPower) / middlePower;
			rightBlueProgress.Value = 0;
		}else{
			leftBlueProgress.Value = 1;
			middleBlueProgress.Value = 1;
			rightBlueProgress.Value = (power - leftPower - middlePower) / rightPower;
		}
	}
	
	public void userPower(int cost){
	}
}
