using UnityEngine;
using System;

/// <summary>
/// Steps through the texture's tiles along x at framesPerSecond; 0 holds the current tile, and a
/// negative tile count mirrors the sprite.
/// </summary>
[Serializable]
public class js_animation : MonoBehaviour
{
    public int uvAnimationTileX = 1;
    public float framesPerSecond;
    float frame;

    public virtual void Update()
    {
        frame += Time.deltaTime * framesPerSecond;
        int index = (int)frame % uvAnimationTileX;
        float size = 1f / uvAnimationTileX;
        renderer.material.mainTextureScale = new Vector2(size, 1);
        renderer.material.mainTextureOffset = new Vector2(index * size, 0);
    }
}
