/// <summary>
/// Flashes a lightning effect on a random timer and switches the scene between a normal look and a
/// dark look. Update counts time down and starts the Nightmare coroutine when it passes zero.
/// Nightmare refills time straight away, shows lightings with a sound for 0.6 s, and then calls
/// TurnOff or TurnOn according to nightmare. Those two methods swap the planet texture, the camera
/// background and the guitext colours, and flip nightmare, so successive flashes alternate. Stop
/// restores the normal look and clears iWork, which ends the countdown.
/// </summary>
[System.Serializable]
public class NightmareController : UnityEngine.MonoBehaviour
{
    public float time;
    public UnityEngine.GameObject[] guitext;
    public UnityEngine.GameObject lightings;
    public UnityEngine.GameObject planet;
    public UnityEngine.Texture[] planetTextures;
    public UnityEngine.AudioClip snd_lighting;
    private bool nightmare;
    private bool iWork;
    public NightmareController()
    {
        this.iWork = true;
    }
    public virtual void Start()
    {
        // The first flash comes 12 to 15 s after start.
        this.time = UnityEngine.Random.Range(12f, 15f);
    }
    public virtual void Update()
    {
        if (this.iWork)
        {
            this.time = this.time - UnityEngine.Time.deltaTime;
            if (!(this.time >= 0))
            {
                // The coroutine runs to its first yield at once and refills time there, so the
                // next frame does not start a second one.
                this.StartCoroutine_Auto(this.Nightmare());
            }
        }
    }
    public virtual System.Collections.IEnumerator Nightmare()
    {
        this.time = UnityEngine.Random.Range(8f, 12f);
        this.lightings.SetActiveRecursively(true);
        this.audio.PlayOneShot(this.snd_lighting);
        yield return new UnityEngine.WaitForSeconds(0.6f);
        this.lightings.SetActiveRecursively(false);
        // nightmare starts false, so the first flash brings in the dark look.
        if (this.nightmare)
        {
            this.TurnOn();
        }
        else
        {
            this.TurnOff();
        }
    }
    public virtual void TurnOn()
    {
        // Index 0 is the normal texture and index 1 the dark one, so planetTextures needs at least
        // two entries.
        this.planet.renderer.material.mainTexture = this.planetTextures[0];
        UnityEngine.Camera.main.backgroundColor = UnityEngine.Color.white;
        for (int i = 0; i < this.guitext.Length; i++)
        {
            this.guitext[i].renderer.material.color = UnityEngine.Color.black;
        }
        this.nightmare = false;
    }
    public virtual void TurnOff()
    {
        this.guitext[1].renderer.material.color = UnityEngine.Color.black;
        this.planet.renderer.material.mainTexture = this.planetTextures[1];
        UnityEngine.Camera.main.backgroundColor = UnityEngine.Color.black;
        for (int i = 0; i < this.guitext.Length; i++)
        {
            this.guitext[i].renderer.material.color = UnityEngine.Color.white;
            UnityEngine.Debug.Log("!!!!!!!!!");
        }
        this.nightmare = true;
    }
    public virtual void Stop()
    {
        this.TurnOn();
        // With iWork false, Update stops counting and starts no more flashes.
        this.iWork = false;
    }
}
