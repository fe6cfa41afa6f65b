// The engine stand-in is one static world, so the tests run one at a time, each from a fresh start.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Start
{
    /// <summary>Forgets the last run, registers the scenes and loads the first as the start does.</summary>
    public static void Scene(Action register, string scene)
    {
        Host.Reset();
        Host.echoLog = false;
        register();
        Host.Load(scene);
        Host.Frame();
    }
}
