/*
 * Tests the pack purchase panel against the Android billing and Fibrum profile layers. It checks
 * which SKU each buy button uses, what a successful purchase saves, when the panel is hidden at
 * start, and which store prices it shows. FibrumAPI.Instance settings and store products are set
 * before OpenPackMenu, because the panel reads them when it starts.
 */
using System.Linq;
using Assets.FibrumAPI.Scripts;
using UnityEngine;
using Xunit;

public class PurchaseTests : EngineTest
{
    private PurchaseMenuManager OpenPackMenu(int packID = 2)
    {
        // The panel is added after the scene opens, and one frame runs its start, so it sees the
        // profile and store state set by the test.
        Engine.Open("level2_menu", () => Go("IAP").AddComponent<IAPManagerFibrum>());
        PurchaseMenuManager panel = Go("PurchaseMenu").AddComponent<PurchaseMenuManager>();
        panel.packID = packID;
        Engine.Frame();
        return panel;
    }

    private string Buy(string button, string sku)
    {
        GameObject.Find("IAP").SendMessage(button);
        Assert.Contains("FAIL. Unrecognized product: '" + sku + "'", output.ToString());
        AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(true, sku));
        return string.Concat(new[] { 2, 3, 4 }.Select(pack => PlayerPrefs.GetInt("bought_" + pack)));
    }

    /// <summary>
    /// A full profile uses the _dis SKU of each product, and buying all levels marks all three
    /// packs.
    /// </summary>
    [Theory]
    [InlineData("BuyLevel2", false, "level2", "100")]
    [InlineData("BuyLevel2", true, "level2_dis", "100")]
    [InlineData("BuyLevel3", false, "level3", "010")]
    [InlineData("BuyLevel3", true, "level3_dis", "010")]
    [InlineData("BuyLevel4", false, "level4", "001")]
    [InlineData("BuyLevel4", true, "level4_dis", "001")]
    [InlineData("BuyAllLevels", false, "all_levels", "111")]
    [InlineData("BuyAllLevels", true, "all_levels_dis", "111")]
    public void BuyingByNameFailsUnpaidAndASuccessForTheSkuOfTheProfileSavesThePackAndClosesThePanel(string button, bool fullProfile, string sku, string bought)
    {
        FibrumAPI.Instance.FullProfile = fullProfile;
        PurchaseMenuManager panel = OpenPackMenu();
        Assert.Equal(bought, Buy(button, sku));
        Assert.False(panel.gameObject.activeSelf);
    }

    // as coded, all_levels owns even an unknown pack
    [Theory]
    [InlineData("level3", 3, false)]
    [InlineData("level3_dis", 3, false)]
    [InlineData("level2", 3, true)]
    [InlineData("all_levels_dis", 4, false)]
    [InlineData("level4", 5, true)]
    [InlineData("all_levels", 5, false)]
    public void PanelIsHiddenAtStartOnlyForAnOwnedPack(string owned, int packID, bool shown)
    {
        // Owning another pack's product (level2 for pack 3, level4 for pack 5) leaves the panel
        // shown. An owned _dis SKU counts as the pack's own product.
        FibrumAPI.Instance.ownedProducts.Add(owned);
        Assert.Equal(shown, OpenPackMenu(packID).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, 3, "$1", "$5")]
    [InlineData(true, 3, "$0.5", "")]
    [InlineData(false, 4, "", "$5")]
    public void PanelShowsTheStorePricesOfTheProfile(bool fullProfile, int packID, string thisPrice, string allPrice)
    {
        FibrumAPI.Instance.FullProfile = fullProfile;
        // There is no all_levels_dis or level4 product, so those prices come out empty. The
        // currency code comes from the level3 product.
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Products.AddRange(new[] {
            new GoogleProductTemplate { SKU = "level3", LocalizedPrice = "$1", PriceCurrencyCode = "USD" },
            new GoogleProductTemplate { SKU = "level3_dis", LocalizedPrice = "$0.5" },
            new GoogleProductTemplate { SKU = "all_levels", LocalizedPrice = "$5" } });
        PurchaseMenuManager panel = OpenPackMenu(packID);
        Go("Localization").AddComponent<LocalizationManager>();
        PurchaseMenuLocalization texts = panel.gameObject.AddComponent<PurchaseMenuLocalization>();
        texts.purchaseMenuManager = panel;
        texts.title = texts.allBuyText = texts.thisBuyText = Label("Title");
        texts.thisLevelTextWithPrice = Label("This");
        texts.allLevelTextWithPrice = Label("All");
        // 0.04 s lets the localizer write the price labels.
        Engine.Run(0.04f);
        Assert.EndsWith(" " + thisPrice, texts.thisLevelTextWithPrice.text);
        Assert.EndsWith(" " + allPrice, texts.allLevelTextWithPrice.text);
        Assert.Equal("USD", IAPManagerFibrum.Instance.GetLanguage());
    }
}
