using UnityEngine;

using UnityEngine.Video;

using UnityEngine.UI;

using UnityEngine.SceneManagement;



/// <summary>
/// Plays a cutscene video on a UI panel and loads the game scene when it ends or is skipped.
/// </summary>
public class CutsceneManager : MonoBehaviour

{

    [Header("Ayarlar")]

    public VideoPlayer videoPlayer; // Cutscene oynatıcı

    public GameObject cutscenePaneli; // Görüntünün geleceği obje

    public string oyunSahneIsmi = "OyunSahnesi"; // Videodan sonra gidilecek sahne



    [Header("Geçme Özelliği")]

    public bool spaceIleGecilsin = true;



    private void Start()

    {

        // Başlangıçta sahneyi gizle

        if (cutscenePaneli != null) 

            cutscenePaneli.SetActive(false);



        // Video biterse otomatik geçiş için dinleyici

        videoPlayer.loopPointReached += VideoBitti;

    }



    public void CutsceneBaslat()

    {

        // Throws if cutscenePaneli is unassigned, though Start tolerates a null panel.
        cutscenePaneli.SetActive(true);

        

        // Videoyu ekranla eşleştirme (RawImage kullanmak için)

        RawImage imgRef = cutscenePaneli.GetComponent<RawImage>();

        // Video render texture oluştur

        if (videoPlayer.targetTexture == null) videoPlayer.targetTexture = new RenderTexture(1920, 1080, 16); 

        // Unless the player already has one, a 1920x1080 render texture with a 16-bit depth buffer
        // is made on the first call and kept for later ones; the RawImage shows it.
        imgRef.texture = videoPlayer.targetTexture;

        

        videoPlayer.Play();

    }



    private void VideoBitti(VideoPlayer vp)

    {

        // Video sonuna gelindiğinde

        OyunaGec();

    }



    /// <summary>
    /// Skipping is only checked while the panel is active and the video is actually playing, so
    /// input before CutsceneBaslat does nothing.
    /// </summary>
    private void Update()

    {

        // Eğer cutscene oynuyorsa ve izin verilmişse, Space veya mouse tıklamasıyla geç

        if (cutscenePaneli.activeSelf && videoPlayer.isPlaying && spaceIleGecilsin)

        {

            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))

            {

                OyunaGec();

            }

        }

    }



    /// <summary>
    /// Both the end-of-video event and a skip lead here; the scene name must be in the build
    /// settings.
    /// </summary>
    private void OyunaGec()

    {

        // Oyun sahnesini yükle

        SceneManager.LoadScene(oyunSahneIsmi);

    }

}
