using UnityEngine;

public class MovingBarComponent : MonoBehaviour {


	public Transform centerBar;
	
	// Use this for initialization
	void Start () {
		Collider collider = GetComponent<BoxCollider>();
		collider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void move(Vector2 direction)
	{
		// The knob always sits 60 units out along the direction; a zero input normalizes to zero
		// and centres it.
		Vector3 v3 = (Vector3)(direction.normalized * 60);
		v3.z = - 0.1f;
		centerBar.transform.localPosition = v3;
	}
}
