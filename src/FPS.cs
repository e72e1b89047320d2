/*
 * Shows the average frame rate on a SpriteText once every 0.5 seconds, in red below 23 fps and in
 * green otherwise.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
    float updateInterval = 0.5f;

    float accum = 0;
    float frames = 0;
    float timeleft;

    SpriteText valueText;
	
    void Start() 
    {    
        timeleft = updateInterval;
        valueText = transform.GetComponent<SpriteText>();
    }

    void Update()
    {

        timeleft -= Time.deltaTime;
        // Adds each frame's instantaneous rate, scaled by timeScale. For example, 30 frames of
        // 1/60 s at timeScale 1 give an accum of 1800, and 1800/30 is 60 fps.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;

            if (fps < 23)
            {
                valueText.SetColor(Color.red);
            }
            else
            {
                valueText.SetColor(Color.green);
            }
            valueText.Text = fps.ToString("f2") + " fps";

            // Resets the timer and both sums so that each interval is averaged on its own.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
