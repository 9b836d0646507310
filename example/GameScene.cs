/*
 * Builds the shop scene in code and exposes its pieces, along with mouse helpers that drive them,
 * for Program.PlayGame. Build gives a GameManager its music sources, spawn and stop points, two
 * Cinemachine cameras, and a HUD with stats and a balance panel. It adds a table canvas with a
 * MaskAssemblyStation of three zones, four dispensers, a cursor image and a HandManager, and
 * places a PartsBox3D and a bell in the world. Five MaskPartData assets, two customer prefabs and
 * three OrderData profiles feed a two-day plan. Program calls WaitForOrder, OpenTable, the drags
 * and then RingBell for each customer; OpenTable reads Customer, so it needs WaitForOrder to have
 * found one.
 */
using System.Collections.Generic;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Order = OrderData.GunlukSiparis;

/// <summary>
/// The game scene as the editor would hold it: GameManager with a two-day plan, customer prefabs, the
/// table canvas with the mask station, part dispensers, the 3D parts box, the hand and the bell. The
/// shop's world lies at negative x, away from the screen's canvas points.
/// </summary>
public static class GameScene
{
    public const string Name = "GameScene";
    /// <summary>A screen point with no UI under it, where the 3D box and bell are seen.</summary>
    public static readonly Vector2 TableTop = new Vector2(1700, 150);

    public static GameManager manager;
    public static MaskAssemblyStation station;
    public static PartDispenser eyeDispenser, noseDispenser, mouthDispenser, lockedDispenser;
    public static PartsBox3D box;
    public static HandManager hand;
    public static MasaZili bell;
    public static Button newDayButton;
    public static OrderData ayse, mehmet, boss;
    public static MaskPartData blueEye, greenEye, nose, mouth, goldEye;
    public static Transform spawnPoint;

