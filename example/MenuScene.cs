/*
 * Builds the menu scene in code and keeps its main pieces in static fields for Program's menu
 * steps. Build stacks six full-screen children on one overlay canvas in creation order: the video
 * screen, the button panel, the settings panel, the cutscene panel, a clear brightness overlay and
 * a black curtain with a CanvasGroup. It then wires IntroVeMenu, CutsceneManager, five sound
 * buttons and SettingsManager to them. IntroVeMenu and CutsceneManager are both given
 * GameScene.Name, the name Program registers the game scene under.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The menu scene as the editor would hold it: intro and menu video, menu buttons, the settings panel and
/// the cutscene. The objects of the last build are kept here for the start and the tests.
/// </summary>
public static class MenuScene
{
    public const string Name = "MenuScene";

    public static IntroVeMenu menu;
    public static SettingsManager settings;
    public static CutsceneManager cutscene;
    public static Button startButton, settingsButton, backButton, quitButton, cutsceneButton;
    public static Slider volumeSlider, brightnessSlider;
    public static Image brightnessOverlay;

    /// <summary>Runs until the menu buttons show and the curtain is open.</summary>
    public static bool WaitForMenu() => Host.RunUntil(() => menu.menuButonlariPanel.activeSelf && menu.siyahPerdeGrubu.alpha == 0f);

    public static void Build()
    {
        Make.CameraAndEventSystem();
        var canvas = Make.Canvas("Canvas").transform;

        var screen = Make.UI<RawImage>("VideoEkrani", canvas, Vector2.zero, new Vector2(1920, 1080));
        var buttons = Make.Rect("MenuButonlari", canvas, Vector2.zero, new Vector2(1920, 1080)).gameObject;
        var settingsPanel = Make.Rect("AyarlarPaneli", canvas, Vector2.zero, new Vector2(1920, 1080)).gameObject;
        var cutscenePanel = Make.UI<RawImage>("CutscenePaneli", canvas, Vector2.zero, new Vector2(1920, 1080)).gameObject;
        // Alpha 0 black and outside UI raycasts, so it starts invisible and can never catch
        // clicks.
        brightnessOverlay = Make.FullScreen("ParlaklikPerdesi", canvas, new Color(0, 0, 0, 0), false);
        // Made last, so it lies over every other child. Unlike the brightness overlay it takes
        // raycasts, and it starts opaque; WaitForMenu waits for its group alpha to reach exactly
        // 0.
        var curtain = Make.FullScreen("SiyahPerde", canvas, Color.black, true).gameObject.AddComponent<CanvasGroup>();

        var introObject = Make.Object("IntroVeMenu");
        menu = introObject.AddComponent<IntroVeMenu>();
        menu.videoOynatici = introObject.AddComponent<VideoPlayer>();
        menu.introVideosu = new VideoClip("intro", 3);
        menu.menuLoopVideosu = new VideoClip("menu_loop", 4);
        menu.perdeResmi = screen;
        menu.menuButonlariPanel = buttons;
        menu.siyahPerdeGrubu = curtain;
        menu.settingsPanel = settingsPanel;
        menu.oyunSahnesiAdi = GameScene.Name;

        var cutsceneObject = Make.Object("Cutscene");
        cutscene = cutsceneObject.AddComponent<CutsceneManager>();
        cutscene.videoPlayer = cutsceneObject.AddComponent<VideoPlayer>();
        cutscene.videoPlayer.clip = new VideoClip("cutscene", 5);
        cutscene.cutscenePaneli = cutscenePanel;
        cutscene.oyunSahneIsmi = GameScene.Name;

        // One hover clip and one click clip are shared by all five buttons.
        AudioClip hover = Make.Clip("hover"), click = Make.Clip("click");
        // Wraps Make.Button and adds ButonSesleri with the shared clips, so every menu button gets
        // the same sounds.
        Button SoundButton(string name, Transform parent, Vector2 position, UnityEngine.Events.UnityAction onClick)
        {
            var button = Make.Button(name, parent, position, onClick);
            var sounds = button.gameObject.AddComponent<ButonSesleri>();
            sounds.uzerineGelmeSesi = hover;
            sounds.tiklamaSesi = click;
            return button;
        }
        startButton = SoundButton("Basla", buttons.transform, new Vector2(0, 150), menu.OyunaBasla);
        settingsButton = SoundButton("Ayarlar", buttons.transform, new Vector2(0, 50), menu.AyarlariAc);
        // The story button calls straight into CutsceneManager, not through IntroVeMenu.
        cutsceneButton = SoundButton("Hikaye", buttons.transform, new Vector2(0, -50), cutscene.CutsceneBaslat);
        quitButton = SoundButton("Cikis", buttons.transform, new Vector2(0, -150), menu.Cikis);
        // Lives under the settings panel rather than the button panel.
        backButton = SoundButton("Geri", settingsPanel.transform, new Vector2(0, -200), menu.AyarlariKapat);

        settings = Make.Object("SettingsManager").AddComponent<SettingsManager>();
        // Each slider is kept both in SettingsManager and in a static field, so Program can set
        // its value directly.
        settings.sesSlider = volumeSlider = Make.UI<Slider>("SesSlider", settingsPanel.transform, new Vector2(0, 100), new Vector2(400, 40));
        settings.parlaklikSlider = brightnessSlider = Make.UI<Slider>("ParlaklikSlider", settingsPanel.transform, new Vector2(0, 0), new Vector2(400, 40));
        settings.parlaklikPerdesi = brightnessOverlay;
        settings.settingsPanel = settingsPanel;
    }
}
