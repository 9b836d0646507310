/*
 * Snaps dragged mask parts into free sockets of the matching type, and frees a socket when its
 * part is picked up again. MaskPart calls OnPartPickedUp on pointer down and OnPartDropped on
 * pointer up. Both search every MaskSocket in the scene, and the sockets' isOccupied and
 * attachedPart fields are the shared state that stops a socket from taking two parts.
 */
using UnityEngine;

public class MaskManager : MonoBehaviour
{
    public float snapDistance = 3f;

    public void OnPartPickedUp(MaskPart part)
    {
        MaskSocket occupiedSocket = FindSocketHoldingPart(part);
        if (occupiedSocket != null)
        {
            occupiedSocket.isOccupied = false;
            occupiedSocket.attachedPart = null;
            Debug.Log("Soket boşaltıldı: " + occupiedSocket.name);
        }
    }

    public void OnPartDropped(MaskPart droppedPart)
    {
        MaskSocket socket = FindNearestSocket(droppedPart);
        if (socket != null)
        {
            // Z ekseninde küçük bir ofset (-0.1f) Sprite karışmasını önler.
            droppedPart.transform.position = new Vector3(socket.transform.position.x, socket.transform.position.y, socket.transform.position.z - 0.1f);
            // Parenting makes the part follow the socket. The socket stays taken until
            // OnPartPickedUp finds the part by reference and frees it.
            droppedPart.transform.SetParent(socket.transform);
            socket.isOccupied = true;
            socket.attachedPart = droppedPart;
            Debug.Log("BAŞARILI: Parça sokete oturdu!");
        }
        else
        {
            Debug.LogWarning("Soket bulunamadı, parça başlangıca dönüyor.");
            droppedPart.ReturnToStart();
        }
    }

    private MaskSocket FindNearestSocket(MaskPart part)
    {
        MaskSocket[] allSockets = FindObjectsByType<MaskSocket>(FindObjectsSortMode.None);
        MaskSocket nearest = null;
        float minDistance = Mathf.Infinity;

        foreach (var socket in allSockets)
        {
            if (socket.isOccupied) continue;
            if (socket.requiredType != part.partType) continue;

            // Only x and y count here, so the -0.1 depth offset is ignored. With the default
            // snapDistance of 3, a socket exactly 3 units away is rejected because the test is
            // strict.
            float dist = Vector2.Distance(part.transform.position, socket.transform.position);
            if (dist < snapDistance && dist < minDistance)
            {
                minDistance = dist;
                nearest = socket;
            }
        }
        return nearest;
    }

    private MaskSocket FindSocketHoldingPart(MaskPart part)
    {
        MaskSocket[] allSockets = FindObjectsByType<MaskSocket>(FindObjectsSortMode.None);
        foreach (var socket in allSockets)
        {
            if (socket.attachedPart == part) return socket;
        }
        return null;
    }
}
