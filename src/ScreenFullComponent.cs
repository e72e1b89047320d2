using UnityEngine;

public class ScreenFullComponent : MonoBehaviour {

    public float width = 960f;
    public float height = 640f;
    // Use this for initialization
    private void Start() {
        // Stretches from the 960x640 default design size to the screen, non-uniformly if the
        // aspect ratios differ.
        transform.localScale = new Vector3(Constrant.SCREEN_WIDTH / width, Constrant.SCREEN_HEIGHT / height, 1f);
    }

    // Update is called once per frame
    private void Update() {

    }
}
