/*
 * Public handlers log a purchase result and forward it to MMEventManager. The failure's error text
 * is logged but not forwarded.
 */
using UnityEngine;  

public class MMManager : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}

	public void onPurchaseSucceed(string orderid){
		
		Debug.LogError(" --- onPurchaseSucceed --- :  " + orderid);
		MMEventManager.doPurchaseSucceed(orderid);
		
	}

	public void onPurchaseFaild(string err){
		
		Debug.LogError(" --- onPurchaseFaild --- :  " + err);
		MMEventManager.doPurchaseFaild();
	}
	

}
