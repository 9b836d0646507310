/*
 * Routes a dropped part to the mask zone that was hit: the mouse position is converted into that
 * zone's local rectangle space and handed to the zone's TryPlacePart, whose result is returned.
 * TumMaskeyiTemizle clears all three zones.
 */
using UnityEngine;

using UnityEngine.UI;



public class MaskAssemblyStation : MonoBehaviour

{

    [Header("Bölge Referansları")]

    public MaskZone ustBolge;

    public MaskZone ortaBolge;

    public MaskZone altBolge;



    public bool EquipPart(MaskPartData newData, GameObject hitObject)
    {
        // A null part or hit object, a hit object without a MaskZone, or a failed conversion all
        // return false.
        if (newData == null || hitObject == null) return false;

        // Vurduğumuz obje bir MaskZone mu?
        MaskZone hitZone = hitObject.GetComponent<MaskZone>();
        
        if (hitZone != null)
        {
            // Bölgenin bu parçayı takmasını iste, o da kendi içinde sığar mı bakar
            RectTransform rt = hitZone.GetComponent<RectTransform>();

            Camera cam = Camera.main;
            
            Vector2 mousePos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, Input.mousePosition, cam, out mousePos))
            {
                return hitZone.TryPlacePart(newData, mousePos);
            }
        }
        
        return false;
    }



    // --- DIŞARISININ VEYA GAME MANAGER'IN ERİŞMESİ LAZIM ---

    public void TumMaskeyiTemizle()

    {

        if (ustBolge != null) ustBolge.BolgeyiTemizle();

        if (ortaBolge != null) ortaBolge.BolgeyiTemizle();

        if (altBolge != null) altBolge.BolgeyiTemizle();

    }

}
