// Runs the game's scenes as the example builds them, each test with a prefs file of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        Scenes.Register();
    }

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "hei-" + Guid.NewGuid() + ".json");
        HeiManager.audioOff = false;
        HeiManager.imageNum = 0;
        Application.systemLanguage = SystemLanguage.English;
        CodeCasino.codeDone = false;
    }

    /// <summary>
    /// Loads a scene and runs its first frame.
    /// </summary>
    protected static void Start(int scene)
    {
        Host.Start(scene);
        heard = 0;
        Host.Frame();
    }

    /// <summary>
    /// A new run of the program: the prefs are read again from their file.
    /// </summary>
    protected static void Relaunch(int scene)
    {
        Host.Quit();
        PlayerPrefs.path = PlayerPrefs.path;
        Start(scene);
    }

    /// <summary>
    /// Types commands into the example, as a user would.
    /// </summary>
    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            string[] words = command.Split(' ');
            if (words.Length > 1 && !new[] { "point", "key", "wait" }.Contains(words[0]))
            {
                Assert.True(Host.Find(words[1]) != null, "no object " + words[1]);
            }
            Program.Command(command);
        }
    }

    /// <summary>
    /// A pickup or a target at path, as its prefab would hold it, and Hei inside its trigger.
    /// </summary>
    protected static void Reach(string path, string type, string fields)
    {
        Do("add " + path + " " + type + " " + fields, "add " + path + "/0 " + type + "Trigger", "enter " + path + "/0");
    }

    protected static GameObject Find(string path)
    {
        return Host.Find(path);
    }

    protected static List<string> Reports
    {
        get { return Host.reports; }
    }

    static int heard;

    /// <summary>
    /// The reports since the last call.
    /// </summary>
    protected static List<string> Heard()
    {
        List<string> since = Host.reports.Skip(heard).ToList();
        heard = Host.reports.Count;
        return since;
    }

    protected static string Sprite(string path)
    {
        return Find(path).GetComponent<SpriteRenderer>().sprite?.name;
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.path);
        Assert.DoesNotContain(Host.reports, line => line.StartsWith("exception"));
    }
}
