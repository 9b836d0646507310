/*
 * Lets a UI element be dragged by pointer and reports pickup and drop to the scene's MaskManager.
 * The manager decides whether the part snaps to a socket or goes back to the position recorded at
 * Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MaskPart : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public ItemType partType;

    private MaskManager manager;
    private Vector3 startPos;
    private RectTransform rectTransform;
    private Canvas canvas;
    private CanvasGroup canvasGroup;

    void Start()
    {
        manager = Object.FindFirstObjectByType<MaskManager>();
        rectTransform = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();

        if (canvasGroup == null) canvasGroup = gameObject.AddComponent<CanvasGroup>();

        startPos = transform.position;

        if (manager == null)
            Debug.LogError("[HATA] " + gameObject.name + ": MaskManager sahnede bulunamadı!");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("[UI] " + gameObject.name + " tutuldu.");
        if (manager != null) manager.OnPartPickedUp(this);

        // With raycast blocking off while the part is held, pointer events reach objects under it.
        // Making it the last sibling draws it above the other siblings.
        canvasGroup.blocksRaycasts = false;
        transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (canvas == null) return;
        // Pointer delta is in screen pixels, so dividing by the canvas scale factor turns it into
        // canvas units. At scale 2, a 10-pixel move shifts the part 5 units.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("[UI] " + gameObject.name + " bırakıldı.");
        canvasGroup.blocksRaycasts = true;

        if (manager != null) manager.OnPartDropped(this);
    }

    public void ReturnToStart()
    {
        transform.position = startPos;
    }
}
