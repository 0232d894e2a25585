/*
 * Runs a paged character shop. Start restores the saved page and current-character variable, binds
 * each character slot to its GameBalance entry, cuts the page count down to the number of
 * characters, then calls Show. Show makes only the current page's character slot visible, fills
 * the skill slots from that character's skill list and saves the page to PlayerPrefs. PrevPage,
 * NextPage and each BUY event rerun Show, so a purchase redraws the page with its new bought
 * state.
 */
using System.Collections.Generic;
using Assets._Scripts.MainMenu;
using DralaNia;
using DralaNia.DravaVan;
using UnityEngine;

namespace DralaNia.DravaVan.SkillsShop
{
    public class SkillsShopPanel : MonoBehaviour
    {
        public int pagesTotal = 4;
        public GameObject buttonPrev;
        public GameObject buttonNext;
        public int pageIndex;
        /// <summary>
        /// PlayerPrefs key that keeps the last viewed page between sessions.
        /// </summary>
        private string varPageIndex = "skillsShopPageIndex";
        public string varCurrentCharacter = "%CURRENT_CHARACTER%";
        public SkillSlot[] skillSlots;
        public CharacterSlot[] characterSlots;

        private void Start()
        {
            Variables.Instance.LoadVariable(varCurrentCharacter);
            
            // If no current character was ever saved, it starts at index 0.
            if (!Variables.Instance.HasVariable(varCurrentCharacter))
            {
                Variables.Instance.SaveVariable(varCurrentCharacter, 0f);
            }

            if (!PlayerPrefs.HasKey(varPageIndex))
            {
                PlayerPrefs.SetInt(varPageIndex, this.pageIndex);
            }
            
            else
            {
                // A stored index is clamped to the configured page range, so a saved 7 with four
                // pages becomes 3. It is clamped again below, once the character count is known.
                pageIndex = Mathf.Clamp(PlayerPrefs.GetInt(varPageIndex), 0, pagesTotal - 1);
            }
            // The loop walks the configured page count, not the character count. With four pages
            // and two characters, slots 2 and 3 are hidden.
            for (int i = 0; i < pagesTotal; i++)
            {
                if (i < GameBalance.Instance.characters.Count)
                {
                    characterSlots[i].SetCharacterBalance(GameBalance.Instance.characters[i]);
                }
                else
                {
                    characterSlots[i].gameObject.SetActive(false);
                }
            }
            // Paging stops at the last character in GameBalance, so a hidden slot is never shown.
            pagesTotal = Mathf.Min(pagesTotal, GameBalance.Instance.characters.Count);
            pageIndex = Mathf.Clamp(pageIndex, 0, pagesTotal - 1);
            Show();
        }

        public void Show()
        {
            buttonPrev.SetActive(pageIndex > 0);
            buttonNext.SetActive(pageIndex < pagesTotal - 1);
            // Saving here makes every page change persist, including changes made with the
            // buttons.
            PlayerPrefs.SetInt(varPageIndex, pageIndex);

            for (int i = 0; i < pagesTotal; i++)
            {
                if (i == pageIndex)
                {
                    characterSlots[i].Show();
                    // Only a bought character becomes the current character. Paging to an unbought
                    // one keeps the earlier choice.
                    if (characterSlots[i].isBought)
                    {
                        Variables.Instance.SetVariable(varCurrentCharacter, i);
                    }
                    characterSlots[i].gameObject.SetActive(true);
                    for (int j = 0; j < skillSlots.Length; j++)
                    { 
                        List<CharacterSkill> source = GameBalance.Instance.characters[i].skills;
                        if (j < source.Count)
                        {
                            skillSlots[j].gameObject.SetActive(true);
                            // The bought flag is passed along, so an unbought character's skills
                            // appear without buy controls.
                            skillSlots[j].ShowSkill(source[j], j, characterSlots[i].isBought);
                        }
                        else
                        {
                            skillSlots[j].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    characterSlots[i].gameObject.SetActive(false);
                }
            }
        }
        private void OnEnable()
        {
            // The panel listens only while enabled, so a disabled panel does not redraw on
            // purchases. OnDisable removes the same delegate.
            EventManager.AddEventListener(Events.BUY, Show);
        }

        private void OnDisable()
        {
            EventManager.RemoveEventListener(Events.BUY, Show);
        }

        public void PrevPage()
        {
            pageIndex = Mathf.Clamp(pageIndex - 1, 0, pagesTotal - 1);
            Show();
        }

        public void NextPage()
        {
            pageIndex = Mathf.Clamp(pageIndex + 1, 0, pagesTotal - 1);
            Show();
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
