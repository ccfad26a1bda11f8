using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine and an empty persistentDataPath, with the game's URL
// settings pointed at one server stand-in for the whole run.
public abstract class GameTest
{
    protected static readonly GameServer.Server Server = Host.StartServer();

    protected GameTest(string scene = "Preloader")
    {
        Debug.echo = false;
        Engine.Reset(scene);
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = Path.Combine(dir, "data");
        Application.temporaryCachePath = Path.Combine(dir, "cache");
        lock (Server) Server.Requests.Clear();
        // The launch's permission prompts (set by LoadDynamicData.Start) belong to one run only.
        RALVENIXGameConstants.isShowingLocationPermission = RALVENIXGameConstants.isShowingWritePermission = false;
    }

    // Runs frames until the condition holds, giving the server stand-in time to answer.
    protected static bool StepUntil(Func<bool> done, int frames = 600) { return Engine.StepUntil(done, frames, 1f / 30f, 2); }

    protected static void NoExceptions() { string e = string.Join("\n", Debug.logs.Where(l => l.StartsWith("Exception"))); Assert.True(e == "", e); }

    protected static string Data(string file) { return Path.Combine(Application.persistentDataPath, file); }

    // The requests the server stand-in received on a path.
    protected static GameServer.Request[] Received(string path) { lock (Server) return Server.Requests.Where(r => r.Path == path).ToArray(); }

    protected static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    protected static GameObject Panel(string name, bool active = false) { var go = new GameObject(name); go.SetActive(active); return go; }

    // The Intro scene's objects: the screen and the "Managers" object that registers the player.
    protected static IntroductionUI Intro()
    {
        var root = Panel("Intro");
        var intro = root.AddComponent<IntroductionUI>();
        intro.exitPopUp = Panel("ExitPopUp");
        intro.defaultAd = Panel("DefaultAd");
        Add<SendEmailData>("Managers").submitUrl = Host.baseUrl + "/submit";
        root.SetActive(true);
        return intro;
    }

    // The Preloader's persistent SoundManager.
    protected static void Sound()
    {
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
    }

    // The scene's object: each public field of an engine type gets an object of its own under it;
    // `scene` sets the rest before it wakes.
    protected static T Build<T>(Action<T> scene = null) where T : MonoBehaviour
    {
        var root = new GameObject(typeof(T).Name);
        root.SetActive(false);
        var c = root.AddComponent<T>();
        foreach (var f in typeof(T).GetFields().Where(f => !f.IsStatic && f.GetValue(c) == null && f.FieldType.Namespace?.StartsWith("UnityEngine") == true))
        {
            var go = new GameObject(f.Name);
            go.transform.SetParent(root.transform);
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, go);
            else if (typeof(Transform).IsAssignableFrom(f.FieldType)) f.SetValue(c, go.transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, go.AddComponent(f.FieldType));
        }
        scene?.Invoke(c);
        root.SetActive(true);
        return c;
    }
}
