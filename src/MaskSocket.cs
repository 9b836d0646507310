/*
 * Marks a drop target for one part of requiredType. Its gizmo is green when occupied and yellow
 * when free.
 */
using UnityEngine;

public class MaskSocket : MonoBehaviour
{
    public ItemType requiredType;
    public bool isOccupied = false;
    public MaskPart attachedPart = null;

    private void OnDrawGizmos()
    {
        Gizmos.color = isOccupied ? Color.green : Color.yellow;
        Gizmos.DrawWireSphere(transform.position, 0.3f);
    }
}
