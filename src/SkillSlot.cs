/*
 * Displays one character skill as a row of level indicators with an optional buy control.
 * ShowSkill binds the slot to a skill and to the GameBalance skill entry at the same index, then
 * UpdateLevels draws the indicators and publishes the next level's cost through a variable.
 * Upgrade spends money on that cost, raises the skill level and fires BUY, which the shop panel
 * uses to redraw.
 */
using Assets._Scripts.MainMenu;
using DralaNia;
using DralaNia.DravaVan;
using UnityEngine;
using UnityEngine.UI;

public class SkillSlot : MonoBehaviour
{
    public Sprite activeLevel;
    public Sprite availableLevel;
    public Sprite disabledLevel;
    public Image[] levelIndicators;
    public LocalizedText descriptionText;
    public LocalizedText costText;
    public GameObject buyButton;
    public GameObject costObject;
    private CharacterSkill skill;
    private SkillBalance balance;
    private string varCost;
    private string varDescription;
    private bool upgradeable;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowSkill(CharacterSkill characterSkill, int index, bool canUpgrade)
    {
        upgradeable = canUpgrade;
        this.skill = characterSkill;
        this.balance = GameBalance.Instance.skills[index];
        // The key includes the slot index, so each slot writes its own variable. Index 2, for
        // example, uses %SKILL_COST_2%.
        this.varCost = "%SKILL_COST_" + index + "%";
        this.varDescription = this.skill.skillName;
        this.descriptionText.TextKey = this.varDescription;
        this.UpdateLevels();
    }

    private void UpdateLevels()
    {
        buyButton.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
        costObject.SetActive(skill.currentLevel < skill.maxLevel && upgradeable);
        if (skill.currentLevel < skill.maxLevel)
        {
            // costs is read at the current level, so it needs an entry for each level below
            // maxLevel. At max level, no cost is set.
            Variables.Instance.SetVariable(varCost, balance.costs[skill.currentLevel]);
            costText.TextKey = varCost;
        }
        // With currentLevel 2, maxLevel 4 and five indicators, indicators 0-1 are active, 2-3 are
        // available and 4 is disabled.
        for (int i = 0; i < levelIndicators.Length; i++)
        {
            if (i < this.skill.currentLevel)
            {
                levelIndicators[i].sprite = activeLevel;
            }
            else if (i < this.skill.maxLevel)
            {
                levelIndicators[i].sprite = availableLevel;
            }
            else
            {
                levelIndicators[i].sprite = disabledLevel;
            }
        }
    }

    public void Upgrade()
    {
        if (skill.currentLevel < skill.maxLevel)
        {
            var money = Variables.Instance.GetInt("%MONEY%");
            var cost = balance.costs[this.skill.currentLevel];
            
            // Money equal to the cost is enough. Otherwise NO_MONEY fires and nothing is spent.
            if (money >= cost)
            {
                Variables.Instance.SaveVariable("%MONEY%", money - cost);
                skill.Upgrade();
                EventManager.TriggerEvent(Events.BUY);
            }
            else
            {
                EventManager.TriggerEvent(Events.NO_MONEY);
            }
        }
        // The indicators are redrawn on every call, even when nothing was bought.
        this.UpdateLevels();
    }
}
