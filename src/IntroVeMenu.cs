using System.Collections;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Video;

using UnityEngine.SceneManagement;



/// <summary>
/// Runs intro, then a looping menu video through one VideoPlayer, hiding every clip swap behind a
/// black CanvasGroup fade.
/// </summary>
public class IntroVeMenu : MonoBehaviour

{

    [Header("Görsel Bileşenler")]

    public RawImage perdeResmi;          // Video yansıtan

    public GameObject menuButonlariPanel; 

    public CanvasGroup siyahPerdeGrubu;   // Perde Alpha ayarı için (CanvasGroup)



    [Header("Video Ayarları")]

    public VideoPlayer videoOynatici;    // Tek bir oynatıcı yeterli

    [Header("Video Dosyaları")]

    public VideoClip introVideosu;       // Intro

    public VideoClip menuLoopVideosu;    // Menü Loop



    [Header("Genel Ayarlar")]

    public float fadeSuresi = 1f;

    public string oyunSahnesiAdi = "GameScene";



    [Header("Ayarlar Paneli")]

    public GameObject settingsPanel;



    /// <summary>
    /// Guards against starting the game twice while the fade-out is running.
    /// </summary>
    private bool oyunBasliyor = false;



    void Start()

    {

        // Başlangıç temizliği

        menuButonlariPanel.SetActive(false);

        if(settingsPanel != null) settingsPanel.SetActive(false);

        oyunBasliyor = false;



        // Perdeyi tam siyah yap (Görünür)

        if(siyahPerdeGrubu != null)

        {

            // The screen starts fully black and click-blocking until the intro is prepared.
            siyahPerdeGrubu.alpha = 1f;

            siyahPerdeGrubu.blocksRaycasts = true;

        }



        // Video Oynatıcı Ayarı (Tek Ekran Modu)

        videoOynatici.Stop();

        videoOynatici.source = VideoSource.VideoClip;

        videoOynatici.clip = introVideosu;

        videoOynatici.isLooping = false; // Intro dönmez, biter



        // Event Ata

        videoOynatici.prepareCompleted += OnIntroHazir;

        videoOynatici.loopPointReached += OnIntroBitti; // Intro bitince menüye geç



        // Playback starts only in OnIntroHazir, so the first frame is not shown before the texture
        // is bound.
        videoOynatici.Prepare();

    }



    // --- INTRO YÖNETİMİ ---

    void OnIntroHazir(VideoPlayer vp)

    {

        // 1. Hafızayı RawImage'a bağla

        perdeResmi.texture = vp.texture;

        

        // 2. Başa sar ve oynat (Perde siyah olduğu için kimse görmez)

        vp.time = 0;

        // Resetting both time and frame makes the intro start from its first frame after
        // preparation.
        vp.frame = 0;

        vp.Play();



        // 3. Şimdi perdeyi aç (Video arkada oynuyor)

        StartCoroutine(FadeYap(0f)); 

    }



    /// <summary>
    /// The handlers are removed first because the same player later loops the menu clip and would
    /// fire loopPointReached again.
    /// </summary>
    void OnIntroBitti(VideoPlayer vp)

    {

        // Event bağlantısını kes ki tekrar çalışmasın

        videoOynatici.prepareCompleted -= OnIntroHazir;

        videoOynatici.loopPointReached -= OnIntroBitti;

        

        StartCoroutine(MenuGecisSureci());

    }



    /// <summary>
    /// Order matters: black screen, swap and prepare the menu clip, wait until a frame is really
    /// playing, then show buttons and fade in.
    /// </summary>
    IEnumerator MenuGecisSureci()

    {

        // 1. Perdeyi Kapat

        yield return StartCoroutine(FadeYap(1f));



        // 2. SESSİZCE Videoyu Değiştir

        videoOynatici.Stop(); // Intro videosunu durdur

        

        videoOynatici.clip = menuLoopVideosu; // Menüyü aktif et

        videoOynatici.isLooping = true;       // Sonsuz dön

        

        // KRİTİK NOKTA: Menü tam 0. saniyede hazır olmalı ki açılınca başlamış olsun

        videoOynatici.Prepare(); 



        // 3. Menü Videosunun Hazır Olmasını Bekle

        while (!videoOynatici.isPrepared)

        {

            // Waits one frame at a time; a clip that never prepares leaves this loop running
            // forever.
            yield return null; // Hazır değilse bekle (Perde hala kapalı olduğu için kullanıcı görmez)

        }



        // 4. Hazır olduysa başa al (0. saniye) ve oynat

        videoOynatici.time = 0;

        videoOynatici.Play(); // Oynat



        // Videonun oynadığından emin ol (Frame değişimi)

        while(videoOynatici.frame < 1 && videoOynatici.isPlaying) 

        { 

            // Stops waiting also if playback ends, so a stopped player cannot hang the transition.
            yield return null; 

        }



        // 5. Butonları Göster

        menuButonlariPanel.SetActive(true);



        // 6. Perdeyi Aç (Kullanıcı menüyü görsün)

        yield return StartCoroutine(FadeYap(0f));

    }



    // --- BUTONLAR ---

    public void OyunaBasla()

    {

        if(oyunBasliyor) return;

        StartCoroutine(OyunaGecisEfekti());

    }



    /// <summary>
    /// Settings and menu buttons are shown in turn, never both together.
    /// </summary>
    public void AyarlariAc() { settingsPanel.SetActive(true); menuButonlariPanel.SetActive(false); }

    public void AyarlariKapat() { settingsPanel.SetActive(false); menuButonlariPanel.SetActive(true); }



    IEnumerator OyunaGecisEfekti()

    {

        oyunBasliyor = true;

        // The scene loads only after the screen is fully black.
        yield return StartCoroutine(FadeYap(1f));

        videoOynatici.Stop();

        SceneManager.LoadScene(oyunSahnesiAdi);

    }



    // --- FADE İŞLEVİ ---

    IEnumerator FadeYap(float hedefAlpha)

    {

        // Without a curtain the fade is skipped and blocksRaycasts is left unchanged.
        if (siyahPerdeGrubu == null) yield break;



        float baslangicAlpha = siyahPerdeGrubu.alpha;

        float gecenSure = 0f;



        while (gecenSure < fadeSuresi)

        {

            gecenSure += Time.deltaTime;

            // Example: fadeSuresi 1 and 0.5 s gone gives alpha halfway between start and target; a
            // zero duration skips the loop.
            siyahPerdeGrubu.alpha = Mathf.Lerp(baslangicAlpha, hedefAlpha, gecenSure / fadeSuresi);

            yield return null;

        }

        // Sets the exact target, since the last step can overshoot past the duration.
        siyahPerdeGrubu.alpha = hedefAlpha;

        

        // Perde görünürken (1) tıklamaları engelle, görünmezken (0) serbest bırak

        siyahPerdeGrubu.blocksRaycasts = (hedefAlpha == 1f);

    }



    public void Cikis() { Application.Quit(); }

}
