/*
 * Moves the object by device tilt on each physics step, along x from the negated y acceleration
 * and along y from the x acceleration. It moves only while its Rigidbody is non-kinematic.
 * Entering the "gameActiveZone" trigger frees the body, and leaving it freezes the body. While the
 * object touches a blocker, tilt toward that side is ignored.
 */
using UnityEngine;
using System;

[Serializable]
public class js_physics : MonoBehaviour
{
    /// <summary>
    /// Extra multiplier applied to both speeds.
    /// </summary>
    float rate = 1.2f;
    public float verticalSpeed;
    public float horizontalSpeed;
    public float deepSpeed;
    public bool iVertical;
    public bool iHorizontal;
    bool iPlayerSign;
    bool iMoveLeft = true;
    bool iMoveRight = true;

    public virtual void Start()
    {
        // Inverting one flag sets every other constraint bit, so only X position stays free. When
        // both flags are set, the next line's assignment replaces this one, leaving only Y free.
        if (iHorizontal == true) GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionX;
        if (iVertical == true) GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
    }

    public virtual void FixedUpdate()
    {
        if (iHorizontal == true && transform.rigidbody.isKinematic == false)
        {
            // Example: acceleration.y of 0.5 gives a tilt of -0.5. With horizontalSpeed 2 and a
            // deltaTime of 0.02, x changes by 0.02 * -0.5 * 2 * 1.2 = -0.024.
            float tilt = Input.acceleration.y * -1;
            // While touching blockerLeft, negative (leftward) tilt is zeroed, but rightward tilt
            // still applies.
            if (iMoveLeft == false) if (Input.acceleration.y * -1 < 0) tilt = 0;
            if (iMoveRight == false) if (Input.acceleration.y * -1 > 0) tilt = 0;
            Vector3 v = transform.position;
            v.x += Time.deltaTime * tilt * horizontalSpeed * rate;
            // The position is set directly rather than through forces, so movement does not depend
            // on the body's mass or drag.
            transform.position = v;
        }

        if (iVertical == true && transform.rigidbody.isKinematic == false)
        {
            Vector3 v = transform.position;
            v.y += Time.deltaTime * Input.acceleration.x * verticalSpeed * rate;
            transform.position = v;
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.name == "blockerLeft") iMoveLeft = false;
        if (collision.transform.name == "blockerRight") iMoveRight = false;
    }

    public virtual void OnCollisionExit(Collision collision)
    {
        if (collision.transform.name == "blockerLeft") iMoveLeft = true;
        if (collision.transform.name == "blockerRight") iMoveRight = true;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.name == "gameActiveZone")
        {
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
            // Making the body kinematic stops FixedUpdate from moving it, and FreezeAll locks
            // every axis until the object re-enters the zone.
            transform.rigidbody.isKinematic = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        if (other.name == "playerSign") iPlayerSign = false;
    }

}
