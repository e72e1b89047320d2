/*
 * Starts 0.1 s after Start and spins frontObj about Z in a loop that never ends. The loop stops
 * only when coroutines stop, such as when the object is disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaitingViewListener : MonoBehaviour
{
    public Transform frontObj;
    Vector3 speed = new Vector3(0, 0, 270);

    void Start()
    {
        Invoke("rotate", 0.1f);
    }

    void Update()
    {
    }

    void rotate()
    {
        StartCoroutine(rotateWaitingMark());
    }

    IEnumerator rotateWaitingMark()
    {
        while (true)
        {
            // Each step turns by 270 × that frame's deltaTime, and steps come about every 0.05 s.
            frontObj.Rotate(speed * Time.deltaTime);
            yield return new WaitForSeconds(0.05f);
        }
    }
}
