using UnityEngine;

using UnityEngine.UI;



public class CustomerArrival : MonoBehaviour

{

    public Image customerImage; 

    public float arrivalSpeed = 1.5f;



    /// <summary>
    /// Only makes the customer image half size and black; arrivalSpeed is not used here.
    /// </summary>
    public void MoveCustomerIn()

    {

        // Basit bir Scale/Renk değişimi

        customerImage.rectTransform.localScale = Vector3.one * 0.5f;

        customerImage.color = Color.black; // Hayal Perdesi: sadece siluet

    }

}
