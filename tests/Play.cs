using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example as a person would, with saved progress of its own: commands in, printed lines out.</summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter printed = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    /// <summary>Each test begins from a saved new game, which the game loads whole.</summary>
    protected Play()
    {
        PlayerPrefs.path = prefs;
        Save("SAVE=1", "p0.1=1");
    }

    public void Dispose() => File.Delete(prefs);

    protected string Printed => printed.ToString();

    protected string Saved => File.ReadAllText(prefs);

    protected void Save(params string[] lines) => File.WriteAllLines(prefs, lines);

    /// <summary>The example as its own program in a folder of its own, where it keeps its progress.</summary>
    protected static string RunAlone(string folder, string commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"")
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process process = System.Diagnostics.Process.Start(start);
        process.StandardInput.Write(commands);
        process.StandardInput.Close();
        return process.StandardOutput.ReadToEnd();
    }

    /// <summary>A fresh start of the program; another scene is then loaded as LoadLevel does.</summary>
    protected void Start(int scene = 0)
    {
        Program.Start(printed);
        if (scene > 0)
            Application.LoadLevel(scene);
        Do("wait 0.02");
    }

    protected void Menu()
    {
        Start();
        Do("wait 2");
    }

    /// <summary>The level after its loading screen and countdown: the hero starts to run.</summary>
    protected void Running(int scene = 2)
    {
        Start(scene);
        Do("wait 1.6", "tap Player", "wait 3.02");
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Do(command);
    }

    protected string Show(string name)
    {
        Program.Do("show " + name);
        return Printed.TrimEnd().Split('\n').Last();
    }

    protected int Count(string line) => Printed.Split('\n').Count(l => l == line);

    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;
}
