/// <summary>
/// Drives a side-scrolling player. After a loading delay and a countdown started by a tap, it moves
/// the player along x, jumps on touch, and reacts to coin, hazard, checkpoint and finish triggers.
/// The flags newGameStart, iDead and iBlock decide what FixedUpdate does, and the coroutines set
/// them. Dead spends a life and either respawns at the last checkpoint or opens the lose menu. The
/// finish opens the win menu, and SaveData writes progress into _sys fields before sending
/// SaveGame.
/// </summary>
[System.Serializable]
public class js_player : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Stays true until NewStart ends its countdown; until then FixedUpdate moves nothing and only
    /// waits for the starting tap.
    /// </summary>
    private bool newGameStart = true;
    public float speed;
    public float fallSpeed;
    public float maxSpeed;
    /// <summary>
    /// Counts lives and also indexes hearts. Dead decrements it before hiding hearts[hp], so
    /// starting from 3 the first death hides hearts[2].
    /// </summary>
    public int hp = 3;
    public UnityEngine.GameObject[] hearts;
    public UnityEngine.GameObject[] cameras;
    public UnityEngine.AudioClip snd_checkpoint;
    public UnityEngine.AudioClip snd_hit;
    public UnityEngine.AudioClip snd_noMoreLives;
    public UnityEngine.AudioClip snd_jump;
    public UnityEngine.AudioClip snd_click;
    public UnityEngine.AudioClip snd_lvlComplited;
    public UnityEngine.AudioClip snd_menu;
    public int levelID;
    public int planetID;
    private int coinsSumm;
    private UnityEngine.GameObject coinCounter;
    private float position;
    private float posTime = 0.8f;
    /// <summary>
    /// Jump sets this to 0.8 and FixedUpdate counts it down. A tap jumps only once it is below
    /// zero, so jumps are at least 0.8 s apart.
    /// </summary>
    private float jumpReloadTime;
    private UnityEngine.Vector3 checkpoint;
    private float windowStartX;
    private float xTime = 0.7f;
    /// <summary>
    /// Positive lets a stalled window stop the player; the value -1 marks the pause, during which
    /// the stall check is skipped.
    /// </summary>
    private float xStopTime = 1f;
    private bool iDead;
    /// <summary>
    /// Starts true so taps during LoadingScreen's 1.5 s wait are ignored. The first tap after that
    /// sets it again, so NewStart runs once.
    /// </summary>
    private bool iBlock = true;
    public UnityEngine.GameObject WinMenu;
    public UnityEngine.GameObject LoseMenu;
    public UnityEngine.GameObject PauseMenu;
    private UnityEngine.GameObject weapon;
    public js_player()
    {
        // Serialized Inspector values can replace these. A speed of 1 lasts only until the first
        // stall window ends and sets it to 2.
        this.speed = 1f;
        // fallSpeed is negative and used with its sign flipped in Dead: -fallSpeed * 20 gives an
        // upward push of 200, and fallSpeed * 2 a downward push of -20.
        this.fallSpeed = -10f;
        this.maxSpeed = 10f;
    }
    public virtual void Start()
    {
        ((js_animation)UnityEngine.GameObject.Find("playerMesh").GetComponent(typeof(js_animation))).framesPerSecond = 0;
        ((js_animation)UnityEngine.GameObject.Find("playerMesh").GetComponent(typeof(js_animation))).uvAnimationTileX = -7;
        this.weapon = UnityEngine.GameObject.Find("Weapon");
        this.PreLoad();
        this.ExtraLoad();
        // Runs LoadingScreen up to its first wait now, so cameras[1] is off from the first frame.
        this.StartCoroutine_Auto(this.LoadingScreen());
    }
    /// <summary>
    /// Repeats the Finish branch of OnTriggerEnter except the trigger recolouring. It freezes the
    /// player, stops the in-game music, opens the win menu after 1 s, saves, and then loops the
    /// menu clip if music is on.
    /// </summary>
    public virtual System.Collections.IEnumerator WinSequence()
    {
        this.audio.PlayOneShot(this.snd_lvlComplited);
        this.iDead = true;
        ((js_animation)UnityEngine.GameObject.Find("playerMesh").GetComponent(typeof(js_animation))).framesPerSecond = 0;
        this.transform.rigidbody.isKinematic = true;
        UnityEngine.GameObject.Find("inGameMusic").SetActiveRecursively(false);
        yield return new UnityEngine.WaitForSeconds(1f);
        this.WinMenu.SetActiveRecursively(true);
        this.SaveData();
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.transform.audio.volume = 0.3f;
        this.transform.audio.loop = true;
        // A music value of 0 means on; PreLoad plays inGameMusic and labels the button on in that
        // case.
        if (_sys.music == 0)
        {
            this.audio.clip = this.snd_menu;
            this.audio.Play();
        }
        // A player at x 100, y 2 puts the camera at local (-100, 48, -20).
        UnityEngine.Camera.main.transform.localPosition = new UnityEngine.Vector3(0f - this.transform.position.x, 50f - this.transform.position.y, -20f);
    }
    public virtual void FixedUpdate()
    {
        if (!this.iDead && !this.newGameStart)
        {
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            {
                this.StartCoroutine_Auto(this.Pause());
            }
            // Stall check: every 0.7 s the hero must have moved at least 0.5 units since
            // windowStartX. At speed 2 he covers 1.4 units, so only a blocked hero fails. He then
            // stands still with xStopTime at -1 until it climbs past 0 about 1 s later. Speed then
            // returns to 2 and the window restarts.
            this.xTime = this.xTime - UnityEngine.Time.deltaTime;
            if (!(this.xTime >= 0))
            {
                if (!(this.windowStartX + 0.5f <= this.transform.position.x) && !(this.xStopTime <= 0))
                {
                    this.speed = 0;
                    this.xStopTime = -1;
                }
                this.xStopTime = this.xStopTime + UnityEngine.Time.deltaTime;
                if (!(this.xStopTime <= 0))
                {
                    this.speed = 2f;
                    this.xTime = 0.7f;
                    this.windowStartX = this.transform.position.x;
                }
            }
            // Forward motion writes the transform directly, using the fixed step as deltaTime;
            // vertical motion comes from rigidbody forces and gravity.
            UnityEngine.Vector3 val = this.transform.position;
            val.x += UnityEngine.Time.deltaTime * this.speed;
            this.transform.position = val;
            this.jumpReloadTime = this.jumpReloadTime - UnityEngine.Time.deltaTime;
            for (int i = 0; i < UnityEngine.Input.touchCount; i++)
            {
                // Each new touch is checked, but the first Jump resets the reload timer, so there
                // is at most one jump per step.
                if (UnityEngine.Input.GetTouch(i).phase == UnityEngine.TouchPhase.Began && !(this.jumpReloadTime >= 0))
                {
                    this.Jump();
                }
            }
        }
        if (this.newGameStart && !this.iBlock)
        {
            for (int i = 0; i < UnityEngine.Input.touchCount; i++)
            {
                if (UnityEngine.Input.GetTouch(i).phase == UnityEngine.TouchPhase.Began)
                {
                    // Set before starting the coroutine, so later touches cannot start a second
                    // countdown.
                    this.iBlock = true;
                    this.StartCoroutine_Auto(this.NewStart());
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Pushes up with a force of 450, plays the jump sound and arms the 0.8 s reload.
    /// </summary>
    public virtual void Jump()
    {
        this.audio.PlayOneShot(this.snd_jump);
        this.rigidbody.AddForce(UnityEngine.Vector3.up * 450);
        this.jumpReloadTime = 0.8f;
    }
    /// <summary>
    /// Runs for about 3.5 s in all. First a knock-back; after 0.2 s the camera gets Stop and the
    /// player freezes. After 0.8 s more it falls with two pushes 0.5 s apart and loses a life.
    /// After 2 s the heart is hidden and the player either respawns or gets the lose menu.
    /// </summary>
    public virtual System.Collections.IEnumerator Dead()
    {
        ((js_animation)UnityEngine.GameObject.Find("playerMesh").GetComponent(typeof(js_animation))).framesPerSecond = 0;
        this.iDead = true;
        this.audio.PlayOneShot(this.snd_hit);
        this.speed = 0;
        this.rigidbody.AddForce(-30f, -this.fallSpeed * 20, 0f);
        // With the collider off, no further triggers reach the falling player, so Dead is not
        // started again; respawn turns the collider back on.
        this.transform.collider.enabled = false;
        UnityEngine.Vector3 val = this.transform.position;
        val.z = -5f;
        this.transform.position = val;
        yield return new UnityEngine.WaitForSeconds(0.2f);
        // The main camera gets Stop here, and Move on respawn or after the lose menu opens.
        UnityEngine.Camera.main.SendMessage("Stop");
        this.transform.rigidbody.isKinematic = true;
        yield return new UnityEngine.WaitForSeconds(0.8f);
        this.audio.PlayOneShot(this.snd_noMoreLives);
        // Releasing the physics lets the downward pushes of 20 and then 30 drop the player.
        this.transform.rigidbody.isKinematic = false;
        this.rigidbody.AddForce(0f, this.fallSpeed * 2, 0f);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.rigidbody.AddForce(0f, this.fallSpeed * 3, 0f);
        this.hp--;
        yield return new UnityEngine.WaitForSeconds(2f);
        this.hearts[this.hp].active = false;
        if (this.hp > 0)
        {
            // The respawn point is the last checkpoint entered, or the start position that
            // ExtraLoad stored; z returns to 0.
            val = this.transform.position;
            val.x = this.checkpoint.x;
            this.transform.position = val;
            val = this.transform.position;
            val.y = this.checkpoint.y;
            this.transform.position = val;
            val = this.transform.position;
            val.z = 0f;
            this.transform.position = val;
            UnityEngine.GameObject.Find("Player").transform.collider.enabled = true;
            this.speed = 2f;
            UnityEngine.Camera.main.SendMessage("Move");
            this.iDead = false;
            // Restarts the stall window from the respawn point and gives a full second before the
            // first check.
            this.windowStartX = this.transform.position.x;
            this.xTime = 1;
            ((js_animation)UnityEngine.GameObject.Find("playerMesh").GetComponent(typeof(js_animation))).framesPerSecond = 4.5f;
        }
        else
        {
            // With no lives left, the player stays frozen and the lose menu opens 2 s later. A
            // player at x 100, y 2 then puts the camera at local (-150, 48, -20).
            this.transform.rigidbody.isKinematic = true;
            yield return new UnityEngine.WaitForSeconds(2f);
            this.LoseMenu.SetActiveRecursively(true);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            UnityEngine.Camera.main.SendMessage("Move");
            UnityEngine.Camera.main.transform.localPosition = new UnityEngine.Vector3(-50f - this.transform.position.x, 50f - this.transform.position.y, -20f);
        }
    }
    /// <summary>
    /// Because it returns IEnumerator, Unity runs it as a coroutine, which lets the Finish branch
    /// wait between steps. Each tag is tested separately.
    /// </summary>
    public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.tag == "Coin")
        {
            // Needs coinCounter, which LoadingScreen assigns after its 1.5 s wait.
            this.coinsSumm++;
            other.SendMessage("GotIt");
            ((UnityEngine.TextMesh)coinCounter.GetComponent(typeof(UnityEngine.TextMesh))).text = (string.Empty + this.coinsSumm);
        }
        if (other.tag == "Danger")
        {
            this.StartCoroutine_Auto(this.Dead());
        }
        // The latest checkpoint entered replaces the earlier respawn point and turns yellow.
        if (other.tag == "Checkpoint")
        {
            this.audio.PlayOneShot(this.snd_checkpoint);
            other.renderer.material.color = UnityEngine.Color.yellow;
            this.checkpoint = other.transform.position;
        }
        if (other.tag == "Finish")
        {
            this.audio.PlayOneShot(this.snd_lvlComplited);
            this.iDead = true;
            ((js_animation)UnityEngine.GameObject.Find("playerMesh").GetComponent(typeof(js_animation))).framesPerSecond = 0;
            this.transform.rigidbody.isKinematic = true;
            other.renderer.material.color = UnityEngine.Color.yellow;
            UnityEngine.GameObject.Find("inGameMusic").SetActiveRecursively(false);
            yield return new UnityEngine.WaitForSeconds(1f);
            this.WinMenu.SetActiveRecursively(true);
            this.SaveData();
            yield return new UnityEngine.WaitForSeconds(0.5f);
            this.transform.audio.volume = 0.3f;
            this.transform.audio.loop = true;
            if (_sys.music == 0)
            {
                this.audio.clip = this.snd_menu;
                this.audio.Play();
            }
            UnityEngine.Camera.main.transform.localPosition = new UnityEngine.Vector3(0f - this.transform.position.x, 50f - this.transform.position.y, -20f);
        }
    }
    /// <summary>
    /// Stores the start position as the first respawn point and as the origin of the stall window,
    /// and copies planetID into _sys.activeLVL.
    /// </summary>
    public virtual void ExtraLoad()
    {
        UnityEngine.GameObject.Find("GUIText_tapToStart").renderer.material.color = UnityEngine.Color.red;
        this.position = this.transform.position.x;
        this.checkpoint = this.transform.position;
        this.windowStartX = this.transform.position.x;
        _sys.activeLVL = this.planetID;
    }
    /// <summary>
    /// Shows 3, 2 and 1 a second apart with a click each, then lets FixedUpdate run the player,
    /// hides the text and starts the run animation at 4.5 frames per second.
    /// </summary>
    public virtual System.Collections.IEnumerator NewStart()
    {
        this.audio.PlayOneShot(this.snd_click);
        ((UnityEngine.TextMesh)UnityEngine.GameObject.Find("GUIText_tapToStart").GetComponent(typeof(UnityEngine.TextMesh))).text = "3";
        yield return new UnityEngine.WaitForSeconds(1f);
        this.audio.PlayOneShot(this.snd_click);
        ((UnityEngine.TextMesh)UnityEngine.GameObject.Find("GUIText_tapToStart").GetComponent(typeof(UnityEngine.TextMesh))).text = "2";
        yield return new UnityEngine.WaitForSeconds(1f);
        this.audio.PlayOneShot(this.snd_click);
        ((UnityEngine.TextMesh)UnityEngine.GameObject.Find("GUIText_tapToStart").GetComponent(typeof(UnityEngine.TextMesh))).text = "1";
        yield return new UnityEngine.WaitForSeconds(1f);
        this.newGameStart = false;
        UnityEngine.GameObject.Find("GUIText_tapToStart").SetActiveRecursively(false);
        ((js_animation)UnityEngine.GameObject.Find("playerMesh").GetComponent(typeof(js_animation))).framesPerSecond = 4.5f;
    }
    /// <summary>
    /// Keeps cameras[1] off for 1.5 s, then swaps from cameras[0] to it, unblocks the start tap and
    /// finds the coin counter.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadingScreen()
    {
        this.cameras[1].SetActiveRecursively(false);
        yield return new UnityEngine.WaitForSeconds(1.5f);
        this.iBlock = false;
        this.cameras[0].SetActiveRecursively(false);
        this.cameras[1].SetActiveRecursively(true);
        // With four hearts and hp at 3, the fourth heart is hidden so the icons match the lives.
        if (this.hearts.Length > this.hp)
        {
            this.hearts[3].active = false;
        }
        this.coinCounter = UnityEngine.GameObject.Find("coin_counter");
    }
    /// <summary>
    /// A timeScale of 0 halts FixedUpdate and scaled waits until it is raised again.
    /// </summary>
    public virtual System.Collections.IEnumerator Pause()
    {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        this.PauseMenu.SetActiveRecursively(true);
        UnityEngine.Time.timeScale = 0f;
        UnityEngine.Camera.main.transform.localPosition = new UnityEngine.Vector3(50f - this.transform.position.x, 50f - this.transform.position.y, -20f);
    }
    /// <summary>
    /// Finishing level L sets the finished flag of level L + 1 on the same planet. Level 3 on
    /// planet 0 and level 7 on planets 1 and 2 set level 0 of the next planet instead, and level 7
    /// on planet 3 only logs. For example, planet 1 level 2 with 5 coins over a stored 3 sets
    /// planet01levelsFinished[3] and stores 5.
    /// </summary>
    public virtual void SaveData()
    {
        if (this.planetID == 0 && this.levelID <= 3)
        {
            if (this.levelID == 3)
            {
                _sys.planet01levelsFinished[0] = 1;
            }
            else
            {
                _sys.planet00levelsFinished[this.levelID + 1] = 1;
            }
            // Only a larger coin count replaces the stored best, so replaying with fewer coins
            // keeps the record.
            int value = System.Convert.ToInt32(_sys.planet00levelsCoinsCollected[this.levelID]);
            if (this.coinsSumm > value)
            {
                _sys.planet00levelsCoinsCollected[this.levelID] = this.coinsSumm;
            }
        }
        if (this.planetID == 1 && this.levelID <= 10)
        {
            if (this.levelID == 7)
            {
                _sys.planet02levelsFinished[0] = 1;
            }
            else
            {
                _sys.planet01levelsFinished[this.levelID + 1] = 1;
            }
            int value = System.Convert.ToInt32(_sys.planet01levelsCoinsCollected[this.levelID]);
            if (this.coinsSumm > value)
            {
                _sys.planet01levelsCoinsCollected[this.levelID] = this.coinsSumm;
            }
        }
        if (this.planetID == 2 && this.levelID <= 10)
        {
            if (this.levelID == 7)
            {
                _sys.planet03levelsFinished[0] = 1;
            }
            else
            {
                _sys.planet02levelsFinished[this.levelID + 1] = 1;
            }
            int value = System.Convert.ToInt32(_sys.planet02levelsCoinsCollected[this.levelID]);
            if (this.coinsSumm > value)
            {
                _sys.planet02levelsCoinsCollected[this.levelID] = this.coinsSumm;
            }
        }
        if (this.planetID == 3 && this.levelID <= 10)
        {
            if (this.levelID == 7)
            {
                UnityEngine.Debug.Log("Gameover");
            }
            else
            {
                _sys.planet03levelsFinished[this.levelID + 1] = 1;
            }
            int value = System.Convert.ToInt32(_sys.planet03levelsCoinsCollected[this.levelID]);
            if (this.coinsSumm > value)
            {
                _sys.planet03levelsCoinsCollected[this.levelID] = this.coinsSumm;
            }
        }
        // Sent after all branches, so it runs even when none matched.
        UnityEngine.GameObject.Find("_sys").SendMessage("SaveGame");
    }
    /// <summary>
    /// Loads the saved data, then applies the music flag: 1 stops inGameMusic and labels the button
    /// off, and any other value plays it and labels it on.
    /// </summary>
    public virtual void PreLoad()
    {
        UnityEngine.GameObject.Find("_sys").SendMessage("LoadGame");
        if (_sys.music == 1)
        {
            ((UnityEngine.AudioSource)UnityEngine.GameObject.Find("inGameMusic").GetComponent(typeof(UnityEngine.AudioSource))).Stop();
            ((UnityEngine.TextMesh)UnityEngine.GameObject.Find("GUIButton_musicOnOff").GetComponent(typeof(UnityEngine.TextMesh))).text = "music#off";
        }
        else
        {
            ((UnityEngine.TextMesh)UnityEngine.GameObject.Find("GUIButton_musicOnOff").GetComponent(typeof(UnityEngine.TextMesh))).text = "music#on";
            ((UnityEngine.AudioSource)UnityEngine.GameObject.Find("inGameMusic").GetComponent(typeof(UnityEngine.AudioSource))).Play();
        }
    }
}
