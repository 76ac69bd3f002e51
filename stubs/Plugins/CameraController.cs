// Stand-in for the ootii camera rig (not its code): only the anchor the camera keeps in view.
using UnityEngine;

namespace com.ootii.Cameras
{
    public class CameraController : MonoBehaviour
    {
        public Transform Anchor;
    }
}
