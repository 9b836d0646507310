using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as the start registers and builds it, with an empty log.</summary>
static class Play
{
    public static void Load(string scene)
    {
        Program.RegisterScenes();
        Host.LoadScene(scene);
        Host.Log.Clear();
    }

    public static int Count(string line) => Host.Log.Count(l => l == line);
}
