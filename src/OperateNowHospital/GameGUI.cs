/*
 * Turns button presses, which arrive with an index or flag, into static events, and lets the
 * controller show or hide the panels, buttons and texts. Wound and instrument buttons are matched
 * to WoundType and InstrumentType by casting each array index to the enum. Instrument stock comes
 * from PlayerPrefs, once at Start and again whenever UpdateInstrumentsCount is called.
 */
using System;
using System.Collections.Generic;
using GameCore.Shop;
using UnityEngine;
using UnityEngine.UI;

namespace OperateNowHospital
{
    /// <summary>
    /// The operation screen. Its buttons raise the static events that GameController listens to.
    /// </summary>
    public class GameGUI : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it points to the last GameGUI that woke.
        /// </summary>
        public static GameGUI instance;

        /// <summary>
        /// These events are static: subscriptions outlive any one GameGUI until they are removed,
        /// and with no subscriber the ?. call does nothing.
        /// </summary>
        public static event Action<int> OnActivateInstrument;
        public static event Action<int> OnSelectWound;
        public static event Action<bool> OnZoom;
        public static event Action<int> OnUseBonus;

        [SerializeField]
        Text timeText;
        [SerializeField]
        Text levelText;
        [SerializeField]
        Text lostLifesText;
        [SerializeField]
        GameObject tutorPanel;
        // The controller names these buttons by the view they show in: the "un-zoom" one shows in
        // the base view and zooms in, the "zoom" one shows on a part and zooms out.
        [SerializeField]
        GameObject zoomInButton;
        [SerializeField]
        GameObject zoomOutButton;
        [SerializeField]
        GameObject woundsPanel;
        [SerializeField]
        GameObject instrumentsPanel;
        // Indexed by WoundType and InstrumentType; counts are null for instruments not counted.
        [SerializeField]
        Button[] woundButtons;
        [SerializeField]
        Button[] instrumentButtons;
        [SerializeField]
        Text[] instrumentCounts;

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            // Counts are filled once here; later stock changes show only after another
            // UpdateInstrumentsCount call.
            UpdateInstrumentsCount();
        }

        public void ActivateInstrument(int index)
        {
            OnActivateInstrument?.Invoke(index);
        }

        public void SelectWound(int index)
        {
            OnSelectWound?.Invoke(index);
        }

        public void Zoom(bool zoom)
        {
            OnZoom?.Invoke(zoom);
        }

        public void UseBonus(int index)
        {
            OnUseBonus?.Invoke(index);
        }

        public void SetGameTime(string time)
        {
            timeText.text = time;
        }

        public void SetGameLevel(string level)
        {
            levelText.text = level;
        }

        public void SetLoseLifes(int lost)
        {
            lostLifesText.text = lost.ToString();
        }

        public void ShowTutor()
        {
            tutorPanel.SetActive(true);
        }

        public void ShowZoomBtn(bool show)
        {
            zoomOutButton.SetActive(show);
        }

        public void ShowUnZoomBtn(bool show)
        {
            zoomInButton.SetActive(show);
        }

        public void ShowWoundsButton(List<WoundType> types)
        {
            woundsPanel.SetActive(true);
            for (int i = 0; i < woundButtons.Length; i++)
            {
                // Button i stands for WoundType value i, so the array must follow the enum's
                // order; an empty list hides every button but leaves the panel shown.
                woundButtons[i].gameObject.SetActive(types.Contains((WoundType)i));
            }
        }

        public void HideWoundsPanel()
        {
            woundsPanel.SetActive(false);
        }

        public void ShowInstrumentButtonsByWound(WoundType type)
        {
            instrumentsPanel.SetActive(true);
            var woundInstruments = GameController.instrumentsByWound[type];
            for (int i = 0; i < instrumentButtons.Length; i++)
            {
                instrumentButtons[i].gameObject.SetActive(woundInstruments.Contains((InstrumentType)i));
                // Makes every button clickable again, hidden ones too, which undoes an earlier
                // DeactivateInstrumentsButtonExceptType.
                instrumentButtons[i].interactable = true;
            }
        }

        public void HideInstrumentsPanel()
        {
            instrumentsPanel.SetActive(false);
        }

        public void DeactivateInstrumentsButtonExceptType(InstrumentType type)
        {
            for (int i = 0; i < instrumentButtons.Length; i++)
            {
                // Only the button at the type's index stays clickable; which buttons are shown is
                // left as it was.
                instrumentButtons[i].interactable = i == (int)type;
            }
        }

        /// <summary>
        /// Shows the stock of each shop item; item names are InstrumentType names.
        /// </summary>
        public void UpdateInstrumentsCount()
        {
            foreach (var item in ItemManager.Instance.items)
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException for an item name
                // that matches no InstrumentType.
                var type = (InstrumentType)Enum.Parse(typeof(InstrumentType), item.name);
                // Each item must name an instrument that has a count Text; a missing PlayerPrefs
                // key shows as 0.
                instrumentCounts[(int)type].text = PlayerPrefs.GetInt(item.varHasItem).ToString();
            }
        }
    }
}
