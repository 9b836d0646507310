/*
 * Drives one customer character: walking to a point and back, typewriter dialogue with a looping
 * talk sound, footsteps, distance fog and a displayed copy of the assembled mask. Update moves the
 * character only while yuruyorMu is set. MasayaYuru and GeriYuruVeYokOl set the target and the
 * varisAction that Dur runs on arrival. Copied mask Images go under maskeCanvasKoku and into
 * maskeParcalari so they can fade on the way back, and MaskeyiCikar clears both. The dialogue
 * button calls GameManager.Instance.MasaModunuDegistir(true).
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections.Generic;

public class MusteriGorunum : MonoBehaviour
{
    [Header("UI Referansları")]
    public GameObject diyalogCanvas;
    public TextMeshProUGUI diyalogText;
    public Button maskeYapButonu;

    [Header("Konuşma Ayarları")]
    public AudioClip konusmaSesi; // Konuşurken çalacak loop'lu ses
    public float yaziHizi = 0.05f;

    public float yurumeHizi = 3f;
    [Header("Ayarlar")]
    public RectTransform maskeCanvasKoku;

    [Header("Ses Efektleri")]
    public AudioSource audioSource;
    public List<AudioClip> adimSesleri;
    public float sallanmaHizi = 15f;
    public float sallanmaAcisi = 5f;
    public float adimAtmaSikligi = 0.5f;
    private float adimSayaci;

    [Header("Görsel Efektler")]
    public bool sisEfektiAktif = true;
    public float sisBaslangicMesafe = 8f;
    public float sisBitisMesafe = 1f;
    public Color sisRengi = new Color(0.4f, 0.4f, 0.5f);
    public float minAlpha = 0.2f;
    public bool maskeKaybolsun = true;
    public float maskeKaybolmaHizi = 0.5f;

    // Değişkenler
    private Vector3 hedefNokta;
    private bool yuruyorMu = false;
    private UnityEngine.Events.UnityAction varisAction;
    
    private Vector3 baslangicNoktasi;
    private SpriteRenderer spriteRenderer;
    private Color originalColor;
    private bool geriGidiyorMu = false;
    private List<Image> maskeParcalari = new List<Image>();
    private Coroutine yaziCoroutine;

    void Start()
    {
        // The spawn position is both the fog reference point and the place GeriYuruVeYokOl walks
        // back to.
        baslangicNoktasi = transform.position;
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
            if (audioSource == null) audioSource = gameObject.AddComponent<AudioSource>();
        }

        if (spriteRenderer != null)
        {
            originalColor = spriteRenderer.color;
            if (sisEfektiAktif) spriteRenderer.color = originalColor;
        }

        Sus();

        if (diyalogCanvas != null)
        {
            Canvas cv = diyalogCanvas.GetComponent<Canvas>();
            if (cv == null) cv = diyalogCanvas.GetComponentInParent<Canvas>();

            // A world-space canvas needs an event camera for its button to receive clicks.
            // Camera.main is assigned only when no camera is set.
            if (cv != null && cv.renderMode == RenderMode.WorldSpace && cv.worldCamera == null)
            {
                cv.worldCamera = Camera.main;
            }
        }

        if (maskeYapButonu != null)
        {
            maskeYapButonu.onClick.RemoveAllListeners();
            maskeYapButonu.onClick.AddListener(() => {
                if (GameManager.Instance != null) GameManager.Instance.MasaModunuDegistir(true);
            });
        }
    }

    public void Konus(string metin, bool butonAcikOlsun)
    {
        if (diyalogCanvas != null) diyalogCanvas.SetActive(true);
        // Stopping a running typewriter first keeps two coroutines from appending to the same
        // text.
        if (yaziCoroutine != null) StopCoroutine(yaziCoroutine);
        yaziCoroutine = StartCoroutine(YaziYazdir(metin, butonAcikOlsun));
    }

    System.Collections.IEnumerator YaziYazdir(string tamMetin, bool butonAcikOlsun)
    {
        // The button stays hidden while the text types. It is shown at the end only if
        // butonAcikOlsun is true.
        if (maskeYapButonu != null) maskeYapButonu.gameObject.SetActive(false);

        diyalogText.text = "";

        // KONUŞMA SESİNİ BAŞLAT (LOOP)
        if (konusmaSesi != null && audioSource != null)
        {
            audioSource.clip = konusmaSesi;
            audioSource.loop = true; // Döngüye al
            audioSource.pitch = Random.Range(0.9f, 1.1f);
            audioSource.Play();
        }

        foreach (char harf in tamMetin)
        {
            diyalogText.text += harf;
            // Each character waits yaziHizi seconds, so a 40-character line at the default 0.05
            // takes about 2 seconds.
            yield return new WaitForSeconds(yaziHizi);
        }

        // KONUŞMA SESİNİ BİTİR (HARF BİTİNCE SUS)
        if (audioSource != null)
        {
            audioSource.Stop();
            audioSource.loop = false;
        }

        if (maskeYapButonu != null && butonAcikOlsun) maskeYapButonu.gameObject.SetActive(true);
    }

    public void Sus()
    {
        if (diyalogCanvas != null) diyalogCanvas.SetActive(false);
        if (yaziCoroutine != null) StopCoroutine(yaziCoroutine);
        // Stops the source only while the talk loop is on. A typewriter cut short here never
        // reaches its own stop step, so this is where its loop ends.
        if (audioSource != null && audioSource.loop)
        {
            audioSource.Stop();
            audioSource.loop = false;
        }
    }

    void Update()
    {
        if (yuruyorMu)
        {
            // MoveTowards moves at most yurumeHizi times deltaTime per frame and does not pass the
            // target, so with a positive speed the 0.05 arrival check is reached.
            transform.position = Vector3.MoveTowards(transform.position, hedefNokta, yurumeHizi * Time.deltaTime);

            // The sway is a sine of Time.time. With the defaults, the z tilt swings between -5 and
            // 5 degrees at 15 radians per second, and the current y rotation is kept.
            float yalpalama = Mathf.Sin(Time.time * sallanmaHizi) * sallanmaAcisi;
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, yalpalama);

            AdimSesiKontrol();

            if (sisEfektiAktif) SisEfektiUygula();
            if (geriGidiyorMu && maskeKaybolsun) MaskeyiYavasKaybet();

            if (Vector3.Distance(transform.position, hedefNokta) < 0.05f)
            {
                Dur();
            }
        }
    }

    void AdimSesiKontrol()
    {
        adimSayaci -= Time.deltaTime;
        // When the countdown reaches zero, a random clip plays with random pitch and volume, and
        // the timer resets to adimAtmaSikligi, which by default gives one step every 0.5 s. An
        // empty or null list still resets the timer.
        if (adimSayaci <= 0)
        {
            if (adimSesleri != null && adimSesleri.Count > 0)
            {
                AudioClip secilenSes = adimSesleri[Random.Range(0, adimSesleri.Count)];
                audioSource.pitch = Random.Range(0.8f, 1.2f);
                audioSource.volume = Random.Range(0.8f, 1.0f);
                audioSource.PlayOneShot(secilenSes);
            }
            adimSayaci = adimAtmaSikligi;
        }
    }

    void SisEfektiUygula()
    {
        if (spriteRenderer == null) return;

        float mevcutMesafe = Vector3.Distance(transform.position, baslangicNoktasi);
        // InverseLerp clamps distance from the start into 0..1. With the defaults, 1 unit or less
        // gives 0 (fog color, alpha minAlpha) and 8 or more gives 1 (original color, full alpha).
        // At 4.5 units it gives 0.5, which means alpha 0.6.
        float lerpDegeri = Mathf.InverseLerp(sisBitisMesafe, sisBaslangicMesafe, mevcutMesafe);

        Color yeniRenk = Color.Lerp(sisRengi, originalColor, lerpDegeri);
        yeniRenk.a = Mathf.Lerp(minAlpha, 1f, lerpDegeri);
        spriteRenderer.color = yeniRenk;
    }

    void MaskeyiYavasKaybet()
    {
        foreach (Image img in maskeParcalari)
        {
            if (img != null)
            {
                Color c = img.color;
                // Alpha drops by maskeKaybolmaHizi per second and is clamped at 0. At the default
                // 0.5, a fully opaque piece vanishes after 2 seconds of walking.
                c.a -= maskeKaybolmaHizi * Time.deltaTime;
                c.a = Mathf.Max(c.a, 0f);
                img.color = c;
            }
        }
    }

    public void MasayaYuru(Vector3 gidilecekYer, UnityEngine.Events.UnityAction vardigindaYapilacak)
    {
        hedefNokta = gidilecekYer;
        varisAction = vardigindaYapilacak;
        yuruyorMu = true;
        geriGidiyorMu = false;
        MaskeyiCikar();
        Sus();
    }

    // Geri yürüyüp yok olma fonksiyonu
    public void GeriYuruVeYokOl(UnityEngine.Events.UnityAction ayrildigindaYapilacak = null)
    {
        Sus();
        hedefNokta = baslangicNoktasi;
        
        // Hedefe varınca: Önce dışarıdan gelen aksiyonu çalıştır, sonra yok ol.
        varisAction = () => { 
            if (ayrildigindaYapilacak != null)
            {
                ayrildigindaYapilacak.Invoke();
            }
            Destroy(gameObject); 
        };
        
        yuruyorMu = true;
        geriGidiyorMu = true;
    }
    
    void Dur()
    {
        yuruyorMu = false;
        transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        if (sisEfektiAktif && spriteRenderer != null) spriteRenderer.color = originalColor;
        if (varisAction != null) varisAction.Invoke();
    }

    public void MaskeyiKopyala(MaskAssemblyStation istasyon)
    {
        // Any previous copy is removed first. The root is sized like the station, gets the
        // station's Image look when there is one, and then receives copies of the children of the
        // three zones.
        MaskeyiCikar();
        Image anaMaskeImg = istasyon.GetComponent<Image>();
        GameObject kopyaAna = new GameObject("AnaMaske_Kopya");
        kopyaAna.transform.SetParent(maskeCanvasKoku);
        RectTransform rt = kopyaAna.AddComponent<RectTransform>();
        rt.localPosition = Vector3.zero; rt.localRotation = Quaternion.identity; rt.localScale = Vector3.one;
        rt.sizeDelta = istasyon.GetComponent<RectTransform>().sizeDelta;
        if (anaMaskeImg != null)
        {
            Image maskeCizer = kopyaAna.AddComponent<Image>();
            maskeCizer.sprite = anaMaskeImg.sprite;
            maskeCizer.color = anaMaskeImg.color;
            maskeParcalari.Add(maskeCizer);
        }
        KopyalaUI(istasyon.ustBolge, rt);
        KopyalaUI(istasyon.ortaBolge, rt);
        KopyalaUI(istasyon.altBolge, rt);
    }

    private void KopyalaUI(MaskZone kaynakZone, Transform hedefParent)
    {
        Vector2 kaynakZonePozisyonu = kaynakZone.GetComponent<RectTransform>().anchoredPosition;

        foreach (Transform kaynakParcaTransform in kaynakZone.transform)
        {
            Image kaynakImg = kaynakParcaTransform.GetComponent<Image>();
            // Children with no Image, no sprite or zero alpha are skipped.
            if (kaynakImg == null || kaynakImg.sprite == null || kaynakImg.color.a == 0) continue; 

            GameObject kopyaParca = new GameObject(kaynakParcaTransform.name + "_FaceCopy");
            kopyaParca.transform.SetParent(hedefParent);
            Image kopyaImg = kopyaParca.AddComponent<Image>();
            kopyaImg.sprite = kaynakImg.sprite;
            kopyaImg.color = kaynakImg.color;
            
            RectTransform kaynakRect = kaynakParcaTransform.GetComponent<RectTransform>();
            RectTransform kopyaRect = kopyaParca.GetComponent<RectTransform>();
            
            Vector2 hedefPozisyon = kaynakRect.anchoredPosition + kaynakZonePozisyonu;
            // Each copy's x and y are the zone offset plus the piece's own position, so a piece at
            // (10,0) in a zone at (0,40) lands at (10,40). Its z is set to -5.
            kopyaRect.anchoredPosition3D = new Vector3(hedefPozisyon.x, hedefPozisyon.y, -5f); 
            kopyaRect.sizeDelta = kaynakRect.sizeDelta;
            kopyaRect.localRotation = Quaternion.identity; 
            kopyaRect.localScale = Vector3.one;
            maskeParcalari.Add(kopyaImg);
        }
    }

    public void MaskeyiCikar()
    {
        // Destroy is deferred to frame end, so the old children linger for the rest of this frame
        // while the list is emptied at once.
        foreach (Transform cocuk in maskeCanvasKoku) Destroy(cocuk.gameObject);
        maskeParcalari.Clear();
    }
}
