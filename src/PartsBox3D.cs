/*
 * Clicking this collider-backed box hands partInside to HandManager.Instance and plays pickUpSound
 * from the box's own source, set fully 3D. Nothing happens when the hand manager or the part is
 * missing.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(AudioSource))]
public class PartsBox3D : MonoBehaviour
{
    [Header("Kutu İçeriği")]
    public MaskPartData partInside;

    [Header("Efektler")]
    public Transform lidTransform;

    [Header("Ses Efektleri")]
    public AudioClip pickUpSound;

    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.spatialBlend = 1f;
    }

    void OnMouseDown()
    {
        if (HandManager.Instance != null && partInside != null)
        {
            HandManager.Instance.PickUpPart(partInside);

            if (pickUpSound != null)
            {
                audioSource.PlayOneShot(pickUpSound);
            }

            Debug.Log("Kutuya tıklandı: " + partInside.name + " alındı.");
        }
    }
}
