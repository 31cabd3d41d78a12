/*
 * Drives ExternalAndroidController through the Play, AndroidSide and EngineHost test helpers and
 * checks what reaches the Android side. It also checks which PlayerPrefs the controller reads and
 * how the ad and payment switches gate it. Play.Start takes the switch values and an optional
 * callback that seeds prefs and AndroidSide before the game starts. AndroidSide.Calls logs each
 * outgoing call in order, so a test reads its last entries after an action.
 * ExternalAndroidController.Inter is the shared instance each test fetches after Start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdLayerTests
{
    [Fact]
    public void InitRunsOnceAndFirstOpenCompletesOnTheMainMenu()
    {
        Play.Start(adSwitch: 1, savedPrefs: () =>
        {
            AndroidSide.Channel = "store";
            PlayerPrefs.SetInt("HeiBao", 4);
        });
        ExternalAndroidController ad = ExternalAndroidController.Inter;
        Assert.Equal("store", ad.TheChannel);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // The saved HeiBao value of 4 reads back as an HBCount of 0 because no AllDay entry dates
        // it to today; in the last test only a matching day keeps the saved count.
        Assert.Equal(0, ad.HBCount);
        Assert.True(ad.FirstOpenGame);
        Assert.Contains("showPushAd()", AndroidSide.Calls);

        // Every check above ran before any frame; just over a second of play is enough for the
        // init to finish and clear FirstOpenGame.
        Play.Run(1.1f);
        Assert.True(ad.InitComplete);
        Assert.False(ad.FirstOpenGame);

        Play.Open("Mission1");
        Play.Run(0.3f);
        Assert.Equal("hidePushAd()", AndroidSide.Calls.Last());
        // Coming back to the main menu must not repeat the init: AdSwitch() appears exactly once
        // in the whole log, and Inter is still the same object after two scene loads.
        Play.Open("_MainMenu");
        Assert.Single(AndroidSide.Calls, "AdSwitch()");
        Assert.Same(ad, ExternalAndroidController.Inter);
    }

    /// <summary>
    /// Only both switches at 0 give SHENHEBAO, the one type without showPushAd(); adSwitch 0 with
    /// hbSwitch 1 leaves the type at Default.
    /// </summary>
    [Theory]
    [InlineData(0, 0, ExternalAndroidController.GameType.SHENHEBAO, false, true)]
    [InlineData(1, 0, ExternalAndroidController.GameType.GUANGGAOBAO, true, true)]
    [InlineData(1, 1, ExternalAndroidController.GameType.HEIBAO, true, true)]
    [InlineData(0, 1, ExternalAndroidController.GameType.Default, false, false)]
    public void TheSwitchesSetTheGameTypeAndWhetherAdsShow(int adSwitch, int hbSwitch, ExternalAndroidController.GameType type, bool allowShowAd, bool adShown)
    {
        Play.Start(adSwitch, hbSwitch);
        ExternalAndroidController ad = ExternalAndroidController.Inter;
        Assert.Equal(type, ad.G_gameType);
        Assert.Equal(allowShowAd, ad.AllowShowAd);
        Assert.Equal(type != ExternalAndroidController.GameType.SHENHEBAO, AndroidSide.Calls.Contains("showPushAd()"));
        ad.ObAd();
        // SHENHEBAO has AllowShowAd false yet still sends PlayAd(0); only Default holds the plain
        // ad back, while a named ad goes out in every row.
        Assert.Equal(adShown, AndroidSide.Calls.Last() == "PlayAd(0)");
        ad.ObAd("reward");
        Assert.Equal("PlayAd(reward)", AndroidSide.Calls.Last());
    }

    [Fact]
    public void EachOddsComesOutInItsShareOfTen()
    {
        Play.Start();
        ExternalAndroidController ad = ExternalAndroidController.Inter;
        Func<bool>[] odds = { () => ad.ObOdds0, () => ad.ObOdds1, () => ad.ObOdds2, () => ad.ObOdds3 };
        float[] shares = { 0.2f, 0.1f, 0.2f, 0.3f };
        for (int i = 0; i < odds.Length; i++)
        {
            // Each property is read afresh 4000 times. For ObOdds3, about 1200 hits are expected,
            // and any count from 1040 to 1360 passes.
            float share = Enumerable.Range(0, 4000).Count(_ => odds[i]()) / 4000f;
            Assert.InRange(share, shares[i] - 0.04f, shares[i] + 0.04f);
        }
    }

    [Fact]
    public void DayCountsAndFirstOpenScenes()
    {
        Play.Start();
        Assert.True(ExternalAndroidController.isNewDay("Shop"));
        Assert.False(ExternalAndroidController.isNewDay("Shop"));
        Assert.Equal(1, ExternalAndroidController.AddCountByTody());
        Assert.Equal(2, ExternalAndroidController.AddCountByTody());

        Play.Open("_LevelSelection");
        ExternalAndroidController ad = ExternalAndroidController.Inter;
        Assert.Equal(12, ad.OnFirstOpenScenes.Count);
        // Index 1 is used up by its first read, while index 3 is still true on a second read, so
        // the two indexes are not handled alike.
        Assert.True(ad.GetOnFirstOpenScene(3));
        Assert.True(ad.GetOnFirstOpenScene(1));
        Assert.False(ad.GetOnFirstOpenScene(1));
        Assert.True(ad.GetOnFirstOpenScene(3));
    }

    [Fact]
    public void PaymentsReachTheAndroidSideWhichNeverPays()
    {
        Play.Start(adSwitch: 1);
        ExternalAndroidController ad = ExternalAndroidController.Inter;
        ad.ObHb();
        Assert.DoesNotContain(AndroidSide.Calls, call => call.StartsWith("order_pay"));

        // With the hb switch at its start value of 0, ObHb sent no order_pay. Once it is set to 1,
        // each method forwards its name and argument in call order.
        ad.SetHbSwitch = 1;
        ad.ObHb();
        ad.OBLB("gift");
        ad.OBQR("coins");
        ad.UserDefined("rate", "5");
        Assert.Equal(new[] { "order_pay(PAYCODE_ITEM1_PLACEHOLDER)", "offical_pay(gift)", "readly_pay(coins)", "rate(5)" }, AndroidSide.Calls.Skip(AndroidSide.Calls.Count - 4));
        // The Android side answers false to the pay query, yet HBCount is already 1, so the
        // attempt is counted without any payment.
        Play.Run(1f);
        Assert.False(ad.UserDefined<bool>("order_pay", "PAYCODE_ITEM1_PLACEHOLDER"));
        Assert.Equal(1, ad.HBCount);

        ad.Exit();
        Assert.Equal("ExitGame()", AndroidSide.Calls.Last());
    }

    [Fact]
    public void BlackPackageStopsAfterTenADayAndStartsAgainTheNextDay()
    {
        // When the saved count of 9 is dated today, the first order raises it to 10 and the second
        // is refused. When it is dated yesterday, the count restarts and both orders go out.
        foreach (DateTime savedDay in new[] { DateTime.Today, DateTime.Today.AddDays(-1) })
        {
            Play.Start(1, 1, () =>
            {
                PlayerPrefs.SetString("AllDay", "/" + savedDay.ToLongDateString());
                PlayerPrefs.SetInt(savedDay.ToString(), 1);
                PlayerPrefs.SetInt("HeiBao", 9);
            });
            ExternalAndroidController.Inter.ObHb();
            ExternalAndroidController.Inter.ObHb();
            int tries = AndroidSide.Calls.Count(call => call.StartsWith("order_pay"));
            Assert.Equal(savedDay == DateTime.Today ? 1 : 2, tries);
        }
    }
}
