/*
 * Registers the three scene builders with Host, then plays a scripted session through them,
 * printing what the player does with "* " and what is seen with "  | ". Main plays the menu, then
 * the game, then the extras scene, and finally reloads the menu and clicks Quit. PlayGame loads
 * nothing itself: it starts in the game scene that PlayMenu's Start click reached. Every
 * observation is read from the static fields of the scene classes, and every click or drag goes to
 * Make.ScreenPoint of a component, its transform position.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes under the names the scripts load them by, then plays the game as a
/// player would and prints what the player sees and hears. Lines starting with "*" are the player's.
/// </summary>
public static class Program
{
    /// <summary>
    /// Maps each scene name to its Build method; any LoadScene by name needs this to have run
    /// first.
    /// </summary>
    public static void RegisterScenes()
    {
        Host.RegisterScene(MenuScene.Name, MenuScene.Build);
        Host.RegisterScene(GameScene.Name, GameScene.Build);
        Host.RegisterScene(ExtrasScene.Name, ExtrasScene.Build);
    }

    static void Player(string line) => Console.WriteLine("* " + line);
    static void Show(string line) => Console.WriteLine("  | " + line);

    public static void Main()
    {
        // Must come first, since every LoadScene below goes by these names.
        RegisterScenes();
        PlayMenu();
        PlayGame();
        PlayExtras();
        Player("goes back to the menu and clicks Quit");
        Host.LoadScene(MenuScene.Name);
        MenuScene.WaitForMenu();
        // The click comes only after WaitForMenu has seen the button panel active and the curtain
        // alpha at 0.
        Host.Click(Make.ScreenPoint(MenuScene.quitButton));
    }

    static void PlayMenu()
    {
        Player("starts the game");
        Host.LoadScene(MenuScene.Name);
        // A single step, so the curtain and button panel printed next are as they stand after the
        // scene's first frame.
        Host.Step();
        Show($"curtain alpha {MenuScene.menu.siyahPerdeGrubu.alpha:F2}, menu buttons shown: {MenuScene.menu.menuButonlariPanel.activeSelf}");
        Host.RunUntil(() => MenuScene.menu.videoOynatici.isPlaying);
        Show($"video '{MenuScene.menu.videoOynatici.clip.name}' playing on the screen: {MenuScene.menu.perdeResmi.texture != null}");
        // Read partway through the intro, then again once WaitForMenu holds.
        Host.Run(1.5f);
        Show($"curtain alpha {MenuScene.menu.siyahPerdeGrubu.alpha:F2}");
        MenuScene.WaitForMenu();
        Show($"video '{MenuScene.menu.videoOynatici.clip.name}' looping: {MenuScene.menu.videoOynatici.isLooping}, menu buttons shown, curtain alpha 0");

        Player("hovers over Settings and clicks it");
        Host.Click(Make.ScreenPoint(MenuScene.settingsButton));
        Show($"settings panel open: {MenuScene.settings.settingsPanel.activeSelf}, menu buttons shown: {MenuScene.menu.menuButonlariPanel.activeSelf}");
        Player("moves the volume slider to 0.4 and the brightness slider to 0.75");
        // Slider values are set directly rather than dragged, so the volume and overlay alpha
        // printed next change only as far as SettingsManager reacts to the new values.
        MenuScene.volumeSlider.value = 0.4f;
        MenuScene.brightnessSlider.value = 0.75f;
        Show($"volume {AudioListener.volume}, dark overlay alpha {MenuScene.brightnessOverlay.color.a}");
        Player("clicks Back");
        Host.Click(Make.ScreenPoint(MenuScene.backButton));
        Show($"settings panel open: {MenuScene.settings.settingsPanel.activeSelf}, menu buttons shown: {MenuScene.menu.menuButonlariPanel.activeSelf}");

        Player("clicks the story button");
        Host.Click(Make.ScreenPoint(MenuScene.cutsceneButton));
        // After one second the printed time should be about 1.0 s, if the cutscene started on the
        // click.
        Host.Run(1f);
        Show($"cutscene panel shown: {MenuScene.cutscene.cutscenePaneli.activeSelf}, video playing: {MenuScene.cutscene.videoPlayer.isPlaying}, time {MenuScene.cutscene.videoPlayer.time:F1} s");
        Player("presses Space to skip it");
        // The scene name printed next shows where skipping leads.
        Host.PressKey(KeyCode.Space);
        Show($"scene now: {Host.sceneName}");

        Player("goes back to the menu, waits for the buttons and clicks Start twice");
        Host.LoadScene(MenuScene.Name);
        MenuScene.WaitForMenu();
        // Two Start clicks in a row; the curtain alpha half a second later shows the fade under
        // way before the game scene loads.
        Host.Click(Make.ScreenPoint(MenuScene.startButton));
        Host.Click(Make.ScreenPoint(MenuScene.startButton));
        Host.Run(0.5f);
        Show($"curtain alpha {MenuScene.menu.siyahPerdeGrubu.alpha:F2}");
        Host.RunUntil(() => Host.sceneName == GameScene.Name);
        Show($"scene now: {Host.sceneName}");
    }

    /// <summary>
    /// One customer's arrival: waits for the order and the make-mask button, prints the line, then
    /// opens the table and prints the table state, the table camera's priority and whether the
    /// dialogue canvas is hidden.
    /// </summary>
    static void Order()
    {
        GameScene.WaitForOrder();
        var c = GameScene.Customer;
        Show($"{c.name} at the counter says: \"{c.diyalogText.text}\"; the make-mask button shows");
        Player("clicks the make-mask button");
        GameScene.OpenTable();
        Show($"table open: {GameScene.manager.masaCanvasObjesi.activeSelf}, table camera priority {GameScene.manager.masaKamerasi.Priority}, customer silent: {!c.diyalogCanvas.activeSelf}");
    }

    static void Deliver()
    {
        var s = GameScene.station;
        // Each zone's takiliParcalar is joined with ", " using each element's ToString.
        Show($"mask: eyes [{string.Join(", ", s.ustBolge.takiliParcalar)}], nose [{string.Join(", ", s.ortaBolge.takiliParcalar)}], mouth [{string.Join(", ", s.altBolge.takiliParcalar)}]");
        Player("rings the bell");
        GameScene.RingBell();
        // Holds the customer found before the bell, so the wait below is for this customer and not
        // for the next one Customer would find.
        var c = GameScene.Customer;
        // 1.9 s after the bell, the copy on maskeCanvasKoku's first child and the reply are read.
        Host.Run(1.9f);
        Show($"{c.name} wears the mask copy ({c.maskeCanvasKoku.GetChild(0).childCount} parts on it) and says: \"{c.diyalogText.text}\"");
        Host.RunUntil(() => c == null);
        Show($"{c.name} walked back and is gone; stats: {GameScene.manager.istatistikText.text}");
    }

    static void Balance()
    {
        // Waits for the end-of-day panel; the summary's line breaks are replaced by " / " to keep
        // it on one printed line.
        Host.RunUntil(() => GameScene.manager.bilançoPaneli.activeSelf);
        Show("balance panel: " + GameScene.manager.bilançoOzetText.text.Replace("\n", " / "));
        Show($"New Day button shown: {GameScene.newDayButton.gameObject.activeSelf}");
        Player("clicks New Day");
        Host.Click(Make.ScreenPoint(GameScene.newDayButton));
    }

    static void PlayGame()
    {
        // One step in the game scene left loaded by PlayMenu before the stats are first read.
        Host.Step();
        Show($"stats: {GameScene.manager.istatistikText.text}; the first customer walks in");
        Order();
        Player("drags a mouth from its dispenser onto the mouth zone");
        GameScene.DragToZone(GameScene.mouthDispenser, GameScene.station.altBolge);
        Player("takes a green eye from the parts box and releases it over the eye zone");
        GameScene.TakeFromBox(Make.ScreenPoint(GameScene.station.ustBolge));
        Deliver();

        Order();
        Player("tries the locked gold eye, then drags a blue eye and a nose onto the mask");
        GameScene.DragToZone(GameScene.lockedDispenser, GameScene.station.ustBolge);
        // The blue eye lands 60 to the left of the zone's centre.
        GameScene.DragToZone(GameScene.eyeDispenser, GameScene.station.ustBolge, new Vector2(-60, 0));
        GameScene.DragToZone(GameScene.noseDispenser, GameScene.station.ortaBolge);
        Deliver();
        Balance();

        // Read after the first balance and the New Day click, before the day-two customer's order.
        Show($"main music volume {GameScene.manager.anaMuzikKaynagi.volume:F2}, boss music playing: {GameScene.manager.bossMuzikKaynagi.isPlaying}");
        Order();
        Player("takes the green eye from the box but releases it on nothing, then drags only a mouth onto the mask");
        // x 1700 lies right of every zone: with the mask at the canvas centre 960 and zones 360
        // wide, zones span x 780 to 1140. The box's eye is therefore released over no zone, and
        // the boss's mask gets only a mouth.
        GameScene.TakeFromBox(new Vector2(1700, 900));
        GameScene.DragToZone(GameScene.mouthDispenser, GameScene.station.altBolge);
        Deliver();
        Balance();
    }

    static void PlayExtras()
    {
        Player("opens the scene of the smaller scripts");
        Host.LoadScene(ExtrasScene.Name);
        // One step after loading, before the first drag reads positions.
        Host.Step();
        Vector2 Where(Component c) => Make.ScreenPoint(c);
        string Parent(MaskPart p) => p.transform.parent.name;
        Player("drags the eye part close to the eye socket");
        // The eye socket sits at screen (460, 690): canvas centre (960, 540), plus the mask's
        // (-500, 0), plus the socket's 150. The drop lands at (480, 680).
        Host.Drag(Where(ExtrasScene.eyePart), Where(ExtrasScene.eyeSocket) + new Vector2(20, -10));
        Show($"eye part on {Parent(ExtrasScene.eyePart)} at {ExtrasScene.eyePart.transform.position}, socket occupied: {ExtrasScene.eyeSocket.isOccupied}");
        Player("drags the mouth part onto the eye socket, then far from any socket");
        // A mouth part, of type Agiz, is dropped on the Goz socket and then moved to (1100, 1000),
        // away from both sockets.
        Host.Drag(Where(ExtrasScene.mouthPart), Where(ExtrasScene.eyeSocket));
        Host.Drag(Where(ExtrasScene.mouthPart), new Vector2(1100, 1000));
        Show($"mouth part back at {ExtrasScene.mouthPart.transform.position}, on {Parent(ExtrasScene.mouthPart)}");
        Player("picks the snapped eye part up again and drops it far away");
        // Where reads the part's current position, so the drag starts from wherever the first drag
        // left the eye part.
        Host.Drag(Where(ExtrasScene.eyePart), new Vector2(1100, 1000));
        Show($"eye socket occupied: {ExtrasScene.eyeSocket.isOccupied}, eye part back at {ExtrasScene.eyePart.transform.position}");

        Player("gives the character a cat mask, then a wolf mask");
        // The cat mask matches the character's targetMaskType and the wolf mask does not; the
        // score text is printed after each.
        Host.Click(Where(ExtrasScene.catMaskButton));
        Show(ExtrasScene.score.scoreText.text);
        Host.Click(Where(ExtrasScene.wolfMaskButton));
        Show(ExtrasScene.score.scoreText.text);

        Player("brings the customer in");
        Host.Click(Where(ExtrasScene.arrivalButton));
        var image = ExtrasScene.arrival.customerImage;
        // Read right after the click, with no frames run in between.
        Show($"customer image scale {image.rectTransform.localScale}, colour {image.color}");

        Player("clicks the dropdown button before choosing, then picks 2 and 1 and clicks again");
        // The first click comes while the placeholder dropdown is still at -1 and the plain one at
        // its default value.
        Host.Click(Where(ExtrasScene.dropdownButton));
        Show(ExtrasScene.dropdownText.text);
        ExtrasScene.plainDropdown.value = 2;
        ExtrasScene.placeholderDropdown.value = 1;
        Host.Click(Where(ExtrasScene.dropdownButton));
        Show(ExtrasScene.dropdownText.text.Replace("\n", " "));
    }
}
