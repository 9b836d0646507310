using UnityEngine;



/// <summary>
/// 3D bell that delivers the mask when clicked; it needs a collider for OnMouseDown.
/// </summary>
public class MasaZili : MonoBehaviour

{

    [Header("Ayarlar")]

    public Transform basilacakKisim; // Basıldığında içeri girsin

    public AudioSource zilSesi;

    /// <summary>
    /// Local downward offset while pressed, in the parent's local units.
    /// </summary>
    public float basilmaMiktari = 0.02f; // Ne kadar aşağı bastırılsın?



    private Vector3 orjinalPos;

    private bool basiliyorMu = false;



    void Start()

    {

        // Eğer basılacak kısmı atamadıysak kendisini al

        if (basilacakKisim == null) { basilacakKisim = transform; orjinalPos = transform.localPosition; }

        else orjinalPos = basilacakKisim.localPosition;

    }



    // Objeye 3D Collider ile tıklama algılayıcısı

    void OnMouseDown()

    {

        // Ignores clicks during the 0.1 s press, so one press delivers one mask.
        if (basiliyorMu) return;

        ZileBas();

    }



    void ZileBas()

    {

        basiliyorMu = true;



        // Ses çal

        if (zilSesi != null) zilSesi.Play();



        // Görsel Basma (Y ekseninde aşağı)

        basilacakKisim.localPosition = orjinalPos - new Vector3(0, basilmaMiktari, 0);



        // GAME MANAGER'A HABER VER (TESLİM ET)

        if (GameManager.Instance != null)

        {

            // Delivery needs a GameManager instance; without one only the sound and press
            // animation happen.
            Debug.Log("🔔 Zile Basıldı! Maske Teslim Ediliyor...");

            GameManager.Instance.MaskeyiTeslimEt();

        }



        // 0.1 saniye sonra eski haline getir (Geri Yüklen)

        Invoke(nameof(ZiliKaldir), 0.1f);

    }



    void ZiliKaldir()

    {

        basilacakKisim.localPosition = orjinalPos;

        basiliyorMu = false;

    }

}
