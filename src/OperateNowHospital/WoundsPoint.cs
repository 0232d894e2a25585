using UnityEngine;

namespace OperateNowHospital
{
    /// <summary>
    /// A tappable point of a body sub-part in the base view; it sits under the camera point of
    /// that sub-part.
    /// </summary>
    public class WoundsPoint : MonoBehaviour
    {
        public BodySubPart bodySubPart;
        public bool isActive;

        public Transform GetParent()
        {
            return transform.parent;
        }
    }
}
