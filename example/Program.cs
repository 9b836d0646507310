using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes under the names the scripts load them by, then plays the game as a
/// player would and prints what the player sees and hears. Lines starting with "*" are the player's.
/// </summary>
public static class Program
{
    public static void RegisterScenes()
    {
        Host.RegisterScene(MenuScene.Name, MenuScene.Build);
        Host.RegisterScene(GameScene.Name, GameScene.Build);
    }

    static void Player(string line) => Console.WriteLine("* " + line);
    static void Show(string line) => Console.WriteLine("  | " + line);

    public static void Main()
    {
        RegisterScenes();
        PlayMenu();
    }

    static void PlayMenu()
    {
        Player("starts the game");
        Host.LoadScene(MenuScene.Name);
        Show($"curtain alpha {MenuScene.menu.siyahPerdeGrubu.alpha}, menu buttons shown: {MenuScene.menu.menuButonlariPanel.activeSelf}");
        Host.RunUntil(() => MenuScene.menu.videoOynatici.isPlaying);
        Show($"video '{MenuScene.menu.videoOynatici.clip.name}' playing on the screen: {MenuScene.menu.perdeResmi.texture != null}");
        Host.Run(1.5f);
        Show($"curtain alpha {MenuScene.menu.siyahPerdeGrubu.alpha:F2}");
        Host.RunUntil(() => MenuScene.menu.menuButonlariPanel.activeSelf && MenuScene.menu.siyahPerdeGrubu.alpha == 0f);
        Show($"video '{MenuScene.menu.videoOynatici.clip.name}' looping: {MenuScene.menu.videoOynatici.isLooping}, menu buttons shown, curtain alpha 0");

        Player("hovers over Settings and clicks it");
        Host.Click(Build.ScreenPoint(MenuScene.settingsButton));
        Show($"settings panel open: {MenuScene.settings.settingsPanel.activeSelf}, menu buttons shown: {MenuScene.menu.menuButonlariPanel.activeSelf}");
        Player("moves the volume slider to 0.4 and the brightness slider to 0.75");
        MenuScene.volumeSlider.value = 0.4f;
        MenuScene.brightnessSlider.value = 0.75f;
        Show($"volume {AudioListener.volume}, dark overlay alpha {MenuScene.brightnessOverlay.color.a}");
        Player("clicks Back");
        Host.Click(Build.ScreenPoint(MenuScene.backButton));
        Show($"settings panel open: {MenuScene.settings.settingsPanel.activeSelf}, menu buttons shown: {MenuScene.menu.menuButonlariPanel.activeSelf}");

        Player("clicks the story button");
        Host.Click(Build.ScreenPoint(MenuScene.cutsceneButton));
        Host.Run(1f);
        Show($"cutscene panel shown: {MenuScene.cutscene.cutscenePaneli.activeSelf}, video playing: {MenuScene.cutscene.videoPlayer.isPlaying}, time {MenuScene.cutscene.videoPlayer.time:F1} s");
        Player("presses Space to skip it");
        Host.PressKey(KeyCode.Space);
        Show($"scene now: {Host.sceneName}");

        Player("goes back to the menu, waits for the buttons and clicks Start twice");
        Host.LoadScene(MenuScene.Name);
        Host.RunUntil(() => MenuScene.menu.menuButonlariPanel.activeSelf && MenuScene.menu.siyahPerdeGrubu.alpha == 0f);
        Host.Click(Build.ScreenPoint(MenuScene.startButton));
        MenuScene.menu.OyunaBasla();
        Host.Run(0.5f);
        Show($"curtain alpha {MenuScene.menu.siyahPerdeGrubu.alpha:F2}");
        Host.RunUntil(() => Host.sceneName == GameScene.Name);
        Show($"scene now: {Host.sceneName}");
    }
}
