/*
 * Drives the store end to end by writing a space-separated saved game, opening the store with a
 * scene name, a starting tab index and optional extra words, then clicking named objects through
 * Host. Checks then read visible text, the save file, PlayerPrefs and static window flags. Every
 * test starts with Open, which overwrites the shared PlayerPrefs.txt. In these tests, tab 0 shows
 * the crystal packs, 1 Chests, 2 Heroes and 3 Mercenaries.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test writes its own saved game, opens the store as the example does and clicks through the
// host stand-in.
public class StoreTests
{
    /// <summary>
    /// Each space becomes a newline, so "playerGems=0 heroeLvl2=1" is written as two lines. The
    /// extra frame lets the store run its first update before anything is checked.
    /// </summary>
    static UIStoreMenu Open(string save, params string[] args)
    {
        File.WriteAllText("PlayerPrefs.txt", save.Replace(' ', '\n'));
        UIStoreMenu store = Example.Open(args);
        Host.Frame();
        return store;
    }

    /// <summary>
    /// The frame after each click makes the resulting sound, panel swap or window change visible to
    /// the next check.
    /// </summary>
    static void Click(string name)
    {
        Host.Click(name);
        Host.Frame();
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so Shown is false for both hidden and destroyed
    /// objects.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Throws if the object is missing or inactive, so each TextOf call also checks that the object
    /// is present.
    /// </summary>
    static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static Image Glow() => GameObject.Find("GlowSubtitle").GetComponent<Image>();

    static string Saved() => File.ReadAllText("PlayerPrefs.txt");

    [Fact]
    public void OpeningATabShowsItsTitleCrystalsAndPanel_HeroesTabOnlyOnceHero2IsOwned()
    {
        Open("playerGems=1500", "MainScene", "1");
        Assert.Equal("Chests", TextOf("Title"));
        Assert.Equal("Open chests for new cards", TextOf("Subtitle"));
        Assert.Equal("1,500", TextOf("Crystals"));
        Assert.False(GameObject.Find("TabChests").GetComponent<Button>().interactable);
        Assert.Equal("PanelsBin", GameObject.Find("PanelChests").transform.parent.name);
        Assert.False(Shown("TabHeroes"));
        Assert.False(Glow().enabled);

        // Owning hero 2 reveals the Heroes tab and turns on the subtitle glow.
        Open("playerGems=0 heroeLvl2=1", "MainScene", "0");
        Assert.True(Shown("TabHeroes"));
        // The glow animates each frame, so the alpha read one frame later must differ from this
        // one and stay at or above 0.5.
        float alpha = Glow().color.a;
        Host.Frame();
        Assert.True(Glow().enabled && Glow().color.a != alpha && Glow().color.a >= 0.5f);
    }

    [Fact]
    public void SwitchingTabsReplacesThePanel_TheShownTabDoesNothing()
    {
        UIStoreMenu store = Open("playerGems=0", "MainScene", "0");
        Click("TabMercenaries");
        Assert.Contains("sound: ClickDefault", Host.Log);
        Assert.Equal("Mercenaries", TextOf("Title"));
        Assert.False(Shown("PanelIAPs"));
        Assert.False(Glow().enabled);

        // The panel instance is kept to prove that re-selecting the current tab, index 3, plays no
        // sound and does not rebuild the panel.
        GameObject panel = GameObject.Find("PanelMercenaries");
        Host.Log.Clear();
        store.ButtonPanel(3);
        Assert.Empty(Host.Log);
        Assert.Same(panel, GameObject.Find("PanelMercenaries"));
    }

    [Fact]
    public void ClosingTheStoreClearsTheWindowFlagsAndShowsTheOffer()
    {
        Open("playerGems=0", "MainScene", "1");
        Click("Close");
        Assert.Contains("sound: ClickClose", Host.Log);
        Assert.False(Shown("CanvasStore"));
        Assert.False(Touch_Battle.IsWindowBigOpen || Touch_Map.IsWindowOpen);
        Assert.True(Shown("CanvasOffer"));
    }

    [Fact]
    public void EscapeClosesUnlessAConfirmationIsOpen_OfferOnlyInMainSceneWithNoSmallWindow()
    {
        // With 500 gems and ten completed levels, mercenary 0 opens its buy confirmation, and
        // Escape leaves the store open while that confirmation is up.
        Open("playerGems=500 levelsCompleted=10", "MainScene", "3");
        Click("Mercenary0");
        Host.Frame(KeyCode.Escape);
        Assert.True(Shown("CanvasStore"));
        Click("CloseBuy");
        Click("TabChests");
        Click("BuyBronzeChest");
        // After the chest purchase, Escape closes the store, but unlike the Close button in the
        // previous test it shows no offer.
        Host.Frame(KeyCode.Escape);
        Assert.False(Shown("CanvasStore"));
        Assert.False(Shown("CanvasOffer"));

        // In MapScene, Escape closes the store and no offer appears.
        Open("playerGems=0", "MapScene", "0");
        Host.Frame(KeyCode.Escape);
        Assert.False(Shown("CanvasStore") || Shown("CanvasOffer"));
    }

    [Fact]
    public void CrystalsTabShowsPricesAndRewards_BuyingAPackStaysUnpaid()
    {
        Open("playerGems=100", "MainScene", "0");
        Assert.Equal("Free", TextOf("BuyIAP0"));
        // Numbers get group separators, so 2600 reads 2,600, as 1500 read 1,500 earlier.
        Assert.Equal("2,600", TextOf("RewardIAP4"));
        Click("BuyIAP2");
        Assert.Contains("sound: ClickDefault", Host.Log);
        // The pack purchase is only logged: gems stay at 100 in both PlayerPrefs and the Crystals
        // label.
        Assert.Contains("billing stand-in: IAP 2 unpaid, nothing granted", Host.Log);
        Assert.Equal(100, PlayerPrefs.GetInt("playerGems"));
        Assert.Equal("100", TextOf("Crystals"));
    }

    [Fact]
    public void ChineseShowsThePackPricesInYuan()
    {
        Open("playerGems=0", "MapScene", "0", "Chinese");
        Assert.Equal("水晶", TextOf("Title"));
        // The Chinese prices replace all six labels, including pack 0, which otherwise reads Free.
        Assert.Equal(new[] { "6 元", "28 元", "58 元", "98 元", "288 元", "588 元" }, Enumerable.Range(0, 6).Select(i => TextOf("BuyIAP" + i)));
        Assert.Equal("730", TextOf("RewardIAP3"));
    }

    [Fact]
    public void BuyingAChestTakesItsPriceAndOpensIt()
    {
        Open("playerGems=600", "MainScene", "1");
        Assert.Equal("250", TextOf("BuySilverChest"));
        // 600 - 250 leaves 350, which is written to the save and shown in both the Crystals and
        // Gems labels.
        Click("BuySilverChest");
        Assert.Contains("playerGems=350", Saved());
        Assert.Equal("350", TextOf("Crystals"));
        Assert.Equal("350", TextOf("Gems"));
        Assert.True(Shown("SilverChest"));
    }

    [Fact]
    public void TooFewGemsSwitchToTheCrystalsTab()
    {
        Open("playerGems=100 heroeLvl2=1 levelsCompleted=16", "MainScene", "1");
        // With 100 gems, the gold chest, hero 1 and mercenary 1 each switch to the crystals tab
        // instead of opening a window.
        Click("BuyGoldChest");
        Assert.Equal("Crystals", TextOf("Title"));
        Click("TabHeroes");
        Click("Hero1");
        Click("Confirm");
        Assert.Equal("Crystals", TextOf("Title"));
        Click("TabMercenaries");
        Click("Mercenary1");
        Assert.Equal("Crystals", TextOf("Title"));
        Assert.False(Shown("GoldChest") || Shown("CanvasUnlockHero") || Shown("CanvasStoreBuyMercenary"));
        Assert.Equal(100, PlayerPrefs.GetInt("playerGems"));
    }

    [Fact]
    public void HeroesAreSortedByPriceWithTheFreeLabel_OwnedHeroesStaySilent()
    {
        Open("playerGems=500 heroeLvl3=1", "MainScene", "2");
        // The price labels come out in ascending order, with the zero price shown as Free.
        Assert.Equal(new[] { "Free", "150", "300" }, GameObject.Find("PanelHeroes").GetComponent<UIStoreHeroes>().textPriceHero.Select(t => t.text));
        Assert.True(Shown("OwnedHero3") && !Shown("LockedHero3"));
        // Clicking an owned hero plays no sound and opens no buy window.
        Click("Hero3");
        Assert.Empty(Host.Log);
        Assert.False(Shown("CanvasStoreBuyHero"));
    }

    [Fact]
    public void BuyingAHeroTakesThePriceSavesItAndUnlocksIt()
    {
        Open("playerGems=400 heroeLvl2=1", "MainScene", "2", "Attack");
        // 400 - 300 leaves 100, the hero is saved as heroeLvl1=1 and UnlockedHero shows its index.
        Click("Hero1");
        Assert.Equal("300", TextOf("PriceBuyHero"));
        Click("Confirm");
        Assert.Contains("playerGems=100", Saved());
        Assert.Contains("heroeLvl1=1", Saved());
        Assert.Equal("1", TextOf("UnlockedHero"));
        Assert.True(Shown("OwnedHero1"));
        // Because Attack was passed, the upgrade screen lists heroes 0 to 2 after the purchase.
        Assert.Equal("0 1 2", TextOf("UpgradeHeroes"));
        Assert.False(UIStoreMenu.IsSubWindowOpen);
    }

    [Fact]
    public void UpgradeScreenIsRefreshedOnlyOnAttackOrDefend_HeroesTabShownOnceHero2IsBought()
    {
        Open("playerGems=0", "MainScene", "2");
        // Hero 2 can be bought with no gems, and the upgrade label stays empty because neither
        // Attack nor Defend was passed.
        Click("Hero2");
        Click("Confirm");
        Assert.True(Shown("TabHeroes"));
        Assert.Equal("", TextOf("UpgradeHeroes"));
    }

    [Fact]
    public void TheTutorialLocksTheStoreToHero2UntilItIsBought()
    {
        // The tutorial word hides Close and the other tabs, and clicking any other hero only
        // changes the GlowHero alpha and plays a click.
        Open("playerGems=0", "MapScene", "2", "tutorial");
        Assert.False(Shown("Close") || Shown("TabCrystals") || Shown("TabMercenaries"));
        float alpha = GameObject.Find("GlowHero").GetComponent<Image>().color.a;
        Click("Hero3");
        Assert.NotEqual(alpha, GameObject.Find("GlowHero").GetComponent<Image>().color.a);
        Assert.Contains("sound: ClickDefault", Host.Log);
        Assert.False(Shown("CanvasStoreBuyHero"));
        // Escape is ignored while the tutorial lock is on.
        Host.Frame(KeyCode.Escape);
        Assert.True(Shown("CanvasStore"));

        // Buying hero 2 clears the tutorial flag and brings back Close and the tabs.
        Click("Hero2");
        Click("Confirm");
        Assert.False(UIStoreHeroes.IsUnlockingTutorial);
        Assert.True(Shown("Close") && Shown("TabCrystals") && Shown("OwnedHero2"));
        Assert.Equal("2", TextOf("Notifications"));
    }

    [Fact]
    public void MercenariesAreOwnedBuyableOrLocked_BuyingOneSavesItAndUnlocksIt()
    {
        Open("playerGems=300 levelsCompleted=10 mercenary2=1", "MapScene", "3");
        // At ten completed levels, mercenary 0 costs 200, while mercenary 1 shows the locked
        // sprite with its requirement, and clicking it is silent.
        Assert.True(Shown("OwnedMercenary2"));
        Assert.Equal("200", TextOf("PriceMercenary0"));
        Assert.Equal("MercenaryLocked", GameObject.Find("CardMercenary1").GetComponent<Image>().sprite.name);
        Assert.Equal("Requires empire completed 37.5%", TextOf("RequirementMercenary1"));
        Click("Mercenary1");
        Assert.Empty(Host.Log);

        // 300 - 200 leaves 100, which is saved along with mercenary0=1 and shown in the Gems
        // label.
        Click("Mercenary0");
        Click("Confirm");
        Assert.Contains("playerGems=100", Saved());
        Assert.Contains("mercenary0=1", Saved());
        Assert.Equal("0", TextOf("UnlockedMercenary"));
        Assert.True(Shown("OwnedMercenary0"));
        Assert.Equal("100", TextOf("Gems"));
        Assert.Equal("3", TextOf("Notifications"));
    }
}
