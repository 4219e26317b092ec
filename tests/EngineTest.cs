/*
 * Gives each test a new temporary folder as Host's data and resources folder, resetting Host
 * before and after; tests run one at a time because Host's state is static.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, with its own data folder.
public abstract class EngineTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Directory.CreateDirectory(folder);
        Host.Reset();
        Host.DataFolder = folder;
        Host.ResourcesFolder = folder;
    }

    public void Dispose()
    {
        Host.Reset();
        // An IOException while deleting is ignored, so leftover files never fail a test.
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
