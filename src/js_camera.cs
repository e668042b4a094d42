/// <summary>
/// Each frame, sets this object's x to five units past playerZ's x and keeps its y and z unchanged.
/// </summary>
[System.Serializable]
public class js_camera : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject playerZ;
    public js_camera()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        UnityEngine.Vector3 val = this.transform.position;
        val.x = this.playerZ.transform.position.x + 5;
        this.transform.position = val;
    }
}
