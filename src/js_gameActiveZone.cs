/// <summary>
/// Makes a rigidbody kinematic while it is inside this trigger, so physics stops moving it, and
/// makes it dynamic again when it leaves.
/// </summary>
[System.Serializable]
public class js_gameActiveZone : UnityEngine.MonoBehaviour
{
    public js_gameActiveZone()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider hit)
    {
        // Colliders with no rigidbody are ignored.
        if (hit.transform.rigidbody != null)
        {
            hit.transform.rigidbody.isKinematic = true;
        }
    }
    public virtual void OnTriggerExit(UnityEngine.Collider hit)
    {
        if (hit.transform.rigidbody != null)
        {
            hit.transform.rigidbody.isKinematic = false;
        }
    }
}
