/*
 * Places this object's camera viewport as a pixel rectangle centred on a given point. Awake must
 * have run first.
 */
using UnityEngine;

public class ShowCameraPositionComponent : MonoBehaviour {

    private Camera myCamera;

    public float width = 200f;
    public float height = 300f;

    private void Awake() {
        myCamera = GetComponent<Camera>();
    }
    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    public void init(Vector2 center, float width, float height) {
        // The parameters shadow the width and height fields. Centre (480, 320) at 200x300 gives a
        // rect starting at (380, 170).
        myCamera.pixelRect = new Rect(center.x - width / 2, center.y - height / 2, width, height);
    }
}
