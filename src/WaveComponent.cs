using UnityEngine;

/// <summary>
/// index identifies the wave this object belongs to; the default is 0.
/// </summary>
public class WaveComponent : MonoBehaviour {
	public int index = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
