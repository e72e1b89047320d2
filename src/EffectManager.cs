using UnityEngine;

/// <summary>
/// Empty; holds no effect handling yet.
/// </summary>
public class EffectManager : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
