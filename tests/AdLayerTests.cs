using System.Linq;
using UnityEngine;
using Xunit;

public class AdLayerTests
{
    [Fact]
    public void InitRunsOnceAndFirstOpenCompletesOnTheMainMenu()
    {
        Play.Start(adSwitch: 1);
        ExternalAndroidController ad = ExternalAndroidController.Inter;
        Assert.True(ad.FirstOpenGame);
        Assert.Contains("showPushAd()", AndroidSide.Calls);

        Play.Run(1.1f);
        Assert.True(ad.InitComplete);
        Assert.False(ad.FirstOpenGame);

        Play.Open("Mission1");
        Play.Run(0.3f);
        Assert.Equal("hidePushAd()", AndroidSide.Calls.Last());
        Play.Open("_MainMenu");
        Assert.Single(AndroidSide.Calls, "AdSwitch()");
        Assert.Same(ad, ExternalAndroidController.Inter);
    }
}
