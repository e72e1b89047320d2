using UnityEngine;

/// <summary>
/// radius is read by EnemyTriggerComponent as the radius of its overlap sphere.
/// </summary>
public class TriggerComponent : MonoBehaviour {

	public float radius = 1.0f;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
