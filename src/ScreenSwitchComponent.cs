/*
 * In Awake, scales each assigned anchor object by Constrant.DeviceScale. It then places the head,
 * down, left and right objects at the middle of the matching screen edge, relative to this
 * object's origin. Unassigned fields are skipped. The centre object is only scaled and keeps its
 * position.
 */
using UnityEngine;

public class ScreenSwitchComponent : MonoBehaviour {
    public GameObject HeadObj;
    public GameObject CenterObj;
    public GameObject DownObj;
    public GameObject RightObj;
    public GameObject LeftObj;

    private void Awake() {
        if (HeadObj != null) {
            HeadObj.transform.localScale = new Vector3(Constrant.DeviceScale, Constrant.DeviceScale, 1f);
        }
        if (CenterObj != null) {
            CenterObj.transform.localScale = new Vector3(Constrant.DeviceScale, Constrant.DeviceScale, 1f);
        }
        if (DownObj != null) {
            DownObj.transform.localScale = new Vector3(Constrant.DeviceScale, Constrant.DeviceScale, 1f);
        }
        if (LeftObj != null) {
            LeftObj.transform.localScale = new Vector3(Constrant.DeviceScale, Constrant.DeviceScale, 1f);
        }
        if (RightObj != null) {
            RightObj.transform.localScale = new Vector3(Constrant.DeviceScale, Constrant.DeviceScale, 1f);
        }

        if (HeadObj != null) {
            // Placement also sets z and the other axis to zero. On a 960x640 screen, HeadObj goes
            // to (0, 320, 0) and LeftObj to (-480, 0, 0).
            HeadObj.transform.localPosition = new Vector3(0, Constrant.SCREEN_HEIGHT / 2f, 0);
        }
        if (DownObj != null) {
            DownObj.transform.localPosition = new Vector3(0, -Constrant.SCREEN_HEIGHT / 2f, 0);
        }
        if (LeftObj != null) {
            LeftObj.transform.localPosition = new Vector3(-Constrant.SCREEN_WIDTH / 2f, 0, 0);
        }
        if (RightObj != null) {
            RightObj.transform.localPosition = new Vector3(Constrant.SCREEN_WIDTH / 2f, 0, 0);
        }
    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
