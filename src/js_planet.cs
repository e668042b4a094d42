/// <summary>
/// Turns the object about z by speed degrees every frame, so its spin rate follows the frame rate.
/// </summary>
[System.Serializable]
public class js_planet : UnityEngine.MonoBehaviour
{
    public float speed;
    public js_planet()
    {
        this.speed = -0.15f;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        this.transform.rotation = this.transform.rotation * UnityEngine.Quaternion.Euler(0f, 0f, this.speed);
    }
}
