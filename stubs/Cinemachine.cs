// Stand-in for the Cinemachine package (Unity.Cinemachine). It renders and moves nothing: a camera is
// its priority.
using UnityEngine;

namespace Unity.Cinemachine
{
    public class CinemachineCamera : MonoBehaviour
    {
        public int Priority;
    }
}
