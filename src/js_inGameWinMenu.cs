/*
 * Runs the menu shown after a level is won. It uses the same touch-and-release press handling and
 * the same confirm flow as the pause menu. Exit to map or next level sets actionID and shows a
 * yes/no pair, and yes loads the chosen scene. It has no Escape handling and no music toggle.
 */
using System;
using System.Runtime;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class js_inGameWinMenu : MonoBehaviour
{
	public AudioClip clickSound;
	
	public RaycastHit hit;
	
	private Transform TMPtarget;

	private Transform hitObject;

	private GameObject buttonsYesNo;

	private GameObject buttonsNextLvl;

	private GameObject buttonsExitToMap;
	
	/// <summary>
	/// 0 none, 1 exit to map (scene 1), 2 next level. It starts at 0 by default and Action resets
	/// it.
	/// </summary>
	int actionID;
	
	public virtual void Start ()
	{
		buttonsYesNo = GameObject.Find("GUIButtons_yesNo (inGameWinMenu)");
		buttonsNextLvl = GameObject.Find("GUIButton_nextLvl (inGameWinMenu)");
		buttonsExitToMap = GameObject.Find("GUIButton_exitToMap (inGameWinMenu)");
		buttonsYesNo.SetActiveRecursively(false);
	}
	
	public virtual void Update ()
	{
		if (actionID == 0)
		{
			buttonsYesNo.SetActiveRecursively(false);
		}
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit, 200))
			{
				if (touch.phase == TouchPhase.Began)
				{
					if (TMPtarget == null)
					{
						TMPtarget = hit.transform;
						TMPtarget.renderer.material.color = Color.red;
					}
					if (hit.transform.name == "background")
					{
						TMPtarget.renderer.material.color = Color.black;
						Confirm(false);
					}
					if (TMPtarget != hit.transform)
					{
						TMPtarget = hit.transform;
						TMPtarget.renderer.material.color = Color.red;
					}
				}
				if ((touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended))
				{
					if (TMPtarget != null)
						TMPtarget.renderer.material.color = Color.black;
					// A press counts only when the touch ends on the collider it began on;
					// otherwise the target is dropped.
					if (TMPtarget == hit.transform)
					{
						if (hit.transform.name != "background")
						{
							audio.PlayOneShot(clickSound);
						}
						if (hit.transform.name == "GUIButton_exitToMap (inGameWinMenu)")
						{
							actionID = 1;
							Confirm(true);
						}
						if (hit.transform.name == "GUIButton_nextLvl (inGameWinMenu)")
						{
							actionID = 2;
							Confirm(true);
						}
						if (hit.transform.name == "GUIButton_yes (inGameWinMenu)")
						{
							Action();
						}
						if (hit.transform.name == "GUIButton_no (inGameWinMenu)")
						{
							Confirm(false);
						}
					}
					else
					{
						TMPtarget = null;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// True shows yes/no and hides the other action button; false restores both and hides yes/no.
	/// </summary>
	public virtual void Confirm ( bool iActive )
	{
		if (iActive)
		{
			buttonsYesNo.SetActiveRecursively(true);
			if (actionID == 1)
			{
				buttonsNextLvl.SetActiveRecursively(false);
			}
			if (actionID == 2)
			{
				buttonsExitToMap.SetActiveRecursively(false);
			}
		}
		else
		{
			buttonsYesNo.SetActiveRecursively(false);
			buttonsNextLvl.SetActiveRecursively(true);
			buttonsExitToMap.SetActiveRecursively(true);
		}
	}
	
	public virtual void Action ()
	{
		if (actionID == 1)
		{
			Application.LoadLevel(1);
		}
		if (actionID == 2)
		{
			// The next level is the next scene index in build order, so from scene 7 this loads
			// scene 8.
			Application.LoadLevel((Application.loadedLevel + 1));
		}
		// Cleared after the load is requested, so Update treats the menu as having no pending
		// action.
		actionID = 0;
	}
	
	public virtual void Main ()
	{
	}
}
