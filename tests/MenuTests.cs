/*
 * Runs the menu scene: the intro video behind a black curtain that fades out, the looping menu
 * video with its buttons, the start button's fade and game-scene load, the settings panel and its
 * sliders, button sounds, and the skippable cutscene. Each test loads the scene fresh and runs its
 * first frame before acting.
 */
using UnityEngine;
using Xunit;
using M = MenuScene;

public class MenuTests
{
    public MenuTests() => Play.Load(M.Name);

    [Fact]
    public void Intro_plays_behind_the_fading_curtain_then_the_menu_loop_shows_the_buttons()
    {
        var player = M.menu.videoOynatici;
        Assert.True(M.menu.siyahPerdeGrubu.alpha > 0.9f);
        Assert.False(M.menu.menuButonlariPanel.activeSelf);
        Assert.True(player.isPlaying);
        Assert.Equal("intro", player.clip.name);
        // The curtain image shows the player's own texture.
        Assert.Same(player.texture, M.menu.perdeResmi.texture);
        Host.Run(1.1f);
        // 1.1 seconds is enough for the curtain to fade fully.
        Assert.Equal(0f, M.menu.siyahPerdeGrubu.alpha);
        Assert.True(M.WaitForMenu());
        Assert.Equal("menu_loop", player.clip.name);
        Assert.True(player.isLooping && player.isPlaying && player.frame >= 1);
        Host.Step();
        // blocksRaycasts turns off one frame after the menu loop starts.
        Assert.False(M.menu.siyahPerdeGrubu.blocksRaycasts);
    }

    [Fact]
    public void Start_clicked_twice_fades_to_black_stops_the_video_and_loads_the_game_scene_once()
    {
        Assert.True(M.WaitForMenu());
        Host.Click(Make.ScreenPoint(M.startButton));
        Host.Click(Make.ScreenPoint(M.startButton));
        // The load waits for the end of a frame, so nothing is logged right after the clicks. The
        // second click must not add a second load, even two seconds later.
        Assert.Equal(0, Play.Count($"[Scene] {GameScene.Name} loaded"));
        var player = M.menu.videoOynatici;
        var curtain = M.menu.siyahPerdeGrubu;
        Assert.True(Host.RunUntil(() => Host.sceneName == GameScene.Name));
        Assert.False(player.isPlaying);
        // The curtain is fully black when the game scene loads.
        Assert.Equal(1f, curtain.alpha);
        Host.Run(2f);
        Assert.Equal(1, Play.Count($"[Scene] {GameScene.Name} loaded"));
    }

    [Fact]
    public void Settings_and_back_swap_the_panel_with_the_buttons_and_quit_quits()
    {
        Assert.True(M.WaitForMenu());
        Host.Click(Make.ScreenPoint(M.settingsButton));
        Assert.True(M.settings.settingsPanel.activeSelf);
        Assert.False(M.menu.menuButonlariPanel.activeSelf);
        Host.Click(Make.ScreenPoint(M.backButton));
        Assert.False(M.settings.settingsPanel.activeSelf);
        Assert.True(M.menu.menuButonlariPanel.activeSelf);
        Host.Click(Make.ScreenPoint(M.quitButton));
        Assert.Equal(1, Play.Count("[Application] Quit"));
    }

    [Fact]
    public void Sliders_set_the_volume_and_the_dark_overlay_alpha()
    {
        M.volumeSlider.value = 0.3f;
        M.brightnessSlider.value = 0.75f;
        Assert.Equal(0.3f, AudioListener.volume);
        // A brightness of 0.75 gives an overlay alpha of 1 - 0.75 = 0.25.
        Assert.Equal(0.25f, M.brightnessOverlay.color.a, 3);
        // AudioListener.volume is static and would carry into later tests, so it is set back to
        // full volume here.
        M.volumeSlider.value = 1f;
    }

    [Fact]
    public void Hover_and_press_play_their_clips_on_the_element_and_an_empty_clip_plays_nothing()
    {
        Assert.True(M.WaitForMenu());
        // The mouse starts off every button and the log is cleared, so only the quit button's
        // hover sound is logged.
        Host.MoveMouse(Vector2.zero);
        Host.Log.Clear();
        Host.MoveMouse(Make.ScreenPoint(M.quitButton));
        Assert.Equal(new[] { "[Sound] Cikis: hover" }, Host.Log);
        Host.MouseDown();
        Assert.Equal("[Sound] Cikis: click", Host.Log[^1]);
        Host.MouseUp();
        // With its hover clip removed, the settings button must log nothing on hover.
        M.settingsButton.GetComponent<ButonSesleri>().uzerineGelmeSesi = null;
        Host.Log.Clear();
        Host.MoveMouse(Make.ScreenPoint(M.settingsButton));
        Assert.Empty(Host.Log);
    }

    [Fact]
    public void Cutscene_shows_its_video_and_Space_skips_to_the_game_scene()
    {
        Host.Run(0.5f);
        // Space before the cutscene has started does not leave the menu scene.
        Host.PressKey(KeyCode.Space);
        Assert.Equal(M.Name, Host.sceneName);
        M.cutscene.CutsceneBaslat();
        Host.Step();
        var image = M.cutscene.cutscenePaneli.GetComponent<UnityEngine.UI.RawImage>();
        Assert.True(M.cutscene.cutscenePaneli.activeSelf);
        // The cutscene draws through the player's RenderTexture target.
        Assert.IsType<RenderTexture>(image.texture);
        Assert.Same(M.cutscene.videoPlayer.targetTexture, image.texture);
        Host.PressKey(KeyCode.Space);
        Assert.Equal(GameScene.Name, Host.sceneName);
    }

    [Fact]
    public void Cutscene_watched_to_its_end_loads_the_game_scene()
    {
        M.cutscene.CutsceneBaslat();
        // The clip ends between 4.9 and 5.1 seconds, and its end loads the game scene.
        Host.Run(4.9f);
        Assert.Equal(M.Name, Host.sceneName);
        Host.Run(0.2f);
        Assert.Equal(GameScene.Name, Host.sceneName);
    }
}
