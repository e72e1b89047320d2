/*
 * Static relay for purchase outcomes. Each do method raises its matching event for subscribers, or
 * logs an error when nobody is subscribed. The success event passes its result string; the failure
 * and cancel events carry no data.
 */
using UnityEngine;

public class MMEventManager {

	public delegate void PurchaseSucceed(string result);
	public delegate void PurchaseFaild();
	public delegate void UserCancel();

	public static event PurchaseFaild onPurchaseFaild;
	public static event PurchaseSucceed onPurchaseSucceed;
	public static event UserCancel onUserCancel;


	public static void doPurchaseFaild(){

		if(onPurchaseFaild != null){
			onPurchaseFaild();
		}
		else
		{
			Debug.LogError("onPurchaseFaild not found!");
		}
	}

	public static void doPurchaseSucceed(string result){

		if(onPurchaseSucceed != null){
			onPurchaseSucceed(result);
		}
		else
		{
			Debug.LogError("onPurchaseSucceed not found!");
		}
	}

	public static void doUserCancel(){
		if(onUserCancel != null){
			onUserCancel();
		}
		else
		{
			Debug.LogError("onUserCancel not found!");
		}
	}

}
