/*
 * Locks the camera's world height. Stop records the current y and turns the lock on, and Update
 * then rewrites y every frame. Move turns the lock off and sets local y to 1.6.
 */
using System;
using System.Runtime;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class js_mainCamera : MonoBehaviour
{
	float staticY;
	
	bool iActive;
	
	Vector3 sup;
	
	public virtual void Start ()
	{
		staticY = transform.position.y;
	}
	
	public virtual void Update ()
	{
		if (iActive)
		{
			Vector3 position = transform.position;
			position.y = staticY;
			transform.position = position;
		}
	}
	
	public virtual void Stop ()
	{
		staticY = transform.position.y;
		iActive = true;
	}
	
	public virtual void Move ()
	{
		iActive = false;
		Vector3 localPosition = transform.localPosition;
		localPosition.y = 1.6F;
		transform.localPosition = localPosition;
	}
	
	public virtual void Main ()
	{
	}
}
