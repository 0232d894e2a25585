/*
 * Lets a panel be dragged sideways. SetActiveSwipe(true) records the pointer and panel position
 * when the drag starts. While the drag is on, Update eases the panel's x toward that start
 * position plus the pointer's horizontal offset, and holds it between leftBorderX and half the
 * screen width.
 */
using UnityEngine;

namespace DralaNia
{
    public class SwipePanelLevel : MonoBehaviour
    {
        private Transform tr;
        public bool isOn;
        public float leftBorderX;
        public float speed = 1;
        private Vector3 target;
        private Vector3 targetStart;
        private Vector3 posStart;
        private float px;

        // Use this for initialization
        void Awake()
        {
            tr = GetComponent<Transform>();
        }

        public void SetActiveSwipe(bool on)
        {
            isOn = on;
            if (isOn == false)
            {
                return;
            }
            targetStart = Input.mousePosition;
            posStart = tr.position;
            px = tr.position.x;
        }

        void Update()
        {
            if (isOn == false)
            {
                return;
            }
            var delta = Input.mousePosition - targetStart;
            target = posStart + new Vector3(delta.x, 0f, 0f);

            // Lerping by deltaTime times speed makes the panel trail the pointer. At 60 fps with
            // speed 1, it closes about 1.7% of the gap each frame.
            px = Mathf.Lerp(px, target.x, Time.deltaTime * speed);
            tr.position = new Vector3(px, tr.position.y, tr.position.z);
            // This is integer division, so a 1080-pixel-wide screen gives a right border of 540.
            var rightBorderX = Screen.width / 2;
            if (leftBorderX > tr.position.x)
            {
                tr.position = new Vector3(leftBorderX, tr.position.y, tr.position.z);
                px = leftBorderX;
            }
            else if (tr.position.x > rightBorderX)
            {
                tr.position = new Vector3(rightBorderX, tr.position.y, tr.position.z);
                px = rightBorderX;
            }
        }
    }
}
