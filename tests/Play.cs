using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as the start registers and builds it, with an empty log, and by default runs its first frame.</summary>
static class Play
{
    public static void Load(string scene, bool runFirstFrame = true)
    {
        Program.RegisterScenes();
        Host.LoadScene(scene);
        Host.Log.Clear();
        if (runFirstFrame) Host.Step();
    }

    public static int Count(string line) => Host.Log.Count(l => l == line);
}
