using UnityEngine;

using UnityEngine.EventSystems;



/// <summary>
/// Adds hover and press sounds to a UI element; needs an EventSystem and a raycast target on the
/// object.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class ButonSesleri : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler

{

    [Header("Ses Dosyaları")]

    public AudioClip uzerineGelmeSesi; // Mouse üstüne gelince (Hover)

    public AudioClip tiklamaSesi;      // Tıklayınca (Click)



    private AudioSource sesKaynagi;



    /// <summary>
    /// spatialBlend 0 makes the sound fully 2D, so volume does not depend on where the listener is.
    /// </summary>
    void Start()

    {

        // AudioSource bileşenini bul

        sesKaynagi = GetComponent<AudioSource>();

        

        // Otomatik oynamayı kapat

        sesKaynagi.playOnAwake = false;

        

        // 2D Ses ayarı (2D UI elementleri için en iyisi)

        sesKaynagi.spatialBlend = 0f; 

    }



    // Mouse objenin üzerine geldiğinde otomatik çalışır

    public void OnPointerEnter(PointerEventData eventData)

    {

        // A clip left empty simply skips that sound.
        if (uzerineGelmeSesi != null)

        {

            sesKaynagi.PlayOneShot(uzerineGelmeSesi);

        }

    }



    // Tıklandığında otomatik çalışır

    public void OnPointerDown(PointerEventData eventData)

    {

        if (tiklamaSesi != null)

        {

            sesKaynagi.PlayOneShot(tiklamaSesi);

        }

    }

}
