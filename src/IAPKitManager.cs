/*
 * Attaches one store-specific PayComponent to this object at Start, picked by Constrant.Channel:
 * "ios" gives IOSPayComponent, "android" gives GooglePayComponent and "mm" gives MMPayComponent.
 * Any other value leaves it null, and getPayComponent then returns null, as it also does before
 * Start.
 */
using UnityEngine;

public class IAPKitManager:MonoBehaviour
{
    //应用从哪个应用商店下载（ios,googleplay,mm）

    public enum IAPTYPE { APPSTORE,GOOGLEPLAY,MOBILEMM}
    
    PayComponent payComponent;


	// Use this for initialization
	void Start ()
    {


        if (Constrant.Channel.Equals("ios"))
        {
            payComponent = gameObject.AddComponent<IOSPayComponent>();
        }
        else if (Constrant.Channel.Equals("android"))
        {
            payComponent = gameObject.AddComponent<GooglePayComponent>();
        }
        else if (Constrant.Channel.Equals("mm"))
        {
            payComponent = gameObject.AddComponent<MMPayComponent>();
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public PayComponent getPayComponent() {


        return payComponent;
    
    }

}
