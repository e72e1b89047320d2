/*
 * Once, in Awake, scales this object by Constrant.DeviceScale and moves it to the screen corner,
 * edge midpoint or centre chosen by type. Positions are measured from the parent's origin, which
 * is taken as the screen centre. The current z is kept, and NONE changes only the scale.
 */
using UnityEngine;

public class ScreenSideSwitchComponent : MonoBehaviour {

    private Transform myTransform;
    private float scale;

    public enum PosType {
        LEFTDOWN,
        RIGHTDOWN,
        LEFTTOP,
        RIGHTTOP,
        CENTER,
        CENTERTOP,
        CENTERDOWN,
        NONE
    }
    public PosType type;

    private void Awake() {
        position();
    }
    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    private void position() {
        myTransform = transform;
        myTransform.localScale = new Vector3(Constrant.DeviceScale, Constrant.DeviceScale, 1f);
        switch (type) {
            case PosType.LEFTDOWN:
                // Corners lie half the screen size from the centre. On a 960x640 screen, LEFTDOWN
                // goes to (-480, -320).
                myTransform.localPosition = new Vector3(-Constrant.SCREEN_WIDTH / 2, -Constrant.SCREEN_HEIGHT / 2, myTransform.localPosition.z);
                break;
            case PosType.LEFTTOP:
                myTransform.localPosition = new Vector3(-Constrant.SCREEN_WIDTH / 2, Constrant.SCREEN_HEIGHT / 2, myTransform.localPosition.z);
                break;
            case PosType.RIGHTDOWN:
                myTransform.localPosition = new Vector3(Constrant.SCREEN_WIDTH / 2, -Constrant.SCREEN_HEIGHT / 2, myTransform.localPosition.z);
                break;
            case PosType.RIGHTTOP:
                myTransform.localPosition = new Vector3(Constrant.SCREEN_WIDTH / 2, Constrant.SCREEN_HEIGHT / 2, myTransform.localPosition.z);
                break;
            case PosType.CENTER:
                myTransform.localPosition = new Vector3(0, 0, myTransform.localPosition.z);
                break;
            case PosType.CENTERDOWN:
                myTransform.localPosition = new Vector3(0, -Constrant.SCREEN_HEIGHT / 2, myTransform.localPosition.z);
                break;
            case PosType.CENTERTOP:
                myTransform.localPosition = new Vector3(0, Constrant.SCREEN_HEIGHT / 2, myTransform.localPosition.z);
                break;
        }
    }
}
