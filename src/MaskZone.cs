/*
 * Holds the parts placed in one region of a UI mask. TryPlacePart accepts only data whose partType
 * equals allowedType, records it in takiliParcalar and spawns a non-raycasting Image child at the
 * given anchored position. BolgeyiTemizle destroys the children and empties the list, and
 * ParcaMevcutMu checks the list by reference.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MaskZone : MonoBehaviour
{
    [Header("Ayarlar")]
    public ItemType allowedType;
    public float targetSize = 60f;

    public List<MaskPartData> takiliParcalar = new List<MaskPartData>();

    // Parça takma fonksiyonu
    public bool TryPlacePart(MaskPartData data, Vector2 localPosition)
    {
        if (data.partType != allowedType) return false;

        // Duplicates are allowed, so the same data placed twice appears twice in the list and gets
        // two visuals.
        takiliParcalar.Add(data);
        CreatePartVisual(data, localPosition);
        return true;
    }

    private void CreatePartVisual(MaskPartData data, Vector2 localPos)
    {
        GameObject partObj = new GameObject(data.partID);
        partObj.transform.SetParent(this.transform, false);

        Image img = partObj.AddComponent<Image>();
        img.sprite = data.visualSprite;
        img.raycastTarget = false;

        // Sprite en-boy oranını koru
        float aspect = data.visualSprite.rect.width / data.visualSprite.rect.height;
        RectTransform rt = partObj.GetComponent<RectTransform>();
        
        // The longer side is fixed to targetSize. At the default of 60, a 200x100 sprite gives
        // aspect 2 and size 60x30, and a 100x200 sprite gives aspect 0.5 and size 30x60.
        if (aspect >= 1f)
            rt.sizeDelta = new Vector2(targetSize, targetSize / aspect);
        else
            rt.sizeDelta = new Vector2(targetSize * aspect, targetSize);

        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.anchoredPosition = localPos;
        
        // Z pozisyonunu sıfırla (katmanlamayı korumak için)
        Vector3 pos = rt.localPosition;
        pos.z = 0f;
        rt.localPosition = pos;
        rt.localRotation = Quaternion.identity;
        rt.localScale = Vector3.one;
    }

    // Bölgeye takılı parçaları temizler
    public void BolgeyiTemizle()
    {
        // Alt objeleri temizle
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            // Looping backwards over child indices visits every child once. Destroy runs at frame
            // end, so the children still exist until then.
            Destroy(transform.GetChild(i).gameObject);
        }
        
        takiliParcalar.Clear();
        Debug.Log(gameObject.name + " temizlendi.");
    }

    public bool ParcaMevcutMu(MaskPartData arananParca)
    {
        return takiliParcalar.Contains(arananParca);
    }
}
