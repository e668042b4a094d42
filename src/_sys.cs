using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The game's state, shared by every scene: each planet's finished flags (0 hidden, 1 ready, 2
/// opened) and coin counts, in level order, plus the music flag (0 plays, 1 muted). A new game has
/// only planet 0's first level open.
/// </summary>
[Serializable]
public class _sys : MonoBehaviour
{
    public static Array planet00levelsFinished = new Array(1, 0, 0, 0);
    public static Array planet00levelsCoinsCollected = new Array(0, 0, 0, 0);
    public static Array planet01levelsFinished = new Array(0, 0, 0, 0, 0, 0, 0, 0);
    public static Array planet01levelsCoinsCollected = new Array(0, 0, 0, 0, 0, 0, 0, 0);
    public static Array planet02levelsFinished = new Array(0, 0, 0, 0, 0, 0, 0, 0);
    public static Array planet02levelsCoinsCollected = new Array(0, 0, 0, 0, 0, 0, 0, 0);
    public static Array planet03levelsFinished = new Array(0, 0, 0, 0, 0, 0, 0, 0);
    public static Array planet03levelsCoinsCollected = new Array(0, 0, 0, 0, 0, 0, 0, 0);
    public static int music;
    public static int notFirstStart;
    public static int activeLVL;
}
