/*
 * Runs the shop's day loop. Start readies the music and calls GunBaslat, which loads the current
 * day's customer list from tumGunlerinPlani and calls MusteriGetir. Each customer is spawned,
 * walks to the counter and states an order; MaskeyiTeslimEt, which the bell calls, scores the
 * assembled mask, and OdulVer pays out. After timed delays, MusteriyiGeriGonder and MusteriGetir
 * bring on the next customer. When the list runs out, GunBitti charges rent and moves to the next
 * day only if the money covers it. The day and customer indexes are state shared across all these
 * calls, and the class is a scene singleton reached through Instance.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

using TMPro;

using System.Collections.Generic;

using Unity.Cinemachine; // Kamera Hareketi İçin



/// <summary>
/// One day's entry: a label and the customer profiles who arrive that day, served in list order.
/// </summary>
[System.Serializable]

public class GunlukPlan

{
    public string gunIsmi;

    public List<OrderData> oGunGelecekMusteriler;

}



public class GameManager : MonoBehaviour

{

    /// <summary>
    /// Other scripts, such as the bell, reach the manager through this; Awake assigns it.
    /// </summary>
    public static GameManager Instance { get; private set; }



    [Header("Müzik Sistemi")]

    public AudioSource anaMuzikKaynagi; // Ana müzik (Kısılacak)

    public AudioSource bossMuzikKaynagi; // Boss müziği (Çalacak)

    /// <summary>
    /// Main track volume captured at Start; MusteriGetir ducks to 20% of it for a customer with
    /// their own music, e.g. 0.5 becomes 0.1, and restores it otherwise.
    /// </summary>
    private float anaMuzikOrjinalSes;



    [Header("Görsel Gruplar & Objeler")]

    public GameObject mekanGrubu;      

    public GameObject masaCanvasObjesi; 



    [Header("Müşteri Spawn & Hareket")]

    public Transform musteriSpawnPoint; 

    public Transform musteriDurmaNoktasi; // Tezgahın önü

    private GameObject sahnedekiMusteriObjesi;

    private MusteriGorunum aktifMusteriGorunum;



    [Header("Günlük Akış")]

    public List<GunlukPlan> tumGunlerinPlani;

    /// <summary>
    /// Index into tumGunlerinPlani; only GunBitti advances it, and only when rent is paid, so after
    /// bankruptcy it stays on the same day.
    /// </summary>
    private int suAnkiGunIndex = 0;

    private List<OrderData> bugunkuMusteriler;

    /// <summary>
    /// Position in bugunkuMusteriler; reset to 0 per day and advanced when a customer leaves or has
    /// no order.
    /// </summary>
    private int suAnkiMusteriIndex = 0;

    private OrderData aktifMusteriProfili;

    /// <summary>
    /// Today's order for the current customer; MaskeyiTeslimEt does nothing while it is null.
    /// </summary>
    private OrderData.GunlukSiparis aktifSiparisDetayi;



    [Header("Ekonomi")]

    public int toplamPara = 0;

    /// <summary>
    /// Reputation starts at 50 and changes only in OdulVer: plus the order's reward or minus 10.
    /// </summary>
    public int toplamItibar = 50;

    public int gunlukKira = 100;



    [Header("UI")]

    public TextMeshProUGUI istatistikText;

    public GameObject yeniGunButonu;

    public GameObject bilançoPaneli;

    public TextMeshProUGUI bilançoOzetText;



    [Header("Kamera")]

    public CinemachineCamera musterikamerasi;

    public CinemachineCamera masaKamerasi;



    /// <summary>
    /// The first instance becomes Instance; any later one destroys its whole GameObject, other
    /// components included.
    /// </summary>
    void Awake() { if (Instance == null) Instance = this; else Destroy(gameObject); }



    void Start()

    {

        if(bilançoPaneli != null) bilançoPaneli.SetActive(false);

        if(yeniGunButonu != null) yeniGunButonu.SetActive(false);



        // Ana müziği hazırla

        if (anaMuzikKaynagi != null)

        {

            // Read before GunBaslat can duck the music, so the stored level is the undimmed one.
            anaMuzikOrjinalSes = anaMuzikKaynagi.volume;

            if (!anaMuzikKaynagi.isPlaying) anaMuzikKaynagi.Play();

        }

        

        // Boss müziği başta sessiz olmalı

        if (bossMuzikKaynagi != null)

        {

            bossMuzikKaynagi.Stop();

            // Stopped but set to full volume, so it is loud as soon as a special customer starts
            // it.
            bossMuzikKaynagi.volume = 1f; // Tam ses

        }



        GunBaslat();

    }



    public void GunBaslat()

    {
        // Once every planned day is used up, only a log line results and the current screen state
        // is left as is.
        if (suAnkiGunIndex >= tumGunlerinPlani.Count) { Debug.Log("OYUN BİTTİ!"); return; }



        if(bilançoPaneli != null) bilançoPaneli.SetActive(false);

        if(yeniGunButonu != null) yeniGunButonu.SetActive(false);



        bugunkuMusteriler = tumGunlerinPlani[suAnkiGunIndex].oGunGelecekMusteriler;

        suAnkiMusteriIndex = 0;

        

        // Called before UIGuncelle; an empty or null day list goes straight to GunBitti from
        // inside MusteriGetir.
        MusteriGetir();

        UIGuncelle();

    }



    void MusteriGetir()

    {
        // Each arrival starts with an empty station and the camera turned to the customer.
        MasaTemizle();
        MasaModunuDegistir(false); // Kamerayı müşteriye çekiyoruz

        if (bugunkuMusteriler != null && suAnkiMusteriIndex < bugunkuMusteriler.Count)

        {
            aktifMusteriProfili = bugunkuMusteriler[suAnkiMusteriIndex];

            // Asked with the current day index; a null result skips this customer further down.
            aktifSiparisDetayi = aktifMusteriProfili.GuneOzelSiparisGetir(suAnkiGunIndex);



            // --- DİNAMİK MÜZİK SİSTEMİ ---

            if (aktifMusteriProfili.ozelArkaPlanMuzigi != null)

            {

                // 1. Ana Müziği kıs

                if(anaMuzikKaynagi != null) anaMuzikKaynagi.volume = anaMuzikOrjinalSes * 0.2f; 



                // 2. Bossfight Müziğini Aç

                if(bossMuzikKaynagi != null)

                {

                    // Swapping the clip and calling Play starts the special track from its
                    // beginning.
                    bossMuzikKaynagi.clip = aktifMusteriProfili.ozelArkaPlanMuzigi;

                    bossMuzikKaynagi.Play();

                }

            }

            else

            {

                // Normal müşteri, her şey normal

                if(anaMuzikKaynagi != null) anaMuzikKaynagi.volume = anaMuzikOrjinalSes; // Ana sesi aç

                if(bossMuzikKaynagi != null && bossMuzikKaynagi.isPlaying) bossMuzikKaynagi.Stop(); // Boss müziğini sustur

            }

            // ------------------------------



            // A profile with no order is passed over, so the next customer or the day end still comes.
            if (aktifSiparisDetayi == null) { suAnkiMusteriIndex++; MusteriGetir(); return; }



            // Müşteriyi Yarat ve Yürüt

            if (aktifMusteriProfili.musteriPrefab != null && musteriSpawnPoint != null)

            {
                // The spawned object's appearance component is kept so the customer can later be
                // made to speak and be sent back.
                sahnedekiMusteriObjesi = Instantiate(aktifMusteriProfili.musteriPrefab, 
                                                     musteriSpawnPoint.position, 
                                                     musteriSpawnPoint.rotation);
                aktifMusteriGorunum = sahnedekiMusteriObjesi.GetComponent<MusteriGorunum>();

                if(aktifMusteriGorunum != null)
                {
                    // Hidden mask and silence while walking; OnMusteriVardi is handed to
                    // MasayaYuru as the arrival callback.
                    aktifMusteriGorunum.MaskeyiCikar();

                    aktifMusteriGorunum.Sus(); // Yürürken sussun
                    
                    // Varınca OnMusteriVardi fonksiyonunu tetikle

                    aktifMusteriGorunum.MasayaYuru(musteriDurmaNoktasi.position, 
                                                   OnMusteriVardi);
                }
            }
        }

        else
        {
            GunBitti();
        }
    }



    /// <summary>
    /// Speaks the order at once, or after the profile's konusmaOncesiBekleme delay when that is
    /// above zero.
    /// </summary>
    void OnMusteriVardi()
    {
        if (aktifMusteriGorunum != null)
        {
            if (aktifMusteriProfili.konusmaOncesiBekleme > 0f)
            {
                StartCoroutine(BekleVeKonus(aktifMusteriProfili.konusmaOncesiBekleme));
            }

            else
            {
                aktifMusteriGorunum.Konus(aktifSiparisDetayi.istekDiyalogu, true); 
            }
        }
    }



    /// <summary>
    /// The appearance is checked again after the wait before the order line is spoken.
    /// </summary>
    System.Collections.IEnumerator BekleVeKonus(float sure)
    {
        yield return new WaitForSeconds(sure); 

        if (aktifMusteriGorunum != null)
        {
            aktifMusteriGorunum.Konus(aktifSiparisDetayi.istekDiyalogu, true);
        }
    }



    /// <summary>
    /// True shows the desk canvas, silences the customer and raises masaKamerasi to priority 20;
    /// false drops it to 5. musterikamerasi is never changed here, so which view is live depends on
    /// how its priority compares with these two values.
    /// </summary>
    public void MasaModunuDegistir(bool masadaMi)
    {
        if(masaCanvasObjesi != null) masaCanvasObjesi.SetActive(masadaMi);



        if (masadaMi)
        {
            if (aktifMusteriGorunum != null) aktifMusteriGorunum.Sus();

            // KAMERA: Masada

            if (masaKamerasi != null) masaKamerasi.Priority = 20;

        }
        else
        {
            // KAMERA: Müşteride

            if (masaKamerasi != null) masaKamerasi.Priority = 5; // Masayı arkaya at

        }
    }



    /// <summary>
    /// Scores the mask out of 3: the share of requested eyes found in the top zone, plus 1 each for
    /// a correct nose and mouth. Example: 2 eyes requested with 1 found, nose and mouth right,
    /// gives 0.5 + 1 + 1 = 2.5.
    /// </summary>
    public void MaskeyiTeslimEt()
    {
        if (aktifSiparisDetayi == null) return;



        // The station is looked up on each call; without one, nothing is delivered.
        MaskAssemblyStation station = FindFirstObjectByType<MaskAssemblyStation>();

        if (station == null) return;



        float toplamPuan = 0f;

        

        if (aktifSiparisDetayi.istenenGozler != null && aktifSiparisDetayi.istenenGozler.Count > 0)
        {
            int bulunanGoz = 0;
            int istenenSayisi = aktifSiparisDetayi.istenenGozler.Count;

            foreach (MaskPartData gData in aktifSiparisDetayi.istenenGozler)
            {
                if (station.ustBolge.ParcaMevcutMu(gData))
                {
                    bulunanGoz++;
                }
            }
            
            // Oranlama: 2 istenenden 1 doğruysa 0.5 Puan, 2 doğruysa 1 Puan alır.
            float gozOrani = (float)bulunanGoz / istenenSayisi;
            toplamPuan += gozOrani;
        }
        else
        {
            // No eyes requested counts as a full point.
            toplamPuan += 1f;
        }



        // A null nose or mouth requirement counts as met.
        if (aktifSiparisDetayi.istenenBurun == null || station.ortaBolge.ParcaMevcutMu(aktifSiparisDetayi.istenenBurun)) toplamPuan += 1f;
        if (aktifSiparisDetayi.istenenAgiz == null || station.altBolge.ParcaMevcutMu(aktifSiparisDetayi.istenenAgiz)) toplamPuan += 1f;



        if (aktifMusteriGorunum != null)
        {
            // Done before MasaTemizle, which empties the station's zones.
            aktifMusteriGorunum.MaskeyiKopyala(station);
        }



        MasaTemizle();
        MasaModunuDegistir(false); 



        OdulVer(toplamPuan);
    }



    /// <summary>
    /// At 2.9 or more the order's full money and reputation are paid; all three parts right gives
    /// 3.0. From 1.5 up, half the money is paid, truncated (25 gives 12), and reputation does not
    /// change. Below 1.5, 10 reputation is lost.
    /// </summary>
    void OdulVer(float puan)
    {
        string tepki = "";

        if (puan >= 2.9f) 
        {
            toplamPara += aktifSiparisDetayi.odulPara;
            toplamItibar += aktifSiparisDetayi.odulItibar;
            // Falls back to a fixed line when the order's dialogue is null or empty.
            tepki = !string.IsNullOrEmpty(aktifSiparisDetayi.begenmeDiyalogu) ? aktifSiparisDetayi.begenmeDiyalogu : "Harika olmuş!";
        }
        else if (puan >= 1.5f)
        {
            toplamPara += (int)(aktifSiparisDetayi.odulPara * 0.5f);
            tepki = "İdare eder.";
        }
        else
        {
            toplamItibar -= 10;
            tepki = !string.IsNullOrEmpty(aktifSiparisDetayi.begenmemeDiyalogu) ? aktifSiparisDetayi.begenmemeDiyalogu : "Bu ne rezalet!";
        }



        if (aktifMusteriGorunum != null)
        {
            aktifMusteriGorunum.Konus(tepki, false);

            // The customer leaves 2 seconds after reacting; without an appearance component,
            // nothing is scheduled.
            Invoke(nameof(MusteriyiGeriGonder), 2f);
        }
    }



    /// <summary>
    /// Walks the customer back with no callback, advances the index, refreshes the stats, and
    /// brings the next customer 4 seconds later.
    /// </summary>
    void MusteriyiGeriGonder()
    {
        if (aktifMusteriGorunum != null) aktifMusteriGorunum.GeriYuruVeYokOl(null);

        suAnkiMusteriIndex++;

        UIGuncelle();
        

        Invoke(nameof(MusteriGetir), 4f);
    }



    void MasaTemizle()
    {
        MaskAssemblyStation station = FindFirstObjectByType<MaskAssemblyStation>();

        if (station != null) station.TumMaskeyiTemizle();
    }



    /// <summary>
    /// Rent comes out of the running total. With 250 money and rent 100, 150 remains, the new-day
    /// button is shown and the day index advances; with 80, BANKRUPT is shown and neither happens.
    /// </summary>
    void GunBitti()
    {
        if (bilançoPaneli != null) bilançoPaneli.SetActive(true);



        bilançoOzetText.text = $"Today's Total: {toplamPara} $\n" + $"Rent: -{gunlukKira} $\n" + $"-------------------\n";



        if (toplamPara >= gunlukKira)
        {
            toplamPara -= gunlukKira;

            bilançoOzetText.text += $"Remaining: {toplamPara} $\n\n<color=green>Ready for tomorrow!</color>";

            if (yeniGunButonu != null) yeniGunButonu.SetActive(true);

            suAnkiGunIndex++;

        }
        else
        {
            bilançoOzetText.text += "<color=red>BANKRUPT!</color>";

            if (yeniGunButonu != null) yeniGunButonu.SetActive(false);

        }
    }



    void UIGuncelle()

    {
        if (istatistikText != null) istatistikText.text = $"Money: {toplamPara} | Reputation: {toplamItibar}";

    }
}
