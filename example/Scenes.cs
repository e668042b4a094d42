// The host's part: each scene as the engine would load it, built from the game's classes with the
// object names, tags, fields and parent/child links that the scripts look up. Art and sounds are
// named placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static void Build(int index)
    {
        // Every build first prints "scene N", so the output marks each load, including ones a
        // script asks for through Application.LoadLevel.
        Engine.output.WriteLine("scene " + index);
        int[] firstScenes = { 2, 6, 15, 23 };
        // planet is the last entry of firstScenes not above index, and level is the offset from
        // it. Index 5 gives planet 0, level 3. Index 14 gives planet 1, level 8, which is past
        // planet 1's eight levels and so builds the story pages, as does any index from 31 up.
        // Indexes 0 and 1 give -1 for both and are caught by the first two branches.
        int planet = System.Array.FindLastIndex(firstScenes, first => index >= first);
        int level = planet < 0 ? -1 : index - firstScenes[planet];
        if (index == 0)
            Obj("logo", null, 0, 0).AddComponent<js_logo>();
        else if (index == 1)
            MainMenu();
        else if (level >= 0 && level < (planet == 0 ? 4 : 8))
            Level(planet, level);
        else
            Story();
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0, float width = 1, float height = 1, float depth = 1)
    {
        GameObject o = new GameObject(name);
        // The parent is set before the position, so x, y and z are offsets from it. The GameObject
        // constructor has already put the object into Engine.scene, so everything built here is
        // live at once.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        // The scale is also the box that contact tests and raycasts use, so width, height and
        // depth size the collider too.
        o.transform.localScale = new Vector3(width, height, depth);
        return o;
    }

    /// <summary>Something that is touched, and seen unless it is only a zone.</summary>
    static GameObject Solid(GameObject o, string tag = "Untagged", bool trigger = false, bool seen = true)
    {
        o.tag = tag;
        if (seen)
            o.AddComponent<Renderer>();
        // Every solid gets a collider, but only a seen one gets a renderer. A trigger's contacts
        // arrive as OnTrigger messages instead of OnCollision.
        o.AddComponent<Collider>().isTrigger = trigger;
        return o;
    }

    static GameObject Solid(string name, GameObject parent, float x, float y, float z = 0) => Solid(Obj(name, parent, x, y, z));

    static GameObject Text(GameObject o, string text)
    {
        o.AddComponent<TextMesh>().text = text;
        return o;
    }

    static GameObject Camera(string name, GameObject parent, float x, float y, float z = -10)
    {
        GameObject o = Obj(name, parent, x, y, z);
        // The tag lets Camera.main return it while it is active. With the default z of -10,
        // children at local z 10 sit at world z 0, in front of it.
        o.tag = "MainCamera";
        o.AddComponent<Camera>().backgroundColor = Color.white;
        return o;
    }

    /// <summary>Adds a speaker and gives each sound field of the script a clip named after it.</summary>
    static T Script<T>(GameObject o) where T : MonoBehaviour, new()
    {
        T script = o.AddComponent<T>();
        if (o.audio == null)
            o.AddComponent<AudioSource>();
        // Only public fields whose type is exactly AudioClip get a clip. Each clip is named after
        // its field, so a one-shot prints that field's name.
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(script, new AudioClip(field.Name));
        return script;
    }

    static GameObject Sys()
    {
        // The object is returned so that MainMenu can add its own script beside _sys.
        GameObject sys = Obj("_sys", null, 0, -100);
        sys.AddComponent<_sys>();
        sys.AddComponent<ah>();
        return sys;
    }

    static GameObject Music()
    {
        GameObject music = Obj("inGameMusic", null, 0, -100);
        music.AddComponent<AudioSource>().loop = true;
        return music;
    }

    static void MainMenu()
    {
        NightmareController nightmare = Script<NightmareController>(Sys());
        js_mainMenu menu = Script<js_mainMenu>(Obj("mainMenu", null, 0, -100));
        GameObject title = Camera("titleCamera", null, 0, 0);
        GameObject planets = Camera("planetCamera", null, 0, 100);
        // The middle slot is left null. Only the title camera at y 0 and the planet camera at y
        // 100 exist.
        menu.cameras = new[] { title, null, planets };
        nightmare.guitext = new[]
        {
            Text(Solid("GUIButton_startTheGame", title, 0, 1, 10), "start"),
            Text(Solid("GUIButton_exit", title, 0, -1, 10), "exit"),
            Text(Solid("GUIButton_musicOnOff", title, 0, -2, 10), "music"),
        };
        // Solid gave each text a white renderer, so this turns all three black.
        foreach (GameObject text in nightmare.guitext)
            text.renderer.material.color = Color.black;
        nightmare.lightings = Obj("lightings", title, 0, 3, 10);
        // lightings and addBlock start inactive, so the frame loop skips them and Find misses them
        // until a script activates them.
        nightmare.lightings.active = false;
        nightmare.planet = Obj("planet", title, 4, 0, 10, 3, 3);
        nightmare.planet.AddComponent<Renderer>().material.mainTexture = new Texture("planet_light");
        nightmare.planet.AddComponent<js_planet>();
        nightmare.planetTextures = new[] { new Texture("planet_light"), new Texture("planet_dark") };
        Music();
        menu.addBlock = Obj("addBlock", null, 0, -100);
        menu.addBlock.active = false;
        menu.arrows = new[] { Solid("GUIButton_arrowBack", planets, -6, 0, 10), Solid("GUIButton_arrowForward", planets, 6, 0, 10) };
        Solid("GUIButton_startLvl", planets, 0, -3, 10);
        Solid("GUIButton_exitToMainMenu", planets, -6, 3, 10);
        Texture[] textures = { new Texture("level_ready"), new Texture("level_closed"), new Texture("level_opened") };
        GameObject LevelButton(int i)
        {
            // Eight buttons fill a 4 by 2 grid, 3 apart. x is -4.5, -1.5, 1.5 or 4.5 by i mod 4,
            // and y is 2 below i 4 and 0 from there on. For example, i 5 is GUIButton_lvl_06 at
            // (-1.5, 0).
            GameObject button = Solid(Obj("GUIButton_lvl_0" + (i + 1), planets, -4.5f + 3 * (i % 4), 2 - 2 * (i / 4), 10), "Buttons#01");
            button.AddComponent<js_levelButton>().textures = textures;
            button.AddComponent<js_sizeEffect>();
            return button;
        }
        menu.levelButtons = Enumerable.Range(0, 8).Select(LevelButton).ToArray();
        // The training buttons take the names and places of the first four level buttons. With
        // both active, a raycast keeps the first collider found at a given distance, and Find
        // keeps the first match, which in both cases is the level button built earlier.
        menu.trainingLevelButtons = Enumerable.Range(0, 4).Select(LevelButton).ToArray();
    }

    /// <summary>Pages, each a camera with its buttons; only the first shows.</summary>
    static void Story()
    {
        js_MenuButtons story = Obj("story", null, 0, -100).AddComponent<js_MenuButtons>();
        story.cameras = new GameObject[3];
        for (int page = 0; page < 3; page++)
        {
            // Pages sit 20 apart in x, and each page's buttons are children of its camera. An
            // inactive camera therefore hides its buttons from Find, raycasts and the frame loop,
            // and only the shown page's same-named buttons can be reached.
            GameObject camera = story.cameras[page] = Camera("storyCamera" + page, null, 20 * page, 0);
            if (page > 0)
                Solid("GUIButton_back", camera, -3, -3, 10);
            if (page < 2)
                Solid("GUIButton_next", camera, 3, -3, 10);
            Solid("GUIButton_menu", camera, 0, -3, 10);
            camera.active = page == 0;
        }
    }

    /// <summary>
    /// The hero runs right along y 0 past coins, a checkpoint, a zone that freezes him, a danger that
    /// tilting lifts out of his way, to the Finish; above the path a patroller and a tilted box move
    /// between blockers, asleep until the active zone that the hero carries reaches them, and a
    /// weapon throws a knife at an enemy. The menus wait off screen, where js_player moves the camera.
    /// </summary>
    static void Level(int planet, int level)
    {
        Sys();
        GameObject hero = Solid("Player", null, 0, 0);
        // The hero's own Rigidbody lets his box pair with the coins, checkpoint, zones and Finish,
        // because Engine only pairs colliders where one side's object has a Rigidbody.
        hero.AddComponent<Rigidbody>();
        js_player player = Script<js_player>(hero);
        player.planetID = planet;
        player.levelID = level;
        // The mesh is a child, so it moves with the hero. With js_animation's default single tile,
        // the whole texture shows.
        GameObject mesh = Obj("playerMesh", hero, 0, 0);
        mesh.AddComponent<Renderer>().material.mainTexture = new Texture("hero");
        mesh.AddComponent<js_animation>();
        // gameCamera is a child of the hero, so it follows him, and so do the hearts, coin counter
        // and tap-to-start text placed under it.
        GameObject game = Camera("gameCamera", hero, 4.5f, 1.6f, -20);
        game.AddComponent<js_mainCamera>();
        player.cameras = new[] { Camera("loadingCamera", null, 0, -50), game };
        player.hearts = Enumerable.Range(0, 3).Select(i => Obj("heart" + i, game, -8 + i, 5, 20)).ToArray();
        Text(Obj("coin_counter", game, 8, 5, 20), "0");
        Text(Obj("GUIText_tapToStart", game, 0, 0, 20), "tap to start").AddComponent<Renderer>();
        for (int i = 1; i <= 3; i++)
            Solid(Obj("coin" + i, null, 2 + i, 0), "Coin", true).AddComponent<js_coin>();
        Solid(Obj("checkpoint", null, 7, 0), "Checkpoint", true);
        Solid(Obj("sleepZone", null, 9, 0, 0, 2, 2, 2), trigger: true, seen: false).AddComponent<js_gameActiveZone>();
        js_physics danger = Body(Solid(Obj("danger", null, 12, 0), "Danger", true)).AddComponent<js_physics>();
        danger.iVertical = true;
        danger.verticalSpeed = 5;
        Solid(Obj("blockerLeft", null, 24, 5, 0, 1, 4), seen: false);
        // Each blocker is 4 high at y 5, covering y 3 to 7, and they stand at x 24 and 32. The
        // patroller at y 4 and the box at y 6, both at x 28, start between them.
        Solid(Obj("blockerRight", null, 32, 5, 0, 1, 4), seen: false);
        js_physics1 patroller = Body(Solid("patroller", null, 28, 4)).AddComponent<js_physics1>();
        patroller.iHorizontal = true;
        patroller.horizontalSpeed = 2;
        js_physics box = Body(Solid("box", null, 28, 6)).AddComponent<js_physics>();
        box.iHorizontal = true;
        box.horizontalSpeed = 5;
        // The zone is 24 by 20, centred 10 right of and 3 above the hero, so it spans from hero x
        // - 2 to hero x + 22. It overlaps the patroller's unit box once |hero x + 10 - 28| * 2 <
        // 25, that is, once the hero passes x 5.5.
        Solid(Obj("gameActiveZone", hero, 10, 3, 0, 24, 20, 20), trigger: true, seen: false);
        GameObject knife = Solid("knife", null, 0, 0);
        knife.AddComponent<Rigidbody>();
        knife.AddComponent<js_knife>().speed = 3;
        // Taken out of Engine.scene, the knife gets no frames or contacts and Find never returns
        // it. Each copy that Instantiate makes joins the scene.
        Engine.scene.Remove(knife);
        Obj("Weapon", null, 36, 10).AddComponent<js_weapon>().knife = knife.transform;
        Solid(Obj("Enemy", null, 40, 10), "Enemy").AddComponent<js_enemy>();
        GameObject follow = Obj("followCamera", null, 5, 0, -10);
        // followCamera is not tagged MainCamera, so Camera.main never returns it.
        follow.AddComponent<Camera>();
        follow.AddComponent<js_camera>().playerZ = hero;
        Solid(Obj("Finish", null, 40, 0), "Finish", true);
        Music();
        // The pause menu is built at (50, 50) and stays active. A music button is added under it,
        // 3 below its centre.
        Text(Solid("GUIButton_musicOnOff", Menu<js_inGameMenu>(player.PauseMenu = Obj("PauseMenu", null, 50, 50), "GUIButton_restartLvl"), 0, -3), "music");
        player.WinMenu = Obj("WinMenu", null, 0, 50);
        // The win menu is built the same way but starts inactive. The lose menu gets only a
        // renderer and no buttons.
        Menu<js_inGameWinMenu>(player.WinMenu, "GUIButton_nextLvl").active = false;
        player.LoseMenu = Obj("LoseMenu", null, -50, 50);
        player.LoseMenu.AddComponent<Renderer>();
        player.LoseMenu.active = false;
    }

    /// <summary>A body asleep until the active zone reaches it.</summary>
    static GameObject Body(GameObject o)
    {
        // A kinematic body still counts for Engine's pairing, so this object pairs with zones that
        // have no Rigidbody, such as gameActiveZone.
        o.AddComponent<Rigidbody>().isKinematic = true;
        return o;
    }

    /// <summary>An in-game menu: its script, a background free at its middle, two buttons and the yes/no pair.</summary>
    static GameObject Menu<T>(GameObject menu, string first) where T : MonoBehaviour, new()
    {
        // The suffix is the type name after its first three letters: js_inGameMenu gives "
        // (inGameMenu)". This keeps button names apart between menus.
        string suffix = " (" + typeof(T).Name.Substring(3) + ")";
        Script<T>(menu);
        // The background lies at local z 1, behind the buttons at z 0. A raycast from the front
        // therefore reaches a button first and only hits the 20 by 20 background around them.
        Solid(Obj("background", menu, 0, 0, 1, 20, 20));
        Solid(first + suffix, menu, 0, 3);
        Solid("GUIButton_exitToMap" + suffix, menu, 0, 1);
        GameObject yesNo = Obj("GUIButtons_yesNo" + suffix, menu, 0, -1);
        Solid("GUIButton_yes" + suffix, yesNo, -2, 0);
        Solid("GUIButton_no" + suffix, yesNo, 2, 0);
        return menu;
    }
}
