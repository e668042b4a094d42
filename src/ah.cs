/*
 * Saves and restores per-level progress for four planets, plus a music setting, through Unity's
 * PlayerPrefs, copying values to and from the shared fields on _sys. Each planet has two key
 * arrays, one for finished flags and one for coin counts, whose index i matches index i of the
 * matching _sys array. SaveGame writes every key. LoadGame reads them back only once the "SAVE"
 * key holds 1. On the first call that key is missing, so LoadGame sets it instead.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ah : MonoBehaviour
{
    /// <summary>
    /// Key names for planet 0. SaveGame walks these by index, so each _sys planet00 array must have
    /// at least four entries or the read goes out of range.
    /// </summary>
    Array SAVEplanet00levelsFinished = new Array("p0.1", "p0.2", "p0.3", "p0.4");
    Array SAVEplanet00levelsCoinsCollected = new Array("pt0.1", "pt0.2", "pt0.3", "pt0.4");
    Array SAVEplanet01levelsFinished = new Array("p1.1", "p1.2", "p1.3", "p1.4", "p1.5", "p1.6", "p1.7", "p1.8");
    Array SAVEplanet01levelsCoinsCollected = new Array("pt1.1", "pt1.2", "pt1.3", "pt1.4", "pt1.5", "pt1.6", "pt1.7", "pt1.8");
    Array SAVEplanet02levelsFinished = new Array("p2.1", "p2.2", "p2.3", "p2.4", "p2.5", "p2.6", "p2.7", "p2.8");
    Array SAVEplanet02levelsCoinsCollected = new Array("pt2.1", "pt2.2", "pt2.3", "pt2.4", "pt2.5", "pt2.6", "pt2.7", "pt2.8");
    Array SAVEplanet03levelsFinished = new Array("p3.1", "p3.2", "p3.3", "p3.4", "p3.5", "p3.6", "p3.7", "p3.8");
    Array SAVEplanet03levelsCoinsCollected = new Array("pt3.1", "pt3.2", "pt3.3", "pt3.4", "pt3.5", "pt3.6", "pt3.7", "pt3.8");
    string SAVEmusic = "music";

    public virtual void SaveGame()
    {
        int i = 0;
        for (; i < SAVEplanet00levelsFinished.length; i++)
        {
            // PlayerPrefs stores only ints, floats and strings, so each untyped element is
            // converted to int before writing.
            PlayerPrefs.SetInt((string)SAVEplanet00levelsFinished[i], Convert.ToInt32(_sys.planet00levelsFinished[i]));
            PlayerPrefs.SetInt((string)SAVEplanet00levelsCoinsCollected[i], Convert.ToInt32(_sys.planet00levelsCoinsCollected[i]));
        }

        i = 0;
        for (; i < SAVEplanet01levelsFinished.length; i++)
        {
            PlayerPrefs.SetInt((string)SAVEplanet01levelsFinished[i], Convert.ToInt32(_sys.planet01levelsFinished[i]));
            PlayerPrefs.SetInt((string)SAVEplanet01levelsCoinsCollected[i], Convert.ToInt32(_sys.planet01levelsCoinsCollected[i]));
        }

        i = 0;
        for (; i < SAVEplanet02levelsFinished.length; i++)
        {
            PlayerPrefs.SetInt((string)SAVEplanet02levelsFinished[i], Convert.ToInt32(_sys.planet02levelsFinished[i]));
            PlayerPrefs.SetInt((string)SAVEplanet02levelsCoinsCollected[i], Convert.ToInt32(_sys.planet02levelsCoinsCollected[i]));
        }

        i = 0;
        for (; i < SAVEplanet03levelsFinished.length; i++)
        {
            PlayerPrefs.SetInt((string)SAVEplanet03levelsFinished[i], Convert.ToInt32(_sys.planet03levelsFinished[i]));
            PlayerPrefs.SetInt((string)SAVEplanet03levelsCoinsCollected[i], Convert.ToInt32(_sys.planet03levelsCoinsCollected[i]));
        }

        // The music value is written as an int, unchanged, and restored by LoadGame.
        PlayerPrefs.SetInt(SAVEmusic, _sys.music);
    }

    /// <summary>
    /// The loops here run to the length of the _sys arrays, not the key arrays, so each key array
    /// must be at least as long as its _sys array.
    /// </summary>
    public virtual void LoadGame()
    {
        // GetInt returns 0 for a missing key, so a first launch takes the else branch.
        if (PlayerPrefs.GetInt("SAVE") == 1)
        {
            int j = 0;
            for (; j < _sys.planet00levelsFinished.length; j++)
            {
                // A key that SaveGame never wrote reads back as 0, which leaves that level
                // unfinished.
                _sys.planet00levelsFinished[j] = PlayerPrefs.GetInt((string)SAVEplanet00levelsFinished[j]);
                _sys.planet00levelsCoinsCollected[j] = PlayerPrefs.GetInt((string)SAVEplanet00levelsCoinsCollected[j]);
            }

            j = 0;
            for (; j < _sys.planet01levelsFinished.length; j++)
            {
                _sys.planet01levelsFinished[j] = PlayerPrefs.GetInt((string)SAVEplanet01levelsFinished[j]);
                _sys.planet01levelsCoinsCollected[j] = PlayerPrefs.GetInt((string)SAVEplanet01levelsCoinsCollected[j]);
            }

            j = 0;
            for (; j < _sys.planet02levelsFinished.length; j++)
            {
                _sys.planet02levelsFinished[j] = PlayerPrefs.GetInt((string)SAVEplanet02levelsFinished[j]);
                _sys.planet02levelsCoinsCollected[j] = PlayerPrefs.GetInt((string)SAVEplanet02levelsCoinsCollected[j]);
            }

            j = 0;
            for (; j < _sys.planet03levelsFinished.length; j++)
            {
                _sys.planet03levelsFinished[j] = PlayerPrefs.GetInt((string)SAVEplanet03levelsFinished[j]);
                _sys.planet03levelsCoinsCollected[j] = PlayerPrefs.GetInt((string)SAVEplanet03levelsCoinsCollected[j]);
            }

            _sys.music = PlayerPrefs.GetInt(SAVEmusic);
        }
        else
        {
            // Storing 1 under "SAVE" makes the next LoadGame read the saved keys. SaveGame never
            // sets this key itself.
            _sys.notFirstStart = 1;
            PlayerPrefs.SetInt("SAVE", _sys.notFirstStart);
        }
    }
}
