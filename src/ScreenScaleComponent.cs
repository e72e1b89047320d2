using UnityEngine;

public class ScreenScaleComponent : MonoBehaviour {

    // Use this for initialization
    private void Start() {
        // Scales x and y uniformly by Constrant.DeviceScale; z stays at 1.
        transform.localScale = new Vector3(Constrant.DeviceScale, Constrant.DeviceScale, 1f);
    }

    // Update is called once per frame
    private void Update() {

    }
}
