/*
 * Moves the object back and forth at a fixed speed each physics step, along x, along y or both,
 * and reverses direction when it collides with a blocker. Movement runs only while the Rigidbody
 * is non-kinematic. Entering or leaving the "gameActiveZone" trigger frees or freezes the body, in
 * the same way as the tilt-driven variant.
 */
using UnityEngine;
using System;

[Serializable]
public class js_physics1 : MonoBehaviour
{
    float rate = 1.2f;
    public float verticalSpeed;
    public float horizontalSpeed;
    public float deepSpeed;
    public bool iVertical;
    public bool iHorizontal;
    bool iPlayerSign;
    /// <summary>
    /// Direction state. The collision handlers keep exactly one of the two flags true, but the
    /// Inspector can set both, and then the two moves cancel each step.
    /// </summary>
    public bool iMoveForward = true;
    public bool iMoveBack;

    public virtual void Start()
    {
        if (iHorizontal == true) GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionX;
        if (iVertical == true) GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
    }

    public virtual void FixedUpdate()
    {
        if (iHorizontal == true && transform.rigidbody.isKinematic == false)
        {
            if (iMoveBack == true)
            {
                Vector3 v = transform.position;
                // Example: horizontalSpeed 3 and a deltaTime of 0.02 move the object 0.02 * 3 *
                // 1.2 = 0.072 units per step.
                v.x -= Time.deltaTime * horizontalSpeed * rate;
                transform.position = v;
            }

            if (iMoveForward == true)
            {
                Vector3 v = transform.position;
                v.x += Time.deltaTime * horizontalSpeed * rate;
                transform.position = v;
            }
        }

        // On the vertical axis, back means +y and forward means -y, the reverse of the horizontal
        // mapping.
        if (iVertical == true && transform.rigidbody.isKinematic == false)
        {
            if (iMoveBack == true)
            {
                Vector3 v = transform.position;
                v.y += Time.deltaTime * verticalSpeed * rate;
                transform.position = v;
            }

            if (iMoveForward == true)
            {
                Vector3 v = transform.position;
                v.y -= Time.deltaTime * verticalSpeed * rate;
                transform.position = v;
            }
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Hitting blockerLeft sends the object forward (+x or -y), and hitting blockerRight sends
        // it back. The object therefore bounces between the two blockers.
        if (collision.transform.name == "blockerLeft")
        {
            iMoveBack = false;
            iMoveForward = true;
        }

        if (collision.transform.name == "blockerRight")
        {
            iMoveForward = false;
            iMoveBack = true;
        }
    }

    public virtual void OnCollisionExit(Collision collision)
    {
        if (collision.transform.name == "blockerLeft")
        {
        }

        if (collision.transform.name == "blockerRight")
        {
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.name == "gameActiveZone")
        {
            // Same zone handling as js_physics. When both axis flags are set, the second
            // constraint assignment wins and only Y stays free.
            transform.rigidbody.isKinematic = false;
            if (iHorizontal == true) GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionX;
            if (iVertical == true) GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
        }

        if (other.name == "playerSign") iPlayerSign = true;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.name == "gameActiveZone")
        {
            // Kinematic plus FreezeAll halts the patrol until the object re-enters the zone.
            transform.rigidbody.isKinematic = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        if (other.name == "playerSign") iPlayerSign = false;
    }

}
