/*
 * Tutorial hint marker that plays a short repeated animation and then destroys its own GameObject.
 * A tap hint puts the marker at the target's world position and switches its scale between one and
 * zero, count times. A drag hint converts both ends to screen points through the camera tagged
 * UICamera. It then moves the marker linearly from start to end over one second, plays the skill
 * upgrade effect at the end, pauses half a second, and repeats count times.
 */
using UnityEngine;

public class AssistComponent : MonoBehaviour
{
    public enum AssistType
    {
        DRAG, // 拖拽
        TAP, // 单击
        SWIP, // 划过
        DOUBLETAP // 双击
    } ;

    private Transform myTransform;
    private AssistType type;
    private Camera uiCamera;

    void Awake()
    {
        // Found in Awake so it is ready before any show call; moveFromTo needs it to convert
        // positions.
        uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        if (uiCamera == null)
        {
            Debug.LogError("UICamera not found!");
        }
    }

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showDragAssist(Transform startTs, Transform endTs, int count)
    {
        StartCoroutine(moveFromTo(startTs, endTs, count));

    }

    public void showTapAssist(Transform targetTransform, int count)
    {
        // myTransform is set in Start, which may not have run yet in the same frame the object is made.
        myTransform = transform;
        StartCoroutine(tapAtPoint(targetTransform.position, count));
    }

    private System.Collections.IEnumerator tapAtPoint(Vector3 targetPos, int count)
    {
        myTransform.position = targetPos;
        int runTimes = 0;
        while (runTimes < count)
        {
            // Each round shows the marker for one second and then hides it; with count 3 the last
            // hide happens after 3 seconds and the object is destroyed right away.
            myTransform.localScale = Vector3.one;
            yield return new WaitForSeconds(1.0f);
            myTransform.localScale = Vector3.zero;
            runTimes++;
        }

        Destroy(gameObject);
    }

    private System.Collections.IEnumerator moveFromTo(Transform fromTs, Transform toTs, int count)
    {
        Vector3 toPos = Utility.switchWorldPointToScreenPoint(uiCamera, toTs.position);
        Vector3 fromPos = Utility.switchWorldPointToScreenPoint(uiCamera, fromTs.position);
        toPos.z = 2.0f;
        fromPos.z = 2.0f;
        int runTimes = 0;
        while (runTimes < count)
        {
            gameObject.transform.localPosition = fromPos;
            iTween.MoveTo(gameObject, iTween.Hash("position", toPos,
                 "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear));
            // Waits the tween's full second so the effect plays when the marker arrives at the end
            // point.
            yield return new WaitForSeconds(1.0f);
            MenuManager.getMenuManager().showSkillUpgradeEffect(toTs, Vector3.zero);
            yield return new WaitForSeconds(0.5f);
            runTimes++;
        }

        Destroy(gameObject);
    }
}
