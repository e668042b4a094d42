/*
 * Drives the main menu and the level select. Each frame the first touch is raycast, and as in the
 * in-game menus a press counts only when the touch ends on the collider it began on. The matched
 * name or tag picks the action. planetID and activeLVL together choose the scene to load.
 * PlanetsLevelsEtc rebuilds the visible level buttons from the saved progress arrays on _sys, and
 * GoButton decides whether the start button can be touched. Progress is loaded and saved by
 * sending LoadGame and SaveGame to the _sys object.
 */
using System;
using System.Runtime;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class js_mainMenu : MonoBehaviour
{
	public AudioClip clickSound;

	/// <summary>
	/// cameras[0] shows the main menu and cameras[2] the level select; the select camera moves 30
	/// units along x per planet.
	/// </summary>
	public GameObject[] cameras;
	/// <summary>
	/// arrows[0] steps back and is hidden on page 0. arrows[1] steps forward and is hidden on page
	/// 3.
	/// </summary>
	public GameObject[] arrows;

	private Transform TMPtarget;

	/// <summary>
	/// Page shown in the level select: 0 uses the training buttons and planet00 arrays, and 1 to 3
	/// use levelButtons.
	/// </summary>
	int planetID;

	/// <summary>
	/// Selected level within the current page, added to a per-page base scene index when starting.
	/// </summary>
	int activeLVL;

	private Transform GObutton;

	public GameObject[] trainingLevelButtons;

	public GameObject[] levelButtons;

	public GameObject addBlock;

	public virtual void Start ()
	{
		PreLoad();
	}

	public virtual void Update ()
	{
		// Debug text, written only when an object named log exists.
		if (GameObject.Find("log") != null)
			GameObject.Find("log").guiText.text = string.Empty + _sys.planet01levelsFinished[0] + "   " + (planetID);
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit, 200)) {
				if (touch.phase == TouchPhase.Began) {
					if (TMPtarget == null) {
						TMPtarget = hit.transform;
						TMPtarget.renderer.material.color = Color.red;
					}
					if (hit.transform.name == "background") {
						TMPtarget.renderer.material.color = Color.black;
					}
					if (TMPtarget != hit.transform) {
						TMPtarget = hit.transform;
						TMPtarget.renderer.material.color = Color.red;
					}
				}
				if ((touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)) {
					if (TMPtarget != null)
						TMPtarget.renderer.material.color = Color.black;
					if (TMPtarget == hit.transform) {
						// Level buttons are recognised by tag rather than name, and LoadLvl then
						// reads the name to pick the level.
						if (hit.transform.tag == "Buttons#01") {
							LoadLvl(hit.transform);
						}
						if (hit.transform.name != "background") {
							audio.PlayOneShot(clickSound);
						}
						if (hit.transform.name == "GUIButton_exitToMainMenu") {
							cameras[2].SetActiveRecursively(false);
							cameras[0].SetActiveRecursively(true);
						}
						if (hit.transform.name == "GUIButton_startTheGame") {
							// Stop and LoadGame reach _sys first, so the grid built by
							// PlanetsLevelsEtc reflects freshly loaded progress.
							addBlock.SetActiveRecursively(true);
							GameObject.Find("_sys").SendMessage("Stop");
							GameObject.Find("_sys").SendMessage("LoadGame");
							cameras[0].SetActiveRecursively(false);
							cameras[2].SetActiveRecursively(true);
							PlanetsLevelsEtc();
							if (planetID == 0) {
								arrows[0].SetActiveRecursively(false);
							}
							if (planetID == 3) {
								arrows[1].SetActiveRecursively(false);
							}
						}
						// Each step rebuilds the grid, rechecks the start button, slides the
						// select camera 30 units and shows the opposite arrow again.
						if (hit.transform.name == "GUIButton_arrowForward" && planetID < 4) {
							++planetID;
							this.PlanetsLevelsEtc();
							this.GoButton();
							Vector3 forwardPosition = cameras[2].transform.position;
							forwardPosition.x = forwardPosition.x + 30;
							cameras[2].transform.position = forwardPosition;
							arrows[0].SetActiveRecursively(true);
							if (planetID == 3) {
								arrows[1].SetActiveRecursively(false);
							}
						}
						if (hit.transform.name == "GUIButton_arrowBack" && planetID > 0) {
							--planetID;
							this.PlanetsLevelsEtc();
							this.GoButton();
							Vector3 backPosition = cameras[2].transform.position;
							backPosition.x = backPosition.x - 30;
							cameras[2].transform.position = backPosition;
							arrows[1].SetActiveRecursively(true);
							if (planetID == 0) {
								arrows[0].SetActiveRecursively(false);
							}
						}
						if (hit.transform.name == "GUIButton_startLvl") {
							addBlock.SetActiveRecursively(false);
							// Scene index = page base + activeLVL; for example, page 1 with
							// activeLVL 2 loads scene 8. A planetID outside 0 to 3 matches no case
							// and loads nothing.
							switch (planetID) {
							    case 0:
									Application.LoadLevel(2 + activeLVL);
									break;
								case 1:
									Application.LoadLevel(6 + activeLVL);
									break;
								case 2:
									Application.LoadLevel(15 + activeLVL);
									break;
								case 3:
									Application.LoadLevel(23 + activeLVL);
									break;
							}
						}
						if (hit.transform.name == "GUIButton_exit") {
							GameObject.Find("_sys").SendMessage("SaveGame");
							Application.Quit();
						}
						if (hit.transform.name == "GUIButton_musicOnOff") {
							// Same toggle as the pause menu (0 on, 1 off), and the new value is
							// saved at once.
							if (_sys.music == 0) {
								_sys.music = 1;
								((TextMesh) GameObject.Find("GUIButton_musicOnOff").GetComponent(typeof(TextMesh))).text = "music#off";
								((AudioSource) GameObject.Find("inGameMusic").GetComponent(typeof(AudioSource))).Stop();
							}
							else {
								_sys.music = 0;
								((TextMesh) GameObject.Find("GUIButton_musicOnOff").GetComponent(typeof(TextMesh))).text = "music#on";
								((AudioSource) GameObject.Find("inGameMusic").GetComponent(typeof(AudioSource))).Play();
							}
							GameObject.Find("_sys").SendMessage("SaveGame");
						}
					}
					else {
						TMPtarget = null;
					}
				}
			}
		}
	}

	public virtual void GoButton ()
	{
		// The training page always allows starting. Pages 1 to 3 allow it only when their first
		// level's progress value is exactly 1.
		switch (planetID) {
		    case 0:
		{
			GObutton.renderer.enabled = true;
			GObutton.transform.collider.enabled = true;
			break;
		}
		    case 1:
		{
			GoButtonOffOn(RuntimeServices.UnboxInt32(_sys.planet01levelsFinished[0]));
			break;
		}
		    case 2:
		{
			GoButtonOffOn(RuntimeServices.UnboxInt32(_sys.planet02levelsFinished[0]));
			break;
		}
		    case 3:
		{
			GoButtonOffOn(RuntimeServices.UnboxInt32(_sys.planet03levelsFinished[0]));
			break;
		}
		}
	}

	public virtual void GoButtonOffOn ( int progress )
	{
		// Enables the start button's renderer and collider only for progress 1. A value of 0, 2 or
		// anything else hides it and makes it untouchable.
		if (progress == 1)
		{
			GObutton.renderer.enabled = true;
			GObutton.transform.collider.enabled = true;
		}
		else
		{
			GObutton.renderer.enabled = false;
			GObutton.transform.collider.enabled = false;
		}
	}

	public virtual void PreLoad ()
	{
		// Starts on the training page with the first level selected. GObutton is cached here and
		// must be set before GoButton or GoButtonOffOn run.
		activeLVL = 0;
		planetID = 0;
		GObutton = GameObject.Find("GUIButton_startLvl").transform;
		// LoadGame runs before _sys.music is read, then the loaded state is saved straight back.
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
		cameras[2].SetActiveRecursively(false);
	}

	public virtual void LoadLvl ( Transform hit )
	{
		// Clears the state of the current page's buttons before the touched button receives On.
		ButtonsTurnOnOff();
		// Names GUIButton_lvl_01 to _10 map to activeLVL 0 to 9. A tagged button with any other
		// name still clears the page but leaves activeLVL unchanged.
		if (hit.transform.name == "GUIButton_lvl_01")
		{
			hit.transform.SendMessage("On");
			activeLVL = 0;
		}
		if (hit.transform.name == "GUIButton_lvl_02")
		{
			hit.transform.SendMessage("On");
			activeLVL = 1;
		}
		if (hit.transform.name == "GUIButton_lvl_03")
		{
			hit.transform.SendMessage("On");
			activeLVL = 2;
		}
		if (hit.transform.name == "GUIButton_lvl_04")
		{
			hit.transform.SendMessage("On");
			activeLVL = 3;
		}
		if (hit.transform.name == "GUIButton_lvl_05")
		{
			hit.transform.SendMessage("On");
			activeLVL = 4;
		}
		if (hit.transform.name == "GUIButton_lvl_06")
		{
			hit.transform.SendMessage("On");
			activeLVL = 5;
		}
		if (hit.transform.name == "GUIButton_lvl_07")
		{
			hit.transform.SendMessage("On");
			activeLVL = 6;
		}
		if (hit.transform.name == "GUIButton_lvl_08")
		{
			hit.transform.SendMessage("On");
			activeLVL = 7;
		}
		if (hit.transform.name == "GUIButton_lvl_09")
		{
			hit.transform.SendMessage("On");
			activeLVL = 8;
		}
		if (hit.transform.name == "GUIButton_lvl_10")
		{
			hit.transform.SendMessage("On");
			activeLVL = 9;
		}
	}

	public virtual void ButtonsTurnOnOff ()
	{
		int i;
		// Sends Off through SendMessage to the buttons of the page in view: levelButtons for pages
		// 1 to 3, trainingLevelButtons for page 0.
		if (planetID != 0)
		{
			for (i = 0; i < levelButtons.Length - 1; i++)
			{
				levelButtons[i].SendMessage("Off");
			}
		}
		if (planetID == 0)
		{
			for (i = 0; i < trainingLevelButtons.Length; i++)
			{
				trainingLevelButtons[i].SendMessage("Off");
			}
		}
	}

	public virtual void PlanetsLevelsEtc ()
	{
		int i;
		// Hides a fixed 8 level buttons and 4 training buttons first, so those arrays need at
		// least that many entries.
		for (i = 0; i < 8; i++)
		{
			levelButtons[i].renderer.enabled = false;
			levelButtons[i].transform.collider.enabled = false;
		}
		for (i = 0; i < 4; i++)
		{
			trainingLevelButtons[i].renderer.enabled = false;
			trainingLevelButtons[i].transform.collider.enabled = false;
		}
		if (planetID == 0)
		{
			// Any nonzero progress shows the button and moves activeLVL to it, so activeLVL ends
			// at the last unlocked level. Value 1 sets the ready texture and 2 the opened one. A
			// coin count of 3 also sets opened, overriding ready because it is checked last. For
			// example, progress 2,2,1,0 shows buttons 0 to 2 and selects index 2.
			for (i = 0; i < _sys.planet00levelsFinished.length; i++)
			{
				// Elements are boxed objects, so comparisons go through the Boo runtime equality
				// helper.
				if (!RuntimeServices.EqualityOperator(_sys.planet00levelsFinished[i], 0))
				{
					trainingLevelButtons[i].renderer.enabled = true;
					trainingLevelButtons[i].transform.collider.enabled = true;
					activeLVL = i;
				}
				if (RuntimeServices.EqualityOperator(_sys.planet00levelsFinished[i], 1))
				{
					trainingLevelButtons[i].SendMessage("LevelReady");
				}
				if (RuntimeServices.EqualityOperator(_sys.planet00levelsFinished[i], 2))
				{
					trainingLevelButtons[i].SendMessage("LevelOpened");
				}
				if (RuntimeServices.EqualityOperator(_sys.planet00levelsCoinsCollected[i], 3))
				{
					trainingLevelButtons[i].SendMessage("LevelOpened");
				}
			}
		}
		if (planetID == 1)
		{
			// Pages 1 to 3 repeat the training logic on levelButtons with their own arrays; a coin
			// count of 5 sets the opened texture.
			for (i = 0; i < _sys.planet01levelsFinished.length; i++)
			{
				if (!RuntimeServices.EqualityOperator(_sys.planet01levelsFinished[i], 0))
				{
					levelButtons[i].renderer.enabled = true;
					levelButtons[i].transform.collider.enabled = true;
					activeLVL = i;
				}
				if (RuntimeServices.EqualityOperator(_sys.planet01levelsFinished[i], 1))
				{
					levelButtons[i].SendMessage("LevelReady");
				}
				if (RuntimeServices.EqualityOperator(_sys.planet01levelsFinished[i], 2))
				{
					levelButtons[i].SendMessage("LevelOpened");
				}
				if (RuntimeServices.EqualityOperator(_sys.planet01levelsCoinsCollected[i], 5))
				{
					levelButtons[i].SendMessage("LevelOpened");
				}
			}
		}
		if (planetID == 2)
		{
			for (i = 0; i < _sys.planet02levelsFinished.length; i++)
			{
				if (!RuntimeServices.EqualityOperator(_sys.planet02levelsFinished[i], 0))
				{
					levelButtons[i].renderer.enabled = true;
					levelButtons[i].transform.collider.enabled = true;
					activeLVL = i;
				}
				if (RuntimeServices.EqualityOperator(_sys.planet02levelsFinished[i], 1))
				{
					levelButtons[i].SendMessage("LevelReady");
				}
				if (RuntimeServices.EqualityOperator(_sys.planet02levelsFinished[i], 2))
				{
					levelButtons[i].SendMessage("LevelOpened");
				}
				if (RuntimeServices.EqualityOperator(_sys.planet02levelsCoinsCollected[i], 5))
				{
					levelButtons[i].SendMessage("LevelOpened");
				}
			}
		}
		if (planetID == 3)
		{
			for (i = 0; i < _sys.planet03levelsFinished.length; i++)
			{
				if (!RuntimeServices.EqualityOperator(_sys.planet03levelsFinished[i], 0))
				{
					levelButtons[i].renderer.enabled = true;
					levelButtons[i].transform.collider.enabled = true;
					activeLVL = i;
				}
				if (RuntimeServices.EqualityOperator(_sys.planet03levelsFinished[i], 1))
				{
					levelButtons[i].SendMessage("LevelReady");
				}
				if (RuntimeServices.EqualityOperator(_sys.planet03levelsFinished[i], 2))
				{
					levelButtons[i].SendMessage("LevelOpened");
				}
				if (RuntimeServices.EqualityOperator(_sys.planet03levelsCoinsCollected[i], 5))
				{
					levelButtons[i].SendMessage("LevelOpened");
				}
			}
		}
	}

	public virtual void Main ()
	{
	}

}
