using UnityEngine;

/// <summary>
/// Marker component with no behaviour; its presence alone tags the object.
/// </summary>
public class BornPointComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
