/*
 * Makes a box a drag source. Starting a drag spawns a 100x100 icon of partToDispense on top of the
 * canvas, and the icon follows the pointer. On drop the icon is removed, and the part is handed to
 * the MaskAssemblyStation found from the object under the pointer, together with that object.
 * Locked parts produce no icon and no equip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PartDispenser : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [Header("Bu Kutu Hangi Parçayı Veriyor?")]
    public MaskPartData partToDispense;

    [Header("Referanslar")]
    public Canvas mainCanvas;
    
    private GameObject draggingIcon;
    private RectTransform draggingPlane;

    void Start()
    {
        if (mainCanvas == null) mainCanvas = GetComponentInParent<Canvas>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // BLOKAJ: Açık değilse sürüklemeyi başlatma
        if (!partToDispense.isUnlocked) return;

        draggingIcon = new GameObject("Dragging Icon");
        draggingIcon.transform.SetParent(mainCanvas.transform, false);
        draggingIcon.transform.SetAsLastSibling();
        
        Image img = draggingIcon.AddComponent<Image>();
        img.sprite = partToDispense.iconSprite;
        // The icon ignores raycasts, so at drop time pointerEnter reports the object beneath the
        // icon rather than the icon itself.
        img.raycastTarget = false; 
        img.rectTransform.sizeDelta = new Vector2(100, 100); 

        SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (draggingIcon != null) SetDraggedPosition(eventData);
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        Vector2 localPoint;
        // The screen point is converted into the canvas rectangle's local space using the press
        // camera. If the conversion fails, the icon keeps its last position.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mainCanvas.transform as RectTransform, eventData.position, eventData.pressEventCamera, out localPoint))
        {
            draggingIcon.GetComponent<RectTransform>().localPosition = localPoint;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Unity ends a drag that OnBeginDrag declined too, so a locked part is refused here as well.
        if (!partToDispense.isUnlocked) return;
        if (draggingIcon != null) Destroy(draggingIcon);

        if (eventData.pointerEnter != null)
        {
            MaskAssemblyStation station = eventData.pointerEnter.GetComponentInParent<MaskAssemblyStation>();
            if (station != null)
            {
                // EquipPart'a parçanın bırakıldığı objenin referansını gönderiyoruz
                station.EquipPart(partToDispense, eventData.pointerEnter);
            }
        }
    }
}
