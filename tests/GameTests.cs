/*
 * Plays the mask-shop day loop of GameScene with scripted mouse input and timed frames. A customer
 * walks in, the mask is built from dispensers and the part box into three zones, the bell delivers
 * it, the customer reacts and pays, and the day ends with rent. The helpers chain these steps:
 * AtTable waits for the order and opens the table, and Deliver rings the bell and returns the
 * reaction once the customer has gone. Plan and direct field edits change the customer data before
 * any frame runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = GameScene;

public class GameTests
{
    /// <summary>
    /// The first frame is not run here, so a test can change a wait, a day's plan or a customer's
    /// orders before the first Step spawns the first customer.
    /// </summary>
    public GameTests() => Play.Load(G.Name, runFirstFrame: false);

    static void AtTable()
    {
        // A timeout fails here, at the wait, and not in a later assertion on missing objects.
        Assert.True(G.WaitForOrder());
        G.OpenTable();
    }

    static string Stats => G.manager.istatistikText.text;

    /// <summary>
    /// This replaces the customer list of a day (index 0 is the first day) with the given
    /// customers, in the given order.
    /// </summary>
    static void Plan(int day, params OrderData[] customers) => G.manager.tumGunlerinPlani[day].oGunGelecekMusteriler = customers.ToList();

    /// <summary>Rings the bell and runs until the customer has said the reaction and gone.</summary>
    static string Deliver()
    {
        var customer = G.Customer;
        G.RingBell();
        // 1.9 seconds is the 0.1-second bell press plus the 1.8 seconds after which the exact-mask
        // test reads the reaction.
        Host.Run(1.9f);
        string reaction = customer.diyalogText.text;
        // This waits until the departed customer compares equal to null, as a destroyed Unity
        // object does.
        Assert.True(Host.RunUntil(() => customer == null));
        return reaction;
    }

    [Fact]
    public void A_customer_comes_from_the_spawn_point_walks_to_the_counter_and_types_the_order()
    {
        // This first frame spawns exactly one customer, a clone placed at the spawn point.
        Host.Step();
        var customer = G.Customer;
        Assert.Single(Object.FindObjectsByType<MusteriGorunum>(FindObjectsSortMode.None));
        Assert.Equal("Musteri(Clone)", customer.name);
        Assert.True(Vector3.Distance(customer.transform.position, G.spawnPoint.position) < 0.1f);
        // After half a second of walking, the customer is tilted, tinted and has played a step
        // sound.
        Host.Run(0.5f);
        Assert.NotEqual(0f, customer.transform.eulerAngles.z);
        Assert.NotEqual(Color.white, customer.GetComponentInChildren<SpriteRenderer>().color);
        Assert.Contains(Host.Log, l => l.StartsWith("[Sound] Musteri(Clone): adim"));
        // A text longer than three characters shows that typing has begun, with the voice clip
        // looping while it types.
        Assert.True(Host.RunUntil(() => customer.diyalogText.text.Length > 3));
        Assert.True(customer.audioSource.loop && customer.audioSource.isPlaying);
        Assert.Equal("Musteri_ses", customer.audioSource.clip.name);
        Assert.False(customer.maskeYapButonu.gameObject.activeSelf);
        Assert.True(G.WaitForOrder());
        // The counter stands at (-14, 0, 0). At that point the typing has finished and the voice
        // has stopped.
        Assert.True(Vector3.Distance(customer.transform.position, new Vector3(-14, 0, 0)) < 0.05f);
        Assert.Equal("Yeşil gözlü, gülen bir maske!", customer.diyalogText.text);
        Assert.False(customer.audioSource.isPlaying);
        G.OpenTable();
        Assert.True(G.manager.masaCanvasObjesi.activeSelf);
        Assert.Equal(20, G.manager.masaKamerasi.Priority);
        Assert.False(customer.diyalogCanvas.activeSelf);
    }

    [Fact]
    public void A_customer_with_a_wait_stands_silent_at_the_counter_before_ordering()
    {
        // With a one-second wait, the dialogue canvas is still hidden 0.9 seconds after arrival
        // and is shown at 1.1 seconds.
        G.ayse.konusmaOncesiBekleme = 1f;
        Host.Step();
        var customer = G.Customer;
        Assert.True(Host.RunUntil(() => Vector3.Distance(customer.transform.position, new Vector3(-14, 0, 0)) < 0.05f));
        Host.Run(0.9f);
        Assert.False(customer.diyalogCanvas.activeSelf);
        Host.Run(0.2f);
        Assert.True(customer.diyalogCanvas.activeSelf);
    }

    [Fact]
    public void A_dragged_part_follows_the_mouse_and_is_placed_at_the_drop_point_sized_to_targetSize()
    {
        AtTable();
        // The drop point lies (30, 10) pixels from the center of the bottom zone, and the same
        // offset must come back as the anchored position.
        Vector2 from = Make.ScreenPoint(G.mouthDispenser), to = Make.ScreenPoint(G.station.altBolge) + new Vector2(30, 10);
        Host.MoveMouse(from);
        Host.MouseDown();
        Host.MoveMouse((from + to) / 2f);
        // While the mouse button is held, the drag icon is the last child of the table canvas and
        // sits at the cursor.
        var icon = G.manager.masaCanvasObjesi.transform.GetChild(G.manager.masaCanvasObjesi.transform.childCount - 1);
        Assert.Equal("Dragging Icon", icon.name);
        Assert.Equal((Vector3)((from + to) / 2f), icon.position);
        Host.MoveMouse(to);
        Host.MouseUp();
        Assert.True(icon == null);
        var placed = G.station.altBolge.transform.GetChild(0).GetComponent<Image>();
        Assert.Same(G.mouth.visualSprite, placed.sprite);
        Assert.Equal(new Vector2(30, 10), placed.rectTransform.anchoredPosition);
        // The placed image is sized to the part's targetSize: (60, 20) for the mouth and (30, 60)
        // for the nose.
        Assert.Equal(new Vector2(60, 20), placed.rectTransform.sizeDelta);
        G.DragToZone(G.noseDispenser, G.station.ortaBolge);
        Assert.Equal(new Vector2(30, 60), ((RectTransform)G.station.ortaBolge.transform.GetChild(0)).sizeDelta);
        Assert.Equal(new[] { G.mouth }, G.station.altBolge.takiliParcalar);
    }

    [Fact]
    public void A_wrong_type_a_drop_off_the_zones_and_a_locked_part_place_nothing()
    {
        AtTable();
        // Each drag here must leave every zone empty: a nose onto the top zone, eyes released 90
        // pixels below the bottom zone's center, eyes on the bare table top, and the locked
        // dispenser's part.
        G.DragToZone(G.noseDispenser, G.station.ustBolge);
        G.DragToZone(G.eyeDispenser, G.station.altBolge, new Vector2(0, -90));
        Host.Drag(Make.ScreenPoint(G.eyeDispenser), G.TableTop);
        G.DragToZone(G.lockedDispenser, G.station.ustBolge);
        var zones = new[] { G.station.ustBolge, G.station.ortaBolge, G.station.altBolge };
        // Children and takiliParcalar are counted together, so a stray image or a stray record
        // fails the test alike.
        Assert.All(zones, z => Assert.Equal(0, z.transform.childCount + z.takiliParcalar.Count));
    }

    [Fact]
    public void A_part_from_the_box_shows_on_the_cursor_and_is_placed_on_release_over_its_zone()
    {
        AtTable();
        Vector2 eyes = Make.ScreenPoint(G.station.ustBolge);
        Host.MoveMouse(G.TableTop);
        // The press goes to the box object itself. The opening sound is the first log line that
        // mentions the box.
        Host.MouseDown(G.box.gameObject);
        Assert.Equal("[Sound] ParcaKutusu: kutu_acildi", Host.Log.First(l => l.Contains("kutu")));
        Host.MoveMouse(eyes);
        Assert.True(G.hand.cursorIcon.gameObject.activeSelf);
        Assert.Same(G.greenEye.iconSprite, G.hand.cursorIcon.sprite);
        Assert.Equal((Vector3)eyes, G.hand.cursorIcon.transform.position);
        Host.MouseUp();
        Assert.Equal(new[] { G.greenEye }, G.station.ustBolge.takiliParcalar);
        Assert.Equal("[Sound] HandManager: yerlestir", Host.Log[^1]);
        Assert.False(G.hand.cursorIcon.gameObject.activeSelf);
    }

    [Fact]
    public void A_box_part_released_on_nothing_plays_the_error_sound_and_a_locked_one_is_not_picked_up()
    {
        AtTable();
        G.TakeFromBox(G.TableTop);
        Assert.Equal("[Sound] HandManager: hata", Host.Log[^1]);
        Assert.False(G.hand.cursorIcon.gameObject.activeSelf);
        // Putting a locked part in the box leaves the cursor icon hidden on press, and nothing is
        // placed on release.
        G.box.partInside = G.goldEye;
        Host.MouseDown(G.box.gameObject);
        Assert.False(G.hand.cursorIcon.gameObject.activeSelf);
        Host.MouseUp();
        Assert.Empty(G.station.ustBolge.takiliParcalar);
    }

    [Fact]
    public void The_bell_delivers_an_exact_mask_for_full_pay_and_the_customer_leaves_wearing_it()
    {
        AtTable();
        G.DragToZone(G.mouthDispenser, G.station.altBolge);
        G.TakeFromBox(Make.ScreenPoint(G.station.ustBolge));
        var customer = G.Customer;
        var button = G.bell.basilacakKisim;
        G.RingBell();
        // The bell button dips to y 0.08 on the ring and is back at 0.1 a tenth of a second later.
        Assert.Equal(0.08f, button.localPosition.y, 4);
        Assert.Contains("[Sound] Zil: zil", Host.Log);
        Host.Run(0.1f);
        Assert.Equal(0.1f, button.localPosition.y, 4);
        Assert.Equal(0, G.station.ustBolge.transform.childCount + G.station.altBolge.takiliParcalar.Count);
        Assert.False(G.manager.masaCanvasObjesi.activeSelf);
        var copy = customer.maskeCanvasKoku.GetChild(0);
        // The customer receives a copy of the face whose children are the placed parts, top zone
        // first, each named with a _FaceCopy suffix.
        Assert.Equal(new[] { "goz_yesil_FaceCopy", "agiz_FaceCopy" }, copy.Cast<Transform>().Select(t => t.name));
        Host.Run(1.8f);
        Assert.Equal("Tam istediğim gibi!", customer.diyalogText.text);
        Host.Run(1f);
        // An exact mask brings the stats to 150 and 60. In the next test an empty mask leaves 0
        // and 40.
        Assert.Equal("Money: 150 | Reputation: 60", Stats);
        // The copy's alpha drops below 1 while the customer leaves.
        Assert.True(copy.GetComponent<Image>().color.a < 1f);
        Assert.True(Host.RunUntil(() => customer == null));
        Assert.True(G.WaitForOrder());
        Assert.Equal("İki gözlü, burunlu bir maske.", G.Customer.diyalogText.text);
    }

    [Fact]
    public void Under_one_and_a_half_points_costs_reputation_and_half_the_eyes_with_the_rest_right_pays_half()
    {
        AtTable();
        Assert.Equal("Bu değil!", Deliver());
        Assert.Equal("Money: 0 | Reputation: 40", Stats);
        AtTable();
        G.DragToZone(G.eyeDispenser, G.station.ustBolge);
        G.DragToZone(G.noseDispenser, G.station.ortaBolge);
        Assert.Equal("İdare eder.", Deliver());
        Assert.Equal("Money: 50 | Reputation: 40", Stats);
    }

    [Fact]
    public void The_day_ends_with_rent_taken_New_Day_plays_the_next_days_orders_and_then_the_game_ends()
    {
        // Planning one customer for the first day lets the balance panel open after a single
        // delivery.
        Plan(0, G.ayse);
        AtTable();
        G.DragToZone(G.mouthDispenser, G.station.altBolge);
        G.TakeFromBox(Make.ScreenPoint(G.station.ustBolge));
        Deliver();
        Assert.True(Host.RunUntil(() => G.manager.bilançoPaneli.activeSelf));
        // 150 earned minus 100 rent leaves 50, which is enough to go on.
        Assert.Equal("Today's Total: 150 $\nRent: -100 $\n-------------------\nRemaining: 50 $\n\n<color=green>Ready for tomorrow!</color>", G.manager.bilançoOzetText.text);
        Host.Click(Make.ScreenPoint(G.newDayButton));
        Assert.False(G.manager.bilançoPaneli.activeSelf);
        AtTable();
        Assert.Equal("Bana kusursuz bir maske yap!", G.Customer.diyalogText.text);
        G.DragToZone(G.eyeDispenser, G.station.ustBolge);
        G.DragToZone(G.noseDispenser, G.station.ortaBolge);
        G.DragToZone(G.mouthDispenser, G.station.altBolge);
        Assert.Equal("Kabul.", Deliver());
        Assert.True(Host.RunUntil(() => G.manager.bilançoPaneli.activeSelf));
        Assert.Contains("Remaining: 250 $", G.manager.bilançoOzetText.text);
        Host.Click(Make.ScreenPoint(G.newDayButton));
        // A New Day click after the last planned day ends the game and logs OYUN BİTTİ! as the
        // last line.
        Assert.Equal("OYUN BİTTİ!", Host.Log[^1]);
    }

    [Fact]
    public void A_customer_with_no_order_is_passed_over_and_rent_that_cannot_be_paid_shows_BANKRUPT_with_no_New_Day_button()
    {
        // With no order variants, the only customer is passed over on the first frame. The day
        // closes with nothing earned, so the rent cannot be paid.
        G.ayse.siparisVaryasyonlari.Clear();
        Plan(0, G.ayse);
        Host.Step();
        Assert.EndsWith("<color=red>BANKRUPT!</color>", G.manager.bilançoOzetText.text);
        Assert.False(G.newDayButton.gameObject.activeSelf);
    }

    [Fact]
    public void A_boss_customer_ducks_the_main_music_and_the_next_ordinary_customer_restores_it()
    {
        Plan(0, G.boss, G.ayse);
        Host.Step();
        // The boss ducks the main music to 0.16, a fifth of the 0.8 that the next ordinary
        // customer restores.
        Assert.Equal(0.16f, G.manager.anaMuzikKaynagi.volume, 4);
        Assert.True(G.manager.bossMuzikKaynagi.isPlaying);
        Assert.Contains("[Sound] BossMuzik: boss_muzik", Host.Log);
        AtTable();
        Deliver();
        Assert.True(Host.RunUntil(() => G.Customer != null));
        Assert.Equal(0.8f, G.manager.anaMuzikKaynagi.volume, 4);
        Assert.False(G.manager.bossMuzikKaynagi.isPlaying);
    }
}
