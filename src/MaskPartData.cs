using UnityEngine;

/// <summary>
/// This asset describes one part. Its partType must equal a MaskZone's allowedType to be placed
/// there.
/// </summary>
[CreateAssetMenu(fileName = "YeniParca", menuName = "Crafting/Mask Part Data")]
public class MaskPartData : ScriptableObject
{
    public string partID;             // Örn: "Gozluk_01"
    public ItemType partType;         // Goz, Burun veya Agiz
    public Sprite visualSprite;       // Maskeye çizilecek resim (Sadece kontur veya ana imaj)
    public Sprite iconSprite;         // Envanter/Sepet şeklindeki ikon
    /// <summary>
    /// When false, PartDispenser creates no drag icon.
    /// </summary>
    public bool isUnlocked = true;    // Başlangıçta açık mı?
}
