/*
 * Base class for every test: the constructor resets the host to title with its own GUID-named
 * temporary data folder on the Linux platform, and Dispose resets the host and deletes that
 * folder. Static game state is why parallel runs are disabled.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh engine with an empty data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset("title", dataPath);
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    protected static GameObject Obj(string name, GameObject parent = null, bool active = true) => TitleSceneSetup.Obj(name, parent, active);

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
