/*
 * Binds two sliders at Start. The volume slider starts at and writes AudioListener.volume, the
 * global listener level. The brightness slider starts at 1 and sets a darkening image's alpha to 1
 * minus its value. The panel methods only show or hide settingsPanel.
 */
using UnityEngine;

using UnityEngine.UI;



public class SettingsManager : MonoBehaviour

{

    [Header("UI Bileşenleri")]

    public Slider sesSlider;

    public Slider parlaklikSlider;

    public Image parlaklikPerdesi;

    

    [Header("Ayarlar Paneli")]

    public GameObject settingsPanel;



    void Start()

    {

        // Slider değiştiğinde bu fonksiyonlar çalışsın

        if(sesSlider != null)

        {

            // Set before AddListener, so this initial value does not call SesDegistir.
            sesSlider.value = AudioListener.volume; // Oyunun mevcut sesini al

            sesSlider.onValueChanged.AddListener(SesDegistir);

        }



        if(parlaklikSlider != null)

        {

            // The listener is added afterwards, so the curtain's alpha stays as authored until the
            // slider first moves.
            parlaklikSlider.value = 1f; // Varsayılan tam parlak

            parlaklikSlider.onValueChanged.AddListener(ParlaklikDegistir);

        }

    }



    public void SesDegistir(float deger)

    {

        AudioListener.volume = deger;

    }



    public void ParlaklikDegistir(float deger)

    {

        if(parlaklikPerdesi != null)

        {

            // Siyah perdenin saydamlığını 1 - deger yaparak ayarla

            // Slider 0 ise perde opak, 1 ise perde şeffaf

            Color c = parlaklikPerdesi.color;

            // Example: slider 0.3 gives alpha 0.7.
            c.a = 1.0f - deger; 

            parlaklikPerdesi.color = c;

        }

    }

    

    public void AyarlariAc() { settingsPanel.SetActive(true); }

    public void AyarlariKapat() { settingsPanel.SetActive(false); }

}