    public static void Build()
    {
        Make.CameraAndEventSystem();
        var gm = Make.Object("GameManager");
        manager = gm.AddComponent<GameManager>();
        // The main source gets a 60-second blank clip at volume 0.8. The boss source starts with
        // no clip, and AudioSource.Play keeps isPlaying false while clip is null.
        manager.anaMuzikKaynagi = Music("AnaMuzik", gm.transform, Make.Clip("ana_muzik", 60), 0.8f);
        manager.bossMuzikKaynagi = Music("BossMuzik", gm.transform, null, 1f);
        manager.mekanGrubu = Make.Object("Mekan");
        // The spawn point is also kept in the static spawnPoint; the stop point, six units further
        // toward +x, is not.
        manager.musteriSpawnPoint = spawnPoint = Make.Object("SpawnPoint", null, new Vector3(-20, 0, 0)).transform;
        manager.musteriDurmaNoktasi = Make.Object("TezgahOnu", null, new Vector3(-14, 0, 0)).transform;
        manager.musterikamerasi = Make.Object("MusteriKamerasi").AddComponent<CinemachineCamera>();
        // At 10 against the table camera's 5, the customer camera starts as the higher one;
        // Program prints masaKamerasi.Priority after OpenTable.
        manager.musterikamerasi.Priority = 10;
        manager.masaKamerasi = Make.Object("MasaKamerasi").AddComponent<CinemachineCamera>();
        manager.masaKamerasi.Priority = 5;

        var hud = Make.Canvas("HUD").transform;
        manager.istatistikText = Make.UI<TextMeshProUGUI>("IstatistikText", hud, new Vector2(0, 500), new Vector2(600, 60));
        var panel = Make.UI<Image>("BilancoPaneli", hud, Vector2.zero, new Vector2(600, 400));
        manager.bilançoPaneli = panel.gameObject;
        manager.bilançoOzetText = Make.UI<TextMeshProUGUI>("BilancoOzetText", panel.transform, new Vector2(0, 60), new Vector2(560, 240));
        // A child of the balance panel, so the button is active in the hierarchy only while the
        // panel is; its GameObject is also handed to the manager as yeniGunButonu.
        newDayButton = Make.Button("YeniGunButonu", panel.transform, new Vector2(0, -140), manager.GunBaslat);
        manager.yeniGunButonu = newDayButton.gameObject;

        var table = Make.Canvas("MasaCanvas");
        manager.masaCanvasObjesi = table.gameObject;
        var mask = Make.UI<Image>("MaskeIstasyonu", table.transform, Vector2.zero, new Vector2(400, 520));
        mask.sprite = Make.Sprite("maske", 400, 520);
        station = mask.gameObject.AddComponent<MaskAssemblyStation>();
        // Each zone is a 360x140 Image under the mask at y. Steps of 160 keep the three zones
        // apart, spanning 90 to 230, -70 to 70 and -230 to -90, with a gap of 20 between each.
        MaskZone Zone(string name, ItemType type, float y)
        {
            var zone = Make.UI<Image>(name, mask.transform, new Vector2(0, y), new Vector2(360, 140)).gameObject.AddComponent<MaskZone>();
            zone.allowedType = type;
            return zone;
        }
        station.ustBolge = Zone("UstBolge", ItemType.Goz, 160);
        station.ortaBolge = Zone("OrtaBolge", ItemType.Burun, 0);
        station.altBolge = Zone("AltBolge", ItemType.Agiz, -160);

        blueEye = Part("goz_mavi", ItemType.Goz, 200, 100);
        greenEye = Part("goz_yesil", ItemType.Goz, 200, 100);
        nose = Part("burun", ItemType.Burun, 50, 100);
        mouth = Part("agiz", ItemType.Agiz, 150, 50);
        goldEye = Part("goz_altin", ItemType.Goz, 200, 100);
        // The only part that starts locked; on the second order of day one, Program drags it from
        // lockedDispenser before the blue eye.
        goldEye.isUnlocked = false;
        PartDispenser Dispenser(MaskPartData part, float y)
        {
            // Dispensers form a column 700 to the left of the table's centre, at y 300, 100, -100
            // and -300, each named after its part's partID.
            var dispenser = Make.UI<Image>(part.partID + "_kutusu", table.transform, new Vector2(-700, y), new Vector2(120, 120)).gameObject.AddComponent<PartDispenser>();
            dispenser.partToDispense = part;
            dispenser.mainCanvas = table;
            return dispenser;
        }
        eyeDispenser = Dispenser(blueEye, 300);
        noseDispenser = Dispenser(nose, 100);
        mouthDispenser = Dispenser(mouth, -100);
        lockedDispenser = Dispenser(goldEye, -300);

        var cursor = Make.UI<Image>("Imlec", table.transform, Vector2.zero, new Vector2(64, 64));
        // The cursor starts at the canvas centre, over the middle zone, and is made after the
        // station; taking no raycasts keeps it from covering that zone.
        cursor.raycastTarget = false;
        hand = Make.Object("HandManager").AddComponent<HandManager>();
        hand.cursorIcon = cursor;
        hand.mainCanvas = table;
        hand.placeSound = Make.Clip("yerlestir");
        hand.errorSound = Make.Clip("hata");

        // The box and the bell sit a unit apart at negative x; TakeFromBox and RingBell press them
        // by GameObject, with the mouse parked at TableTop.
        box = Make.Object("ParcaKutusu", null, new Vector3(-12, -1, 2)).AddComponent<PartsBox3D>();
        box.partInside = greenEye;
        box.pickUpSound = Make.Clip("kutu_acildi");
        box.lidTransform = Make.Object("Kapak", box.transform).transform;
        var bellObject = Make.Object("Zil", null, new Vector3(-13, -1, 2));
        bellObject.AddComponent<Collider>();
        bell = bellObject.AddComponent<MasaZili>();
        bell.basilacakKisim = Make.Object("ZilDugmesi", bellObject.transform, new Vector3(0, 0.1f, 0)).transform;
        bell.zilSesi = bellObject.AddComponent<AudioSource>();
        bell.zilSesi.clip = Make.Clip("zil");

        // Both prefabs come from the same factory; only the name, and with it the sprite and voice
        // clip names, differs.
        GameObject customer = CustomerPrefab("Musteri"), bossCustomer = CustomerPrefab("Patron");
        // Her day-0 order, a green eye and a mouth, is the one Program fills from the mouth
        // dispenser and the box, whose part is greenEye.
        ayse = Profile("Ayse", customer, 0f, null,
            Order(0, "Yeşil gözlü, gülen bir maske!", new[] { greenEye }, null, mouth, 150, 10, "Tam istediğim gibi!", "Bu değil!"),
            Order(1, "Bugün mavi gözlü olsun.", new[] { blueEye }, null, mouth, 150, 10, "Güzel!", "Hayır!"));
        // Waits 1.5 s before speaking. His day-0 order lists two eyes, so istenenGozler can hold
        // more than one, while his day-1 order passes an empty eye array.
        mehmet = Profile("Mehmet", customer, 1.5f, null,
            Order(0, "İki gözlü, burunlu bir maske.", new[] { blueEye, greenEye }, nose, null, 100, 5, "Süper!", "Berbat!"),
            Order(1, "Sadece burun.", new MaskPartData[0], nose, null, 100, 5, "Süper!", "Berbat!"));
        // The only profile with its own music, a 60-second clip.
        boss = Profile("Patron", bossCustomer, 0f, Make.Clip("boss_muzik", 60),
            Order(0, "Henüz değil.", new[] { goldEye }, null, null, 300, 20, "Hm.", "Hm!"),
            Order(1, "Bana kusursuz bir maske yap!", new[] { blueEye }, nose, mouth, 300, 20, "Kabul.", "Bu ne biçim maske?!"));
        // The first day brings ayse then mehmet, and the second day only boss; Program goes
        // through a balance panel after each day.
        manager.tumGunlerinPlani = new List<GunlukPlan>
        {
            new GunlukPlan { gunIsmi = "Gün 1", oGunGelecekMusteriler = new List<OrderData> { ayse, mehmet } },
            new GunlukPlan { gunIsmi = "Gün 2", oGunGelecekMusteriler = new List<OrderData> { boss } },
        };
    }

