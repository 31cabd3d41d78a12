/*
 * Loads missions with Play.Mission and drives GameManager through its countdown and its
 * AllPannelButtons codes. It reads the Timer text and panel visibility through Play.Shown. Each
 * short code picks one action: "p" pause, "ru" resume, "re" retry, "set" settings, and "st", "t"
 * and "d" steering modes, while an unknown code falls back to showing the controls.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameManagerTests
{
    static string TimerText()
    {
        return EngineHost.Find("Timer").GetComponent<Text>().text;
    }

    [Fact]
    public void TimerRunningOutShowsTheFailPanelAndStopsTime()
    {
        Play.Mission(1);
        Object.FindObjectOfType<GameManager>().timer = 61.5f;

        Play.Run(1f);
        // After one second, 61.5 has fallen to 60.5, shown as minutes and whole seconds without
        // padding: 1 minute and 0 seconds give "1:0".
        Assert.Equal("1:0", TimerText());
        Assert.False(Play.Shown("failPannel"));

        Play.Run(61f);
        Assert.True(Play.Shown("failPannel"));
        Assert.False(Play.Shown("Controls"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("0:0", TimerText());
        // Once the fail panel is up, later frames add no further Android calls.
        int calls = AndroidSide.Calls.Count;
        Play.Run(1f);
        Assert.Equal(calls, AndroidSide.Calls.Count);
    }

    [Fact]
    public void PauseFreezesTheTimerAndTheCompleteWaitUntilResume()
    {
        Play.Mission(3);
        GameManager manager = Object.FindObjectOfType<GameManager>();
        manager.timer = 2f;
        manager.complte = true;
        // With complte set, Mission4 is unlocked within the first second, while the complete panel
        // is still hidden.
        Play.Run(1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission4"));

        manager.AllPannelButtons("p");
        Assert.True(Play.Shown("PausePannel"));
        Assert.False(Play.Shown("hlth"));
        Assert.Equal("PlayAd(yuansheng)", AndroidSide.Calls[AndroidSide.Calls.Count - 1]);
        // While paused, the timer text does not change over 10 s and the complete panel stays
        // hidden.
        string frozen = TimerText();
        Play.Run(10f);
        Assert.Equal(frozen, TimerText());
        Assert.False(Play.Shown("completePannel"));

        manager.AllPannelButtons("ru");
        Assert.False(Play.Shown("PausePannel"));
        Assert.True(Play.Shown("Controls"));
        // The complete panel shows after about 4 s of unpaused play: 1 s before the pause and 2.9
        // to 3.1 s after it. The 2 s timer has run out by then, yet the fail panel stays hidden.
        Play.Run(2.9f);
        Assert.False(Play.Shown("completePannel"));
        Play.Run(0.2f);
        Assert.True(Play.Shown("completePannel"));
        Assert.False(Play.Shown("failPannel"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(4, true)]
    [InlineData(8, true)]
    public void ResumeBringsTheHealthBarBackOnlyInMission4And8(int mission, bool healthBar)
    {
        Play.Mission(mission);
        GameManager manager = Object.FindObjectOfType<GameManager>();
        manager.AllPannelButtons("p");
        manager.AllPannelButtons("ru");
        Assert.Equal(healthBar, Play.Shown("hlth"));
    }

    [Fact]
    public void RetryReloadsTheMissionAndNextLevelOpensTheLevelSelection()
    {
        Play.Mission(2);
        GameManager first = Object.FindObjectOfType<GameManager>();
        Play.Run(5f);
        first.AllPannelButtons("p");
        first.AllPannelButtons("re");
        // Retry restores normal time at once, before the reload on the next frame destroys the old
        // manager.
        Assert.Equal(1f, Time.timeScale);
        EngineHost.Step(Play.Frame);
        Assert.Equal("Mission2", Application.loadedLevelName);
        Assert.True(first == null);
        // The new timer reads "2:59" rather than 5 s less, so the reload starts the countdown
        // over.
        Assert.Equal("2:59", TimerText());

        Object.FindObjectOfType<GameManager>().nextLevel();
        EngineHost.Step(Play.Frame);
        Assert.Equal("_LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsChooseTheSteeringAndUnknownCodesDoNothing()
    {
        Play.Mission(1);
        GameManager manager = Object.FindObjectOfType<GameManager>();
        // Settings pauses time. "st" picks the steering wheel, closes settings and resumes, "t"
        // picks the accelerometer, and "d" clears both.
        manager.AllPannelButtons("set");
        Assert.True(Play.Shown("SettingsPannel"));
        Assert.Equal(0f, Time.timeScale);

        manager.AllPannelButtons("st");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(Play.Shown("SettingsPannel"));
        Assert.Equal(1f, Time.timeScale);
        manager.AllPannelButtons("t");
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        manager.AllPannelButtons("d");
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);

        // An unknown code still shows Controls, hides the pause panel and leaves time running.
        manager.AllPannelButtons("x");
        Assert.True(Play.Shown("Controls"));
        Assert.False(Play.Shown("PausePannel"));
        Assert.Equal(1f, Time.timeScale);
    }
}
