/*
 * Each test starts with a reset player loop and its own temporary persistent folder, both cleared
 * on dispose; parallel tests are off because these calls reset shared static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a fresh scene and its own persistent data folder.</summary>
public abstract class Scene : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps each test's saved data apart.
    /// </summary>
    protected readonly string persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Scene()
    {
        PlayerLoop.Reset();
        Player.Configure(null, persistent);
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        // Directory.Delete throws on a missing folder, and a test may never create it.
        if (Directory.Exists(persistent))
        {
            Directory.Delete(persistent, true);
        }
    }
}
