/*
 * Shows the startup scene for 1.6 seconds of scaled game time, then loads scene index 1 from a
 * coroutine started in Start.
 */
using System;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class js_logo : MonoBehaviour
{
	public virtual void Start ()
	{
		StartCoroutine(Logo());
	}
	
	public virtual IEnumerator Logo ()
	{
		yield return new WaitForSeconds(1.6F);
		Application.LoadLevel(1);
	}
	
	public virtual void Main ()
	{
	}
}
