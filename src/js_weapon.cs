/*
 * Spawns one copy of the knife object at this object's position and rotation when the object
 * starts. Throw can be called again to spawn more.
 */
using UnityEngine;
using System;

[Serializable]
public class js_weapon : MonoBehaviour
{
    public Transform knife;

    public virtual void Start()
    {
        Throw();
    }

    public virtual void Update()
    {
    }

    public virtual void Throw()
    {
        Instantiate(knife, transform.position, transform.rotation);
    }

}
