// The host's part: builds each scene that Application.LoadLevel asks for from the game's classes, as
// the engine would load it, runs frames and feeds touches, tilt and keys read from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    static TextWriter output;

    public static void Main() => Run(Console.In, Console.Out);

    /// <summary>Starts at scene 0 and runs one command a line until the input ends or the game quits.</summary>
    public static void Run(TextReader input, TextWriter writer)
    {
        Start(writer);
        string line;
        while (!Application.quitCalled && (line = input.ReadLine()) != null)
            Do(line);
    }

    /// <summary>A start of the program: engine and scene 0.</summary>
    public static void Start(TextWriter writer)
    {
        output = writer;
        Engine.Reset(writer);
        Engine.loadScene = Scenes.Build;
        Engine.Load(0);
    }

    /// <summary>tap NAME, tilt X Y, key KEY, wait SECONDS or show NAME.</summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "tap":
                GameObject target = Pick(rest);
                if (target == null || !target.activeInHierarchy)
                {
                    output.WriteLine("no active " + rest);
                    break;
                }
                Vector3 at = target.transform.position;
                foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
                {
                    Input.touches.Add(new Touch { position = new Vector2(at.x, at.y), phase = phase });
                    Frame();
                }
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "key" when Enum.TryParse(rest, true, out KeyCode key):
                Input.keysDown.Add(key);
                Frame();
                break;
            case "wait":
                for (int frames = (int)Math.Round(Number(rest) / Engine.frameTime); frames > 0; frames--)
                    Frame();
                break;
            case "show":
                Show(rest);
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Frame()
    {
        if (Application.quitCalled)
            return;
        Engine.Frame();
        Input.touches.Clear();
        Input.keysDown.Clear();
        if (Application.quitCalled)
            output.WriteLine("quit");
    }

    /// <summary>Of the objects of that name, the first active one that shows, else the first active, else any.</summary>
    static GameObject Pick(string name) => Engine.scene.Where(o => o.name == name)
        .OrderBy(o => o.activeInHierarchy ? (o.renderer?.enabled ?? true) ? 0 : 1 : 2).FirstOrDefault();

    /// <summary>One line of the state that the scripts change.</summary>
    static void Show(string name)
    {
        GameObject o = Pick(name);
        if (o == null)
        {
            output.WriteLine("no " + name);
            return;
        }
        Transform t = o.transform;
        string line = name + ": active " + o.activeInHierarchy + ", position " + t.position + ", scale " + t.localScale
            + string.Format(CultureInfo.InvariantCulture, ", turned {0:F1}", 2 * Math.Atan2(t.rotation.z, t.rotation.w) * 180 / Math.PI);
        string text = o.GetComponent<TextMesh>()?.text ?? o.guiText?.text;
        if (text != null)
            line += ", text " + text;
        if (o.renderer is Renderer r)
            line += ", renderer " + (r.enabled ? "on" : "off") + " " + r.material.color + " texture " + r.material.mainTexture?.name + " offset " + r.material.mainTextureOffset;
        if (o.GetComponent<Collider>() is Collider c)
            line += ", collider " + (c.enabled ? "on" : "off");
        if (o.GetComponent<Rigidbody>() is Rigidbody body)
            line += ", kinematic " + body.isKinematic + ", constraints " + body.constraints + ", forces " + body.forces.Count;
        if (o.audio is AudioSource audio)
            line += ", playing " + audio.isPlaying;
        if (o.GetComponent<Camera>() is Camera camera)
            line += ", background " + camera.backgroundColor;
        output.WriteLine(line);
    }
}
