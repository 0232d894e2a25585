/*
 * Each frame, shows btn1 and btn2 while any object in menu is active and hides them when none is,
 * skipping null entries and unassigned buttons.
 */
using UnityEngine;

namespace BuyAndWin
{
    public class ShowHide : MonoBehaviour
    {
        public GameObject[] menu;

        public GameObject btn1; 
        public GameObject btn2;
        private bool isMenuOpen;
        private void Update()
        {
            // The flag is recomputed from scratch every frame, so an empty menu array keeps both
            // buttons hidden.
            isMenuOpen = false;
            foreach (GameObject s in menu)
            {
                if (s != null)
                {
                    if (s.activeSelf) { isMenuOpen = true; }
                }
            }

            if (isMenuOpen)
            {
                if (btn1 != null)
                {
                    // activeSelf is checked first so SetActive is called only when the state
                    // actually changes, not every frame.
                    if (!btn1.activeSelf) { btn1.SetActive(true); }
                }
                if (btn2 != null)
                {
                    if (!btn2.activeSelf) { btn2.SetActive(true); }
                }
            }
            else
            {
                if (btn1 != null)
                {
                    if (btn1.activeSelf) { btn1.SetActive(false); }
                }
                if (btn2 != null)
                {
                    if (btn2.activeSelf) { btn2.SetActive(false); }
                }
            }
        }
    }
}
