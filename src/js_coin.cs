using UnityEngine;
using System;

/// <summary>
/// A coin the hero collects; js_player counts it and sends GotIt.
/// </summary>
[Serializable]
public class js_coin : MonoBehaviour
{
    public virtual void GotIt()
    {
        Destroy(gameObject);
    }
}
