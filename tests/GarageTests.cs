/*
 * Drives a Garage through text commands and checks its screen dump, its item container, saved
 * values and emitted sounds. Each test sets any saved unlocks or coins before the customization
 * menu opens, so the item list is built with them. Then it issues menu, tab, item, wait, checkout
 * and confirm commands in player order. Item indexes are the container's child order.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    private static void Shows(Garage g, string text) => Assert.Contains(text, g.Screen());

    private static Transform Item(Garage g, int index) => g.container.transform.GetChild(index);

    private static string Cost(Garage g, int index) => Item(g, index).Find("CoinTextImageHolder/CostText").GetComponent<Text>().text;

    /// <summary>
    /// In these tests an item counts as unlocked when this holder is inactive.
    /// </summary>
    private static bool CoinsShown(Garage g, int index) => Item(g, index).Find("CoinTextImageHolder").gameObject.activeSelf;

    [Fact]
    public void OpeningThePanelPricesLockedColoursAndAddsTheLockedVehicle()
    {
        Garage g = Play.Garage(1);
        // Marks item 2 of tab 0 of vehicle 1 unlocked before the menu opens, so that button is
        // built without its coin display.
        SaveManager.SaveUnlockValue("Vehicle1Customization-0--2", 1);
        g.Command("menu CustomizationMenu");
        Assert.Equal(5, g.container.transform.childCount);
        Assert.Equal("500", Cost(g, 1));
        Assert.False(CoinsShown(g, 2));
        Assert.Equal(new Color(0, 0, 1, 1), Item(g, 3).Find("ImageContainer").GetComponent<Image>().color);
        // With no item picked, the cart already holds 20,000 for the still locked vehicle.
        Shows(g, "ShoppingCart/Price: 20,000");
        Shows(g, "RightButton/Text: BUY");
    }

    [Fact]
    public void MenusAreShownByNameAndTheOthersHidden()
    {
        Garage g = Play.Garage();
        Shows(g, "VehicleMenu/Title: GARAGE");
        g.Command("menu CustomizationMenu");
        Assert.DoesNotContain("VehicleMenu", g.Screen());
        g.Command("menu VehicleMenu");
        Assert.DoesNotContain("CustomizationMenu", g.Screen());
    }

    [Fact]
    public void ATabSizesItsButtonsAndShowsItsCameraUnderTheFade()
    {
        Garage g = Play.Customize();
        g.Command("tab 3");
        Assert.Equal("Rim1", Item(g, 1).Find("ImageContainer/RimImage").GetComponent<Image>().sprite.name);
        RectTransform container = (RectTransform)g.container.transform;
        // Three rim buttons 170 wide with 10 between them give 3 × 180 − 10 = 530, because the
        // last button has no gap after it.
        Assert.Equal(3 * (170 + 10) - 10, container.sizeDelta.x);
        Assert.Equal(-265, container.anchoredPosition.y);
        // The camera stays on Camera0 right after the switch. It shows Camera3 by 0.2 s under a
        // mostly opaque fade, which is clear 0.5 s later.
        Shows(g, "camera: Camera0");
        g.Command("wait 0.2");
        Shows(g, "camera: Camera3");
        Assert.True(g.fade.color.a > 0.5f);
        g.Command("wait 0.5");
        Assert.Equal(0, g.fade.color.a);
    }

    [Theory]
    [InlineData(0, "paint", "ColorButton", "2,500")]
    [InlineData(1, "decalInstall", "DecalButton", "2,000")]
    [InlineData(2, "decalInstall", "DecalButton", "1,800")]
    [InlineData(3, "wheelChange", "RimButton", "3,000")]
    [InlineData(4, "paint", "ColorButton", "300")]
    [InlineData(5, "paint", "ColorButton", "250")]
    [InlineData(9, "paint", "ColorButton", "2,500")]
    public void EachTabPlaysItsSoundAndBuildsItsButtons(int tab, string sound, string button, string lastCost)
    {
        Garage g = Play.Customize();
        g.Command("tab 1");
        // Only the sound from this one tab switch is checked. Tab 9 is expected to act like tab 0.
        Assert.Contains("sound: " + sound, Play.Heard(() => g.Command("tab " + tab)));
        Assert.Equal(button + "(Clone)", Item(g, 0).name);
        Assert.Equal(lastCost, Cost(g, g.container.transform.childCount - 1));
    }

    [Fact]
    public void PickingAnItemPreviewsItAndReplacesThatSlotsPrice()
    {
        Garage g = Play.Customize();
        g.Command("tab 2");
        Assert.Contains("sound: clickEffect", Play.Heard(() => g.Command("item 2")));
        Shows(g, "doors Door2/Door2Reverse");
        Shows(g, "ShoppingCart/Price: 1,100");
        Shows(g, "RightButton/Text: BUY");
        // Picking item 3 twice replaces the slot's 1,100 with 1,800 once and does not add it.
        g.Command("item 3");
        g.Command("item 3");
        Shows(g, "doors Door3/Door3Reverse");
        Shows(g, "ShoppingCart/Price: 1,800");
        // Item 0 costs nothing, so the cart drops to 0 and the button turns from BUY to SAVE.
        g.Command("item 0");
        Shows(g, "ShoppingCart/Price: 0");
        Shows(g, "RightButton/Text: SAVE");
    }

    [Fact]
    public void SavingAZeroTotalKeepsOnlyUnlockedChoicesAndLeaves()
    {
        Garage g = Play.Garage();
        SaveManager.SaveUnlockValue("Vehicle0Customization-4--3", 1);
        g.Command("menu CustomizationMenu");
        g.Command("tab 4");
        g.Command("wait 0.3");
        g.Command("item 3");
        g.Command("tab 5");
        g.Command("item 1");
        Shows(g, "RightButton/Text: SAVE");
        // A zero total saves directly. Tab 4 keeps the unlocked 3, tab 5 stays 0, and the garage
        // returns to the vehicle menu.
        g.Command("checkout");
        Assert.Equal(3, SaveManager.GetCustomizationItem("Vehicle0", 4));
        Assert.Equal(0, SaveManager.GetCustomizationItem("Vehicle0", 5));
        Shows(g, "VehicleMenu/Title: GARAGE");
        Shows(g, "camera: Camera0");
    }

    [Fact]
    public void BuyingChargesUnlocksLogsAndSavesTheLook()
    {
        Garage g = Play.Customize(1);
        SaveManager.SaveCoins(50000);
        g.Command("tab 3");
        g.Command("item 2");
        g.Command("checkout");
        // The basket sums the locked vehicle and the rim: 20,000 + 3,000 = 23,000.
        Shows(g, "PopUp/BasketText: Vehicle 1: 20,000 | Rims: 3,000 | Total: 23,000");
        string heard = Play.Heard(() => g.Command("confirm"));
        Assert.Contains("analytics: In-Game Store / Vehicle Purchase / Vehicle 1 / 20000", heard);
        Assert.Contains("analytics: In-Game Store / Vehicle 1 Modification / Cust-3--2 / 3000", heard);
        // 50,000 − 23,000 leaves 27,000. The current paint, item 0 of tab 0, becomes unlocked, and
        // only tab 3's purchase count rises.
        Assert.Equal(27000, SaveManager.GetCoins());
        Assert.False(g.vehicles.isVehicleLocked());
        Assert.Equal(1, SaveManager.GetUnlockValue("Vehicle1Customization-0--0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle1CustCount3"));
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle1CustCount0"));
        Assert.False(CoinsShown(g, 2));
        Assert.DoesNotContain("PopUp", g.Screen());
        Shows(g, "ShoppingCart/Price: 0");

        // A new start shows the bought look, and the vehicle, now unlocked, adds no price.
        g = new Garage();
        g.Frame();
        Shows(g, "Vehicle1: paint #FFFFFF, hood Hood0, doors Door0/Door0Reverse, rim 2");
        g.Command("menu CustomizationMenu");
        Shows(g, "ShoppingCart/Price: 0");
    }

    [Fact]
    public void AConfirmationForAnotherMenuBuysNothing()
    {
        Garage g = Play.Customize(1);
        g.Command("tab 3");
        g.Command("item 2");
        // Called with 1 directly, the purchase moves no coins, keeps the vehicle locked and leaves
        // the cart at 23,000.
        g.customization.BuyCustomizationItem(1);
        Assert.Equal(0, SaveManager.GetCoins());
        Assert.True(g.vehicles.isVehicleLocked());
        Shows(g, "ShoppingCart/Price: 23,000");
    }

    [Fact]
    public void GoingBackWithoutSavingPutsTheSavedLookBack()
    {
        Garage g = Play.Customize();
        g.Command("tab 1");
        g.Command("wait 0.3");
        g.Command("item 3");
        Shows(g, "hood Hood3");
        // Back drops the unsaved Hood3 preview and restores the saved look, camera and menu.
        g.Command("back");
        Shows(g, "hood Hood0");
        Shows(g, "camera: Camera0");
        Shows(g, "VehicleMenu/Title: GARAGE");
    }

    [Fact]
    public void TheArrowsShowOneVehicleAtATimeAndKeepTheChoice()
    {
        Garage g = Play.Garage();
        // Stepping −1 from vehicle 0 shows only vehicle 1 and saves it as selected. Stepping 1
        // brings vehicle 0 back.
        g.Command("vehicle -1");
        Assert.False(g.vehicles.vehicles[0].activeSelf);
        Assert.True(g.vehicles.vehicles[1].activeSelf);
        Assert.Equal(1, SaveManager.GetSelectedVehicle());
        g.Command("vehicle 1");
        Assert.True(g.vehicles.vehicles[0].activeSelf);
        Assert.Equal(0, SaveManager.GetSelectedVehicle());
    }
}
