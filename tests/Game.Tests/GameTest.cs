using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine and an empty persistentDataPath, with the game's URL
// settings pointed at one server stand-in for the whole run.
public abstract class GameTest
{
    protected static readonly GameServer.Server Server = StartServer();

    static GameServer.Server StartServer()
    {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "src", "Resources"))) root = Path.GetDirectoryName(root);
        var server = new GameServer.Server(Path.Combine(root, "stubs", "GameServer"), Path.Combine(root, "src", "Resources"));
        Host.PointAt(Host.baseUrl = server.Start());
        return server;
    }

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
}
