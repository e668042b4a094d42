/*
 * Runs the pause menu shown during a level. Each frame it raycasts the first touch into the scene:
 * Began highlights the touched collider red, and Ended restores black and fires that object's
 * action. A press counts only when the touch ends on the collider it began on. Exit-to-map and
 * restart store a pending action in actionID and show a yes/no pair through Confirm, and only yes
 * calls Action to load a scene. Escape closes the menu at once, and PreLoad matches the music
 * toggle to the saved setting at start.
 */
using System;
using System.Runtime;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class js_inGameMenu : MonoBehaviour
{
	public AudioClip clickSound;
	
	public RaycastHit hit;
	
	private Transform TMPtarget;

	private Transform hitObject;

	private GameObject buttonsYesNo;

	private GameObject buttonsRestartLvl;

	private GameObject buttonsExitToMap;
	
	/// <summary>
	/// Pending action: 0 none, 1 exit to map (scene 1), 2 restart the current scene. While it is 0,
	/// Update hides the yes/no pair on every frame.
	/// </summary>
	int actionID;
	
	public virtual void Start ()
	{
		actionID = 0;
		// Find matches exact names and skips inactive objects, so these lookups must run before
		// the buttons are hidden below.
		buttonsYesNo = GameObject.Find("GUIButtons_yesNo (inGameMenu)");
		buttonsRestartLvl = GameObject.Find("GUIButton_restartLvl (inGameMenu)");
		buttonsExitToMap = GameObject.Find("GUIButton_exitToMap (inGameMenu)");
		buttonsYesNo.SetActiveRecursively(false);
		PreLoad();
	}
	
	public virtual void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape restores normal time, returns the camera to a fixed local position, clears
			// any pending action and deactivates this menu object with its children.
			Time.timeScale = 1;
			Camera.main.transform.localPosition = new Vector3(4.5F, 1.6F, -20);
			actionID = 0;
			buttonsYesNo.SetActiveRecursively(false);
			gameObject.SetActiveRecursively(false);
		}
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
					// The first touched collider becomes the highlighted target.
					if (TMPtarget == null)
					{
						TMPtarget = hit.transform;
						TMPtarget.renderer.material.color = Color.red;
					}
					// Touching the background cancels a pending confirmation, because
					// Confirm(false) hides yes/no and shows both action buttons again.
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
					if (TMPtarget == hit.transform)
					{
						if (hit.transform.name != "background")
						{
							audio.PlayOneShot(clickSound);
						}
						if (hit.transform.name == "GUIButton_exitToMap (inGameMenu)")
						{
							actionID = 1;
							Confirm(true);
						}
						if (hit.transform.name == "GUIButton_restartLvl (inGameMenu)")
						{
							actionID = 2;
							Confirm(true);
						}
						if (hit.transform.name == "GUIButton_yes (inGameMenu)")
						{
							Action();
						}
						if (hit.transform.name == "GUIButton_no (inGameMenu)")
						{
							Confirm(false);
						}
						if (hit.transform.name == "GUIButton_musicOnOff")
						{
							// _sys.music 0 means on and 1 means off. The toggle flips it, updates
							// the label and the audio source, then saves at once.
							if (_sys.music == 0)
							{
								_sys.music = 1;
								((TextMesh) GameObject.Find("GUIButton_musicOnOff").GetComponent(typeof(TextMesh))).text = "music#off";
								((AudioSource) GameObject.Find("inGameMusic").GetComponent(typeof(AudioSource))).Stop();
							}
							else
							{
								_sys.music = 0;
								((TextMesh) GameObject.Find("GUIButton_musicOnOff").GetComponent(typeof(TextMesh))).text = "music#on";
								((AudioSource) GameObject.Find("inGameMusic").GetComponent(typeof(AudioSource))).Play();
							}
							GameObject.Find("_sys").SendMessage("SaveGame");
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
	/// With true it shows yes/no and hides the action button that was not chosen, so only the
	/// pending action and its confirmation remain. With false it restores both buttons. actionID is
	/// left as it was either way.
	/// </summary>
	public virtual void Confirm ( bool iActive )
	{
		if (iActive)
		{
			buttonsYesNo.SetActiveRecursively(true);
			if (actionID == 1)
			{
				buttonsRestartLvl.SetActiveRecursively(false);
			}
			if (actionID == 2)
			{
				buttonsExitToMap.SetActiveRecursively(false);
			}
		}
		else
		{
			buttonsYesNo.SetActiveRecursively(false);
			buttonsRestartLvl.SetActiveRecursively(true);
			buttonsExitToMap.SetActiveRecursively(true);
		}
	}
	
	public virtual void Action ()
	{
		// Time.timeScale is global and persists across LoadLevel, so it is reset before either
		// load.
		Time.timeScale = 1;
		if (actionID == 1)
		{
			Application.LoadLevel(1);
		}
		if (actionID == 2)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	public virtual void PreLoad ()
	{
		// LoadGame must run before _sys.music is read below, since SendMessage invokes the
		// receiver immediately.
		GameObject.Find("_sys").SendMessage("LoadGame");
		GameObject.Find("_sys").SendMessage("SaveGame");
		if (_sys.music == 1)
		{
			((AudioSource) GameObject.Find("inGameMusic").GetComponent(typeof(AudioSource))).Stop();
			((TextMesh) GameObject.Find("GUIButton_musicOnOff").GetComponent(typeof(TextMesh))).text = "music#off";
		}
		else
		{
			((TextMesh) GameObject.Find("GUIButton_musicOnOff").GetComponent(typeof(TextMesh))).text = "music#on";
			((AudioSource) GameObject.Find("inGameMusic").GetComponent(typeof(AudioSource))).Play();
		}
	}
	
	public virtual void Main ()
	{
	}
}
