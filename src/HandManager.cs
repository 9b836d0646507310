using UnityEngine;

using UnityEngine.UI;

using UnityEngine.EventSystems;

using System.Collections.Generic;



[RequireComponent(typeof(AudioSource))]

public class HandManager : MonoBehaviour

{

    /// <summary>
    /// Single holder of the dragged part; other copies are destroyed in Awake.
    /// </summary>
    public static HandManager Instance; // Diğer scriptlerin bize ulaşması lazım

    [Header("UI Referansları")]

    public Image cursorIcon; // Mouse'u takip edecek Image

    public Canvas mainCanvas;



    /// <summary>
    /// isHolding and currentHeldPart are set and cleared together.
    /// </summary>
    private MaskPartData currentHeldPart; // Şu an elimizde ne var?

    private bool isHolding = false;

    private AudioSource audioSource;



    [Header("Ses Efektleri")]

    public AudioClip placeSound; // Yerleştirme sesi

    public AudioClip errorSound; // Boşluğa bırakınca çıkacak ses

    void Awake()

    {

        if (Instance == null) Instance = this;

        else Destroy(gameObject);



        // Başlangıçta imleci gizle

        if(cursorIcon != null) cursorIcon.gameObject.SetActive(false);

                audioSource = GetComponent<AudioSource>();

        // RequireComponent already adds an AudioSource, so this is only a fallback.
        if (audioSource == null) audioSource = gameObject.AddComponent<AudioSource>();
    }



    void Update()

    {

        // Eğer parça tutuyorsak, imleci mouse'a yapıştır

        if (isHolding)

        {

            MoveIconToMouse();



            // Mouse sol tuşu bırakılırsa "Drop" yap

            if (Input.GetMouseButtonUp(0))

            {

                // Release is checked only while holding, so a drop happens once per pickup.
                TryDropPart();

            }

        }

    }



    // --- BUTONDAN ÇAĞRILACAK ---

    public void PickUpPart(MaskPartData partData)

    {

        // Kilitliyse tutamaz

        if (!partData.isUnlocked) return;



        // A locked part returns above, leaving the hand unchanged.
        currentHeldPart = partData;

        isHolding = true;



        // İkonu göster

        cursorIcon.sprite = partData.iconSprite;

        cursorIcon.gameObject.SetActive(true);

    }



    // --- İKONU MOUSE'A YAPIŞTIRAN SİHİRLİ KISIM ---

    void MoveIconToMouse()

    {
        // Mouse pozisyonunu al
        Vector2 mousePos;
        // Turns the screen point into canvas-local space and back to world space, so it works on
        // overlay and camera canvases alike.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            mainCanvas.transform as RectTransform, 
            Input.mousePosition, 
            mainCanvas.worldCamera, 
            out mousePos);

        // İkonu mouse pozisyonuna yerleştir
        cursorIcon.transform.position = mainCanvas.transform.TransformPoint(mousePos);
    }

    

    // --- PARÇAYI BIRAKMA (DROP) ---

    void TryDropPart()
    {

        // Raycast ile hedefi bul (UI tabanlı)

        PointerEventData eventData = new PointerEventData(EventSystem.current);

        // Raycasts the UI at the release point to find what lies under the cursor.
        eventData.position = Input.mousePosition;

        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventData, results);



        foreach (RaycastResult result in results)

        {

            // Vurduğumuz şey MaskAssemblyStation içinde mi?

            MaskAssemblyStation station = result.gameObject.GetComponentInParent<MaskAssemblyStation>();



            // The first hit inside a station is used, and the place sound plays even if EquipPart
            // returns false.
            if (station != null)

            {

                // İstasyona "Bu parça geldi, sığdırmayı sen dene" emri ver

                // (Station sonrasında MaskZone'a devredecek)

                station.EquipPart(currentHeldPart, result.gameObject);

                
                // Ses çal

                if (placeSound != null) audioSource.PlayOneShot(placeSound);



                // Elimizi sıfırla

                ClearHand();

                return; // İşlem bitti

            }

        }



        // Hiçbir yere denk gelmediyse

        if (errorSound != null) audioSource.PlayOneShot(errorSound);

        // A drop on nothing plays the error sound and still empties the hand.
        ClearHand();

    }



    void ClearHand()

    {

        isHolding = false;

        currentHeldPart = null;

        cursorIcon.gameObject.SetActive(false);

    }

}
