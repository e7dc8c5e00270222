/*
 * Drives the game only through GameHost's text commands and asserts on the static game state each
 * command leaves behind. Lobby points PlayerPrefs at a file, starts the host and runs one second.
 * Do sends one command, requires an empty reply, then runs one more second. Each test chains these
 * calls in a fixed order, so every assertion reads the state left by the command just before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UTNotifications;
using Xunit;

// The engine stand-in and the game's state are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Popups and options, purchases, ads, local data, localisation, reminders, from the start.
public class OutGameTests
{
    // A first run of a fresh install (its own PlayerPrefs file), up in the lobby.
    static LocalDataManager Lobby(string prefs = null)
    {
        // The variable is set before GameHost.Start so that the game started here uses this file.
        // Passing the same path again starts a new session on the saves left by the earlier one.
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        GameHost.Start();
        GameHost.Run(1f);
        return LocalDataManager.Instance;
    }

    static void Do(string command)
    {
        // An empty reply counts as success. Any other text fails the test at once and shows the
        // host's reply as the actual value.
        Assert.Equal("", GameHost.Command(command));
        GameHost.Run(1f);
    }

    [Fact]
    public void PopupQueueEscapeAndOptions()
    {
        Lobby();
        Do("send LobbyManager ClickCoinShop");
        // The coin shop click opens the starter pack in front of the coin shop. The first Escape
        // uncovers the coin shop and the second closes everything. A third Escape, with nothing
        // left open, brings up the options.
        Assert.Equal(POPUP_DEFINE.POPUP_STARTERPACK, POPUP_DEFINE.POPUP_STATE);
        Do("key Escape");
        Assert.Equal(POPUP_DEFINE.POPUP_COINSHOP, POPUP_DEFINE.POPUP_STATE);
        Do("key Escape");
        Assert.False(POPUP_DEFINE.IsDisplayed() || LobbyManager.Instance.PopupBlocker.activeSelf);
        Do("key Escape");
        Assert.Equal(POPUP_DEFINE.POPUP_INGAMEOPTION, POPUP_DEFINE.POPUP_STATE);
        // The options popup here is opened from the lobby, and in that case its retry button is
        // hidden.
        Assert.False(InGameOptionPopup.Instance.RetryObject.activeSelf);
        Do("send InGameOptionPopup OffBgm");
        Do("send InGameOptionPopup OffEffect");
        Assert.False(GameGlobalData.isBGM || GameGlobalData.isEffect);
        Do("send InGameOptionPopup QuitButton");
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void PurchasesGrantNothingUnpaidAndAllWhenPaid()
    {
        LocalDataManager data = Lobby();
        Do("send LobbyManager ClickCoinShop");
        InGameStarterPackPopup.Instance.BuyButton();
        // The loading overlay stays up until the purchase resolves. After one second, an unpaid
        // purchase leaves the fresh-install values in place: 60 coins, 3 punch guns and a
        // starter-pack flag of 0.
        Assert.True(LobbyManager.Instance.LoadingObject.activeSelf);
        GameHost.Run(1f);
        Assert.False(LobbyManager.Instance.LoadingObject.activeSelf);
        Assert.Equal(new[] { 60, 3, 0 }, new[] { data.myCoin, data.punchGunCount, data.GetStarterPackBuy() });
        // The next purchase is granted. The starter pack then gives 60 → 120 coins, 3 → 4 punch
        // guns, 4 of each other booster shown, and sets the flag to 1.
        UnityPurchasing.TestGrantNextPurchase();
        Do("send InGameStarterPackPopup BuyButton");
        Assert.Equal(new[] { 120, 4, 4, 4, 4, 1 }, new[] { data.myCoin, data.punchGunCount, data.dartCount, data.netGunCount, data.sandShovelCount, data.GetStarterPackBuy() });
        Do("key Escape");
        // Coin pack 2 unpaid leaves 120 coins. Paid, it adds 230 (120 → 350), and the overlay is
        // gone afterwards.
        Do("send InGameCoinShopPopup BuyCoin 2");
        Assert.Equal(120, data.GetMyMyCoin());
        UnityPurchasing.TestGrantNextPurchase();
        Do("send InGameCoinShopPopup BuyCoin 2");
        Assert.Equal(350, data.GetMyMyCoin());
        Assert.False(LobbyManager.Instance.LoadingObject.activeSelf);
    }

    [Fact]
    public void AdsShowNothingAndGiveNoReward()
    {
        LocalDataManager data = Lobby();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        List<int> interstitials = new List<int>();
        // Console output is captured so that "ShowInterstitial" lines can be counted. The finally
        // block restores it even when a command fails.
        Console.SetOut(log);
        try
        {
            foreach (string c in new[] { "send LobbyManager ClickAdButton", "scene GamePlay", "send InGameOptionPopup RetryButton",
                "send InGameOptionPopup RetryButton", "send InGameOptionPopup QuitButton" })
            {
                Do(c);
                // The split count minus one gives the running total of occurrences in the whole
                // log so far, not the count for this command alone.
                interstitials.Add(log.ToString().Split("ShowInterstitial").Length - 1);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        // Asked for on the 3rd play and on quitting a level; the rewarded ad gives nothing.
        Assert.Equal(new[] { 0, 0, 0, 1, 2 }, interstitials);
        Assert.Equal(GameGlobalData.LOBBY_SCENE, GameGlobalData.CURRENT_SCENE);
        // The coins are still the starting 60, so the ad button added nothing.
        Assert.Equal(60, data.myCoin);
    }

    [Fact]
    public void LocalDataPersistsAcrossRuns()
    {
        string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Lobby(prefs);
        Do("send LobbyManager ClickOption");
        Do("send InGameOptionPopup OffBgm");
        // The second session opens with the daily reward, a booster saved at once.
        Func<LocalDataManager, int> boosters = d => d.punchGunCount + d.sandShovelCount + d.dartCount + d.netGunCount + d.scissorCount;
        // The third session reads the same 16 and opens on the starter pack instead. So the daily
        // reward is neither granted nor shown twice.
        Assert.Equal(16, boosters(Lobby(prefs)));
        Assert.Equal(POPUP_DEFINE.POPUP_DAILYTUTORIAL, POPUP_DEFINE.POPUP_STATE);
        Assert.False(GameGlobalData.isBGM);
        Assert.Equal(16, boosters(Lobby(prefs)));
        Assert.Equal(POPUP_DEFINE.POPUP_STARTERPACK, POPUP_DEFINE.POPUP_STATE);
    }

    [Theory]
    [InlineData("Korean", 1)]
    [InlineData("Dutch", 0)]
    public void LocaleTextsByKeyWithFontPerLanguage(string language, int font)
    {
        // The language is set only around start-up. It is cleared in finally so that later tests
        // start with the default language.
        Environment.SetEnvironmentVariable("UNITY_LANGUAGE", language);
        try
        {
            Lobby();
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_LANGUAGE", null);
        }
        Text text = new GameObject().AddComponent<Text>();
        LocaleManager.Instance.SetString(text, "Push_Description_Local_End_72Hour");
        // Both languages expect the same text for this key. Only the font index differs: 1 for
        // Korean, 0 for Dutch.
        Assert.Equal("We miss you! {0} Hurry back and play!", text.text);
        Assert.Same(LocaleManager.Instance.fonts[font], text.font);
        // A key with no entry comes back unchanged as its own text.
        Assert.Equal("No_Such_Key", LocaleManager.Instance.GetStr("No_Such_Key"));
    }

    [Fact]
    public void RemindersOnFocusLossAndQuitCancelledOnResume()
    {
        Lobby();
        Do("focus false");
        // Losing focus schedules four reminders with ids 7, 2, 3, 4 in that order. Regaining focus
        // cancels all of them, and quitting schedules four again.
        Assert.Equal(new[] { 7, 2, 3, 4 }, Manager.Instance.Scheduled.Select(n => n.id));
        Assert.Equal("Need some fun? ❤ Let's go play!", Manager.Instance.Scheduled[0].text);
        Do("focus true");
        Assert.Empty(Manager.Instance.Scheduled);
        Do("quit");
        Assert.Equal(4, Manager.Instance.Scheduled.Count);
    }

    // Without a locale table the reminders take their built-in English text, not the key's name.
    [Fact]
    public void RemindersFallBackToBuiltInTextWithoutTable()
    {
        Lobby();
        UnityEngine.Object.DestroyImmediate(LocaleManager.Instance);
        Do("focus false");
        Assert.StartsWith("Need some fun? :D", Manager.Instance.Scheduled[0].text);
    }
}
