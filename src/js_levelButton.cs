/*
 * Sets a level button's texture by progress state: textures[0] ready, [1] closed, [2] opened. Each
 * method first sends Off to the scripts on the same GameObject.
 */
using System;
using System.Runtime;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class js_levelButton : MonoBehaviour
{
	public Texture[] textures;
	
	public virtual void LevelOpened ()
	{
		transform.SendMessage("Off");
		transform.renderer.material.mainTexture = textures[2];
	}
	
	public virtual void LevelReady ()
	{
		transform.SendMessage("Off");
		transform.renderer.material.mainTexture = textures[0];
	}
	
	public virtual void LevelClosed ()
	{
		transform.SendMessage("Off");
		transform.renderer.material.mainTexture = textures[1];
	}
	
	public virtual void Main ()
	{
	}
}
