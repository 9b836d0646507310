/*
 * Defines a customer profile asset: a prefab, optional music, a wait of 0 to 10 seconds before
 * speaking, and per-day order variants listing wanted parts, reaction lines and rewards.
 * GuneOzelSiparisGetir picks the variant whose hangiGunIcin equals the given day index.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "YeniMusteriProfili", menuName = "GGJ/Musteri Profili")]
public class OrderData : ScriptableObject
{
    [Header("Müşteri Kimliği")]
    public GameObject musteriPrefab;

    [Header("Özel Durumlar")]
    public AudioClip ozelArkaPlanMuzigi;

    // --- Bekleme Süresi Ayarı ---
    [Range(0f, 10f)]
    public float konusmaOncesiBekleme; // 0 ile 10 saniye arası seçilebilir
    // ---------------------------------

    [Header("Günlük Sipariş Listesi")]
    public List<GunlukSiparis> siparisVaryasyonlari;

    [System.Serializable]
    public class GunlukSiparis
    {
        [Tooltip("Bu sipariş kaçıncı gün geçerli? (0 = İlk Gün)")]
        public int hangiGunIcin;
    
        [TextArea]
        public string istekDiyalogu;

        [Header("İstediği Parçalar")]
        public List<MaskPartData> istenenGozler;
        public MaskPartData istenenBurun;
        public MaskPartData istenenAgiz;

        [Header("Teslimat Tepkileri")]
        public string begenmeDiyalogu;    // Başarılı teslimat metni
        public string begenmemeDiyalogu;  // Başarısız teslimat metni
    
        [Header("Ödüller")]
        public int odulPara;
        public int odulItibar;
    }

    public GunlukSiparis GuneOzelSiparisGetir(int oyunGunuIndex)
    {
        // The first match wins, so if two variants are for day 2, the earlier one is used. With no
        // match the first variant is the fallback, and null comes back only for an empty list.
        foreach (var siparis in siparisVaryasyonlari)
        {
            if (siparis.hangiGunIcin == oyunGunuIndex) return siparis;
        }
        if (siparisVaryasyonlari.Count > 0) return siparisVaryasyonlari[0];
        return null;
    }
}
