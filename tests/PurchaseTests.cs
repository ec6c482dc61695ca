using System.Linq;
using AlneZo;
using UnityEngine;
using Xunit;
using Store = UnityEngine.Purchasing.StandIn;
using K = PhoenixDatabaseKey.DatabaseKey;

/// <summary>J7: the remove-ads purchase and its restore.</summary>
public class PurchaseTests
{
    /// <summary>
    /// The pop-up's text only, not the pop-up script.
    /// </summary>
    static string PopUp { get { return CustomPopUpScript.Instance.PopUpText.text; } }
    /// <summary>
    /// The HUD panel's own flag; it stays up while a purchase waits for the store.
    /// </summary>
    static bool Hud { get { return HudScript.Instance.HudPanel.activeSelf; } }

    [Fact]
    public void APaidPurchaseRemovesTheAds()
    {
        Host.Launch(online: true);
        Host.Press("RemoveAds");
        Assert.True(Hud);
        Assert.Equal(new[] { PlayerManagment.RemoveAdsAndroidPurchaseKey }, Store.Asked);

        // Paying hides the HUD, stores "false" for ads and "true" for the first purchase, and
        // destroys the banner.
        Store.Current.Pay();

        Assert.False(Hud);
        Assert.Equal("false", Host.Stored(K.KIsAdsShow));
        Assert.Equal("true", Host.Stored(K.KIsFirstPurchaseDone));
        Assert.False(PlayerManagment.IsAdsShow);
        Assert.True(GoogleAdsScript.bannerView.Destroyed);
        Assert.Equal("Adblock activated.", PopUp);
    }

    [Fact]
    public void AnUnpaidPurchaseLeavesTheAds()
    {
        Host.Launch(online: true);
        Host.Press("RemoveAds");
        // Without Pay, one frame is enough to hide the HUD; the ads value stays empty, which still
        // means ads are shown.
        Engine.Step();

        Assert.False(Hud);
        Assert.Equal(string.Empty, Host.Stored(K.KIsAdsShow));
        Assert.True(PlayerManagment.IsAdsShow);
    }

    [Fact]
    public void NoPurchaseWhenAlreadyBoughtOrOffline()
    {
        Host.Launch(online: true);
        // A stored "false" counts as already bought, so pressing again only reports it.
        DatabaseScript.SetData(K.KIsAdsShow, "false");
        Host.Press("RemoveAds");
        Assert.Equal("Adblock already activated.", PopUp);

        DatabaseScript.SetData(K.KIsAdsShow, string.Empty);
        // Offline, the internet pop-up shows and the store is never asked.
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Press("RemoveAds");
        Assert.Equal(PlayerManagment.InternetMessage, PopUp);
        Assert.Empty(Store.Asked);
    }

    [Fact]
    public void RestoreOnIOSBringsBackAPaidRemoveAds()
    {
        Host.Launch(RuntimePlatform.IPhonePlayer, online: true);
        Host.Press("RemoveAds");
        Store.Current.Pay();

        // Installed again: nothing stored, the store account keeps the purchase.
        string[] paid = Store.Paid.ToArray();
        Host.NewProcess();
        Store.Paid.UnionWith(paid);
        Host.Device(RuntimePlatform.IPhonePlayer, online: true);
        Host.Load(PlayerManagment.SceneNames.SplashScene);
        // After the reinstall nothing is stored, so only the restore can bring the purchase back.
        Assert.Equal(string.Empty, Host.Stored(K.KIsAdsShow));
        Host.Press("FacebookRestore");
        // One frame after pressing restore, the success text shows and ads are stored and set off.
        Engine.Step();

        Assert.Equal("Restore Successfully.", PopUp);
        Assert.Equal("false", Host.Stored(K.KIsAdsShow));
        Assert.False(PlayerManagment.IsAdsShow);
    }
}