    /// <summary>
    /// Looked up anew on every read; FindFirstObjectByType gives null while no MusteriGorunum
    /// exists.
    /// </summary>
    public static MusteriGorunum Customer => Object.FindFirstObjectByType<MusteriGorunum>();

    /// <summary>Waits until a customer has typed the order and shows the make-mask button.</summary>
    public static bool WaitForOrder() => Host.RunUntil(() => Customer != null && Customer.maskeYapButonu.gameObject.activeInHierarchy);

    /// <summary>
    /// Needs a customer present: Customer is dereferenced directly.
    /// </summary>
    public static void OpenTable() => Host.Click(Make.ScreenPoint(Customer.maskeYapButonu));

    /// <summary>
    /// The offset moves the drop point from the zone's centre; Program's (-60, 0) for the blue eye
    /// still lands inside the zone, whose half-width is 180.
    /// </summary>
    public static void DragToZone(PartDispenser dispenser, MaskZone zone, Vector2 offset = default) =>
        Host.Drag(Make.ScreenPoint(dispenser), Make.ScreenPoint(zone) + offset);

    /// <summary>Presses on the 3D box, moves with the button held and releases at the point.</summary>
    public static void TakeFromBox(Vector2 dropPoint)
    {
        // The press happens at TableTop, a point with no UI. One move to the midpoint comes
        // between the press and the drop: for a drop at (1700, 900) it is (1700, 525).
        Host.MoveMouse(TableTop);
        Host.MouseDown(box.gameObject);
        Host.MoveMouse((TableTop + dropPoint) / 2f);
        Host.MoveMouse(dropPoint);
        Host.MouseUp();
    }

    public static void RingBell()
    {
        // Same press as in TakeFromBox but released in place, with no move in between.
        Host.MoveMouse(TableTop);
        Host.MouseDown(bell.gameObject);
        Host.MouseUp();
    }

