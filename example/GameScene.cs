using UnityEngine;

public static class GameScene
{
    public const string Name = "GameScene";

    public static void Build() { }
}
