/// <summary>
/// Moves the object along x and destroys it on its first collision; an object tagged Enemy is sent
/// hit before that.
/// </summary>
[System.Serializable]
public class js_knife : UnityEngine.MonoBehaviour
{
    public float speed;
    public js_knife()
    {
        this.speed = 1;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        UnityEngine.Vector3 val = this.transform.position;
        // Scaled by deltaTime, so speed 1 covers one unit per second at any frame rate.
        val.x += this.speed * UnityEngine.Time.deltaTime;
        this.transform.position = val;
    }
    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        if (collision.transform.tag == "Enemy")
        {
            collision.gameObject.SendMessage("hit");
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