    static AudioSource Music(string name, Transform parent, AudioClip clip, float volume)
    {
        var source = Make.Object(name, parent).AddComponent<AudioSource>();
        source.clip = clip;
        // Looping sources, so isPlaying stays true for as long as they play, whatever the clip's
        // length.
        source.loop = true;
        source.volume = volume;
        return source;
    }

    static MaskPartData Part(string id, ItemType type, int width, int height)
    {
        var part = ScriptableObject.CreateInstance<MaskPartData>();
        // The asset's name and partID are the same id, and the id also names its sprites: visual
        // at the given size, icon at 64x64 with "_ikon" appended.
        part.name = part.partID = id;
        part.partType = type;
        part.visualSprite = Make.Sprite(id, width, height);
        part.iconSprite = Make.Sprite(id + "_ikon", 64, 64);
        return part;
    }

    /// <summary>
    /// The eyes array is copied into a new List, so the order shares no storage with the array at
    /// the call site. An empty array gives an empty list; null would make the List constructor
    /// throw ArgumentNullException.
    /// </summary>
    static Order Order(int day, string line, MaskPartData[] eyes, MaskPartData nose, MaskPartData mouth, int money, int reputation, string like, string dislike) =>
        new Order { hangiGunIcin = day, istekDiyalogu = line, istenenGozler = new List<MaskPartData>(eyes), istenenBurun = nose, istenenAgiz = mouth, odulPara = money, odulItibar = reputation, begenmeDiyalogu = like, begenmemeDiyalogu = dislike };

    static OrderData Profile(string name, GameObject prefab, float wait, AudioClip music, params Order[] orders)
    {
        var profile = ScriptableObject.CreateInstance<OrderData>();
        profile.name = name;
        profile.musteriPrefab = prefab;
        profile.konusmaOncesiBekleme = wait;
        profile.ozelArkaPlanMuzigi = music;
        // The params array is copied into the profile's list in call order, so each profile's
        // first order is the day-0 one.
        profile.siparisVaryasyonlari = new List<Order>(orders);
        return profile;
    }

    /// <summary>A customer prefab: body sprite, world-space dialogue canvas with text and button, mask root, voice and footsteps.</summary>
    static GameObject CustomerPrefab(string name)
    {
        // Builds one customer object and passes it through Host.AsPrefab, whose result is what the
        // profiles store as musteriPrefab.
        var root = Make.Object(name);
        var view = root.AddComponent<MusteriGorunum>();
        view.audioSource = root.AddComponent<AudioSource>();
        view.konusmaSesi = Make.Clip(name + "_ses", 1);
        view.adimSesleri = new List<AudioClip> { Make.Clip("adim1", 0.2f), Make.Clip("adim2", 0.2f) };
        Make.Object("Govde", root.transform).AddComponent<SpriteRenderer>().sprite = Make.Sprite(name, 256, 512);
        var canvas = Make.UI<Canvas>("DiyalogCanvas", root.transform, new Vector2(0, 3), new Vector2(400, 200));
        canvas.renderMode = RenderMode.WorldSpace;
        // Scale 0.01 turns the 400x200 canvas into 4 by 2 world units, three units above the root.
        canvas.transform.localScale = Vector3.one * 0.01f;
        view.diyalogCanvas = canvas.gameObject;
        view.diyalogText = Make.UI<TextMeshProUGUI>("DiyalogText", canvas.transform, new Vector2(0, 40), new Vector2(380, 100));
        view.diyalogText.raycastTarget = false;
        // Made with no click listener.
        view.maskeYapButonu = Make.Button("MaskeYapButonu", canvas.transform, new Vector2(0, -60), null);
        view.maskeCanvasKoku = Make.Rect("MaskeKoku", root.transform, new Vector2(0, 1.5f), new Vector2(400, 520));
        // Scale 0.005 makes the 400x520 mask root 2 by 2.6 world units, 1.5 above the root.
        view.maskeCanvasKoku.localScale = Vector3.one * 0.005f;
        return Host.AsPrefab(root);
    }
}
