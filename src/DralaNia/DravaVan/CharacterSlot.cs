/*
 * A shop page that holds one character's balance and shows its name.
 */
using Assets._Scripts.MainMenu;
using UnityEngine;

namespace DralaNia.DravaVan
{
    /// <summary>
    /// One character page of the skills shop.
    /// </summary>
    public class CharacterSlot : MonoBehaviour
    {
        public bool isBought;
        public LocalizedText nameText;
        private CharacterBalance character;

        public void SetCharacterBalance(CharacterBalance characterBalance)
        {
            character = characterBalance;
        }

        public void Show()
        {
            // SetCharacterBalance must run first, or character is null here. A name wrapped in %
            // would be read as a variable.
            nameText.TextKey = character.characterName;
        }
    }
}
