/*
 * Loads the shop scene and checks skill-shop paging, upgrade purchases and their money events, the
 * level panel's pointer following, cloud balance loading and the consent flow. Slot reads skill
 * slots from the SkillsShopPanel found in the scene, and Logged captures console output around an
 * action. Tests that count events add a listener before acting and remove it afterwards, so later
 * tests do not see it.
 */
using System;
using System.IO;
using System.Linq;
using DralaNia;
using DralaNia.DravaVan;
using DralaNia.DravaVan.SkillsShop;
using Example;
using Game.Shop;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static SkillSlot Slot(int i)
    {
        return UnityEngine.Object.FindObjectOfType<SkillsShopPanel>().skillSlots[i];
    }

    static string Logged(Action act)
    {
        // Restoring in finally matters because Assert calls run inside the action and may throw.
        var old = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            System.Console.SetOut(old);
        }
        return log.ToString();
    }

    [Fact]
    public void ShopPagesThroughCharactersAndShowsSkills()
    {
        Player.Load("shop");
        var screen = Player.Show();
        // Page 0 has no Prev button, Knight's first skill costs 100 and the third skill offers no
        // Buy. Its level strip shows one active, two available and one disabled level.
        Assert.DoesNotContain("button ButtonPrev", screen);
        Assert.Contains("text CharacterName0: Knight", screen);
        Assert.Contains("text Skill0CostText: 100", screen);
        Assert.DoesNotContain("button Skill2Buy", screen);
        Assert.Equal(new[] { "active", "available", "available", "disabled" }, Slot(0).levelIndicators.Select(m => m.sprite.name));
        // Two Next presses reach the last page, Mage, which hides Next and every Buy button;
        // character slot 3 is inactive.
        Player.Press("ButtonNext");
        Player.Press("ButtonNext");
        screen = Player.Show();
        Assert.DoesNotContain("button ButtonNext", screen);
        Assert.Contains("text CharacterName2: Mage", screen);
        Assert.DoesNotContain("Buy", screen);
        Assert.Contains("text CurrentCharacterText: 1", screen);
        Assert.False(UnityEngine.Object.FindObjectOfType<SkillsShopPanel>().characterSlots[3].gameObject.activeSelf);
    }

    [Fact]
    public void UpgradePaysAndSavesOrFiresNoMoney()
    {
        int noMoney = 0;
        Action onNoMoney = () => noMoney++;
        // The listener counts NO_MONEY events; it is added before the load and removed before the
        // asserts.
        EventManager.AddEventListener(Events.NO_MONEY, onNoMoney);
        Player.Load("shop", "MONEY=120");
        // 120 minus the 100 cost leaves 20, the level rises to 2 and the next cost is 200. Twenty
        // cannot pay that, so the second press fires NO_MONEY once and leaves money unchanged.
        Player.Press("Skill0Buy");
        Assert.Equal(20f, PlayerPrefs.GetFloat("MONEY"));
        Assert.Equal(2, Slot(0).levelIndicators.Count(m => m.sprite.name == "active"));
        Assert.Contains("text Skill0CostText: 200", Player.Show());
        Player.Press("Skill0Buy");
        EventManager.RemoveEventListener(Events.NO_MONEY, onNoMoney);
        Assert.Equal(1, noMoney);
        Assert.Equal(20f, PlayerPrefs.GetFloat("MONEY"));
        Assert.Contains("text MoneyText: 20", Player.Show());
    }

    [Fact]
    public void LevelPanelFollowsPointerWithinBorders()
    {
        Player.Load("shop");
        // Following is turned on with the pointer at 0,0. The panel then tracks to x 300 within
        // one decimal place, is capped at 960 for a far pointer and stays put once turned off.
        Player.Move(0, 0);
        Player.Send("LevelPanel", "SetActiveSwipe", "true");
        Player.Move(300, 0);
        Player.Wait(2);
        var panel = UnityEngine.Object.FindObjectOfType<SwipePanelLevel>().transform;
        Assert.Equal(300f, panel.position.x, 1);
        Player.Move(5000, 0);
        Player.Wait(2);
        Assert.Equal(960f, panel.position.x);
        Player.Send("LevelPanel", "SetActiveSwipe", "false");
        Player.Move(-5000, 0);
        Player.Wait(1);
        Assert.Equal(960f, panel.position.x);
    }

    [Fact]
    public void CloudBookFillsShopAndVariablesAbsentSheetsLeaveThem()
    {
        // The loaded book fills the shop with three items and sets %DAILY_BONUS% to 25. A message
        // naming an absent book keeps the same list instance and the overwritten value 3.
        Player.Load("shop");
        Assert.Equal(new[] { "Forceps", "Needle", "Syringe" }, ShopManager.Instance.items.Select(i => i.id));
        Assert.Equal(25, Variables.Instance.GetInt("%DAILY_BONUS%"));
        var items = ShopManager.Instance.items;
        Variables.Instance.SetVariable("%DAILY_BONUS%", 3);
        Player.Send("BalanceLoader", "OnBookLoaded", "nobook");
        Assert.Same(items, ShopManager.Instance.items);
        Assert.Equal(3, Variables.Instance.GetInt("%DAILY_BONUS%"));
    }

    [Fact]
    public void ConsentAsksOnceAndInitsOnlyOnAgree()
    {
        // Disagreeing skips the SDK init, and the prompt does not return; a fresh load with Agree
        // builds the client and stores FirstTimeStarted=1.
        var log = Logged(() =>
        {
            Player.Load("shop");
            Assert.Contains("button Disagree", Player.Show());
            Player.Press("Disagree");
        });
        Assert.DoesNotContain("Databove init", log);
        Assert.DoesNotContain("button Agree", Player.Show());
        log = Logged(() =>
        {
            Player.Load("shop");
            Player.Press("Agree");
        });
        Assert.Contains("instantcoffee.Builder.build", log);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeStarted"));
        // With both prefs set no prompt shows and init succeeds; an SDK component on an object
        // without its panel logs the null panel within a frame and skips init.
        log = Logged(() => Player.Load("shop", "FirstTimeStarted=1", "DataboveAllowed=1"));
        Assert.DoesNotContain("button Agree", Player.Show());
        Assert.Contains("Databove init success", log);
        log = Logged(() =>
        {
            new GameObject("NoPanel").AddComponent<DataboveSdk>();
            Player.Wait(Player.FrameSeconds);
        });
        Assert.Contains("Databove Sdk panel is Null", log);
        Assert.DoesNotContain("Databove init", log);
    }

    [Fact]
    public void StoredPageIsClampedAndPagingStopsAtEnds()
    {
        Player.Load("shop");
        // With nothing stored, the page index is saved as 0. A stored 7 is clamped to the last
        // page, 2, and NextPage there stays at 2.
        Assert.Equal(0, PlayerPrefs.GetInt("skillsShopPageIndex", -1));
        Player.Load("shop", "skillsShopPageIndex=7");
        var panel = UnityEngine.Object.FindObjectOfType<SkillsShopPanel>();
        Assert.Equal(2, panel.pageIndex);
        panel.NextPage();
        Assert.Equal(2, panel.pageIndex);
        Assert.Contains("text CharacterName2: Mage", Player.Show());
    }

    [Fact]
    public void UpgradeAtLastLevelPaysNothing()
    {
        // Two upgrades reach the last level, 3, which removes the Buy button and cost text. A
        // direct Upgrade then raises no BUY event and charges nothing, leaving 1000 - 100 - 200 =
        // 700.
        Player.Load("shop", "MONEY=1000");
        Player.Press("Skill0Buy");
        Player.Press("Skill0Buy");
        Assert.DoesNotContain("Skill0Buy", Player.Show());
        Assert.DoesNotContain("Skill0CostText", Player.Show());
        int bought = 0;
        Action onBuy = () => bought++;
        EventManager.AddEventListener(Events.BUY, onBuy);
        Slot(0).Upgrade();
        EventManager.RemoveEventListener(Events.BUY, onBuy);
        Assert.Equal(0, bought);
        Assert.Equal(700f, PlayerPrefs.GetFloat("MONEY"));
        Assert.Equal(3, Slot(0).levelIndicators.Count(m => m.sprite.name == "active"));
    }
}
