/*
 * Builds the shop scene in code and returns the step that ends its loading. It adds the singletons
 * that other code finds by type and fills GameBalance with three characters and three skill cost
 * lists. It then lays out the canvas: the variable texts, a skills shop panel with four character
 * slots and three skill slots, a level panel and the data consent panel. Last it puts the
 * shop_items and vars CSV files into the cloud book, so they are already there when the returned
 * action announces CLOUD_LOADED.
 */
using System.Collections.Generic;
using System.IO;
using Assets._Scripts.MainMenu;
using DralaNia;
using DralaNia.DravaVan;
using DralaNia.DravaVan.SkillsShop;
using Game.Shop;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Scene `shop`: skills shop, level panel, data consent, balance loader and the cloud book.
    public static class ShopScene
    {
        public static System.Action Build()
        {
            // Variables must exist before a LocalizedText with a %NAME% key updates, because its
            // Show reads Variables.Instance.
            new GameObject("Variables").AddComponent<Variables>();
            new GameObject("ShopManager").AddComponent<ShopManager>();
            new GameObject("BalanceLoader").AddComponent<BalanceLoader>();

            var balance = new GameObject("GameBalance").AddComponent<GameBalance>();
            // Levels stay within 0 to 3 because Skill gives every skill a maxLevel of 3; the
            // Archer has only two skills.
            balance.characters.Add(Character("Knight", Skill("Strength", 1), Skill("Speed", 0), Skill("Armor", 3)));
            balance.characters.Add(Character("Archer", Skill("Aim", 2), Skill("Speed", 0)));
            balance.characters.Add(Character("Mage", Skill("Fire", 0), Skill("Ice", 1), Skill("Heal", 0)));
            // Three cost lists, each with three entries.
            balance.skills.Add(new SkillBalance { costs = new List<int> { 50, 100, 200 } });
            balance.skills.Add(new SkillBalance { costs = new List<int> { 30, 60, 120 } });
            balance.skills.Add(new SkillBalance { costs = new List<int> { 80, 160, 320 } });

            var canvas = Kit.Obj("Canvas").transform;
            // %MONEY% shows the MONEY value, read again every frame; while neither memory nor
            // PlayerPrefs holds it, the text shows 0.
            Loc("MoneyText", canvas, "%MONEY%");
            Loc("BonusText", canvas, "%DAILY_BONUS%");
            Loc("CurrentCharacterText", canvas, "%CURRENT_CHARACTER%");

            var panel = Kit.Obj("SkillsShopPanel", canvas).AddComponent<SkillsShopPanel>();
            panel.buttonPrev = Kit.Btn("ButtonPrev", panel.transform, panel.PrevPage).gameObject;
            panel.buttonNext = Kit.Btn("ButtonNext", panel.transform, panel.NextPage).gameObject;
            // The 4th slot waits for a 4th character: hidden in the scene.
            panel.characterSlots = new CharacterSlot[4];
            for (int i = 0; i < 4; i++)
            {
                var slot = Kit.Obj("Character" + i, panel.transform, i < 3).AddComponent<CharacterSlot>();
                // Slots 0 and 1 start bought; slot 2 and the hidden slot 3 do not.
                slot.isBought = i < 2;
                // An empty key shows empty text until CharacterSlot.Show puts the character's name
                // in.
                slot.nameText = Loc("CharacterName" + i, slot.transform, "");
                panel.characterSlots[i] = slot;
            }
            panel.skillSlots = new SkillSlot[3];
            for (int i = 0; i < 3; i++)
            {
                var skill = Kit.Obj("Skill" + i, panel.transform).AddComponent<SkillSlot>();
                skill.activeLevel = new Sprite("active");
                skill.availableLevel = new Sprite("available");
                skill.disabledLevel = new Sprite("disabled");
                skill.levelIndicators = new Image[4];
                for (int j = 0; j < 4; j++)
                {
                    skill.levelIndicators[j] = Kit.Obj("Skill" + i + "Level" + j, skill.transform).AddComponent<Image>();
                }
                skill.descriptionText = Loc("Skill" + i + "Name", skill.transform, "");
                skill.costObject = Kit.Obj("Skill" + i + "Cost", skill.transform);
                skill.costText = Loc("Skill" + i + "CostText", skill.costObject.transform, "");
                skill.buyButton = Kit.Btn("Skill" + i + "Buy", skill.transform, skill.Upgrade).gameObject;
                panel.skillSlots[i] = skill;
            }

            // Dragged through send LevelPanel SetActiveSwipe true|false, as its pointer events do.
            var level = Kit.Obj("LevelPanel", canvas).AddComponent<SwipePanelLevel>();
            level.leftBorderX = -960;
            level.speed = 10;

            var databove = Kit.Obj("Databove").AddComponent<DataboveSdk>();
            var consent = Kit.Obj("DatabovePanel", canvas, false);
            // Both buttons go to ButtonDatabove and differ only in the flag they pass.
            Kit.Btn("Agree", consent.transform, () => databove.ButtonDatabove(true));
            Kit.Btn("Disagree", consent.transform, () => databove.ButtonDatabove(false));
            Kit.Set(databove, "databovePanel", consent);

            foreach (var sheet in new[] { "shop_items", "vars" })
            {
                // Each sheet comes from Data/<sheet>.csv under the app's base directory; a missing
                // file throws FileNotFoundException and stops the build.
                var csv = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", sheet + ".csv"));
                // Stored under the book id from CloudSettings, so readers must ask for this book
                // and sheet name.
                CloudSheetReader.SetSheet(CloudSettings.CloudBalanceId, sheet, csv);
            }
            // The book has arrived, as the app announces it.
            return () => EventManager.TriggerEvent(EventNames.CLOUD_LOADED);
        }

        static CharacterBalance Character(string name, params CharacterSkill[] skills)
        {
            // The params array is copied into a new list.
            return new CharacterBalance { characterName = name, skills = new List<CharacterSkill>(skills) };
        }

        static CharacterSkill Skill(string name, int level)
        {
            // Every skill gets a maxLevel of 3, which caps CharacterSkill.Upgrade.
            return new CharacterSkill { skillName = name, currentLevel = level, maxLevel = 3 };
        }

        static LocalizedText Loc(string name, Transform parent, string key)
        {
            // The LocalizedText goes on the Text's own GameObject because its Show finds the Text
            // with GetComponent.
            var text = Kit.Txt(name, parent).gameObject.AddComponent<LocalizedText>();
            // The key is passed by the name of the private textKey field, not through TextKey,
            // whose setter would also call Show at once.
            Kit.Set(text, "textKey", key);
            return text;
        }
    }
}
