/*
 * Pulses the object's x and y scale while it is active. The scale grows for 1.4 seconds, then
 * shrinks until the timer passes -1.4, and then the cycle restarts.
 */
using UnityEngine;
using System;

[Serializable]
public class js_sizeEffect : MonoBehaviour
{
    float inScale;
    float time = 1.4f;
    bool iActive;
    public float speed = 0.3f;

    public virtual void Start()
    {
        inScale = transform.localScale.x;
    }
    
    public virtual void Update()
    {
        if (iActive == true)
        {
            // The timer runs only while the effect is active, so Off pauses it mid-cycle and On
            // resumes from the same point.
            time -= Time.deltaTime;

            if (time > 0)
            {
                Vector3 v = transform.localScale;
                // Example: with speed 0.3, scale grows by about 0.3 * 1.4 = 0.42 in the growth
                // phase and shrinks by about the same amount afterwards.
                v.x += speed * Time.deltaTime;
                transform.localScale = v;

                v = transform.localScale;
                v.y += speed * Time.deltaTime;
                transform.localScale = v;
            }

            if (time <= 0)
            {
                Vector3 v = transform.localScale;
                v.x -= speed * Time.deltaTime;
                transform.localScale = v;
                
                v = transform.localScale;
                v.y -= speed * Time.deltaTime;
                transform.localScale = v;
            }
            
            // Resetting to 1.4 starts the next growth phase. The halves match only approximately,
            // because frame times vary.
            if (time < -1.4f) time = 1.4f;
        }
    }

    public virtual void On()
    {
        iActive = true;
    }

    public virtual void Off()
    {
        iActive = false;
    }
}
