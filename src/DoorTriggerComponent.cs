/*
 * Door trigger behaviour whose private init and updata methods hold no statements.
 */
using UnityEngine;

public class DoorTriggerComponent : MonoBehaviour {
	

	private void init()
	{
		
	}
	
	private void updata()
	{
	   
	}
	


}
