using UnityEngine;
using System;

/// <summary>
/// An enemy a knife strikes; js_knife sends hit.
/// </summary>
[Serializable]
public class js_enemy : MonoBehaviour
{
    public virtual void hit()
    {
        Destroy(gameObject);
    }
}
