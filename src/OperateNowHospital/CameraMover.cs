using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace OperateNowHospital
{
    /// <summary>
    /// Moves the camera between the base view, the sub-parts' camera points and a wound, and shows
    /// the points of the wounded sub-parts.
    /// </summary>
    public class CameraMover : MonoBehaviour
    {
        [SerializeField]
        Transform basePoint;
        [SerializeField]
        float moveTime = .5f;
        [SerializeField]
        float focusDistance = 5;

        Transform cam;
        List<WoundsPoint> points;

        private void Awake()
        {
            cam = Camera.main.transform;
            // Found while all points are still active; hidden ones are not found later.
            points = FindObjectsOfType<WoundsPoint>().ToList();
        }

        public void ShowPoints(List<BodySubPart> subParts)
        {
            foreach (var point in points)
            {
                point.isActive = subParts.Contains(point.bodySubPart);
                point.gameObject.SetActive(point.isActive);
            }
        }

        public void HidePoints()
        {
            foreach (var point in points)
            {
                point.gameObject.SetActive(false);
            }
        }

        public void MoveToBasePoint()
        {
            MoveToPoint(basePoint);
        }

        public void MoveToPoint(Transform point)
        {
            cam.DOMove(point.position, moveTime);
        }

        public void MoveToPoint(BodySubPart subPart)
        {
            MoveToPoint(points.Find(x => x.bodySubPart == subPart).GetParent());
        }

        public void FocusTo(Vector3 position)
        {
            cam.DOMove(position - Vector3.forward * focusDistance, moveTime);
        }
    }
}
