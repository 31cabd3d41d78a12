/*
 * Walks the menu scenes with Play.Start, Play.Open and Play.Mission and checks panels, URL
 * openings and scene loads. Scene loads take effect on the next EngineHost.Step. The last test
 * uses reflection to call LockedLevels on every script that has it, checking which Mission key
 * each one unlocks.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchOpensTheMainPanelAtOnceAndAsksForTheAds()
    {
        // On a first launch the main panel shows at once with no loading panel, and both the
        // yuansheng and Banner ads are requested.
        Play.Start();
        Assert.True(Play.Shown("MainPanel"));
        Assert.False(Play.Shown("PannelLoading"));
        Assert.Contains("PlayAd(yuansheng)", AndroidSide.Calls);
        Assert.Contains("PlayAd(Banner)", AndroidSide.Calls);
    }

    [Fact]
    public void HomeFromAMissionShowsTheLoadingPanelForFiveSeconds()
    {
        Play.Mission(1);
        Object.FindObjectOfType<GameManager>().AllPannelButtons("h");
        EngineHost.Step(Play.Frame);
        Assert.Equal("_MainMenu", Application.loadedLevelName);

        // Coming home from a mission keeps the loading panel up for about 5 s: still shown at 4.8
        // s and gone by 5.1 s, with menuClicked cleared.
        Play.Run(4.8f);
        Assert.True(Play.Shown("PannelLoading"));
        Assert.False(Play.Shown("MainPanel"));
        Play.Run(0.3f);
        Assert.False(Play.Shown("PannelLoading"));
        Assert.True(Play.Shown("MainPanel"));
        Assert.False(MainMenu.menuClicked);
    }

    [Fact]
    public void MainMenuButtonsOpenTheLevelSelectionAndTheThreePages()
    {
        Play.Start();
        MainMenu menu = Object.FindObjectOfType<MainMenu>();
        menu.Rateus();
        menu.PrivacyPolicy();
        menu.MoreGames();
        // Each of the three buttons opens its own URL, so the log holds three distinct entries.
        Assert.Equal(3, EngineHost.OpenedUrls.Count);
        Assert.Equal(3, new System.Collections.Generic.HashSet<string>(EngineHost.OpenedUrls).Count);

        menu.btnPlay();
        EngineHost.Step(Play.Frame);
        Assert.Equal("_LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectionHidesTheLocksOfUnlockedMissionsAndLoadsByBuildIndex()
    {
        Play.Start(savedPrefs: () =>
        {
            PlayerPrefs.SetInt("Mission2", 1);
            PlayerPrefs.SetInt("Mission5", 1);
        });
        Play.Open("_LevelSelection");
        for (int n = 2; n <= 10; n++)
        {
            // LockImage n is shown unless Mission n is unlocked; here only 2 and 5 are hidden.
            Assert.Equal(n != 2 && n != 5, Play.Shown("LockImage" + n));
        }

        _LevelSelection selection = Object.FindObjectOfType<_LevelSelection>();
        // LoadLevel takes a build index, not a mission number: 5 loads Mission4, and the loading
        // panel shows before the load.
        selection.LoadLevel(5);
        Assert.True(Play.Shown("PannelLoading"));
        EngineHost.Step(Play.Frame);
        Assert.Equal("Mission4", Application.loadedLevelName);

        Play.Open("_LevelSelection");
        Object.FindObjectOfType<_LevelSelection>().backToMain();
        EngineHost.Step(Play.Frame);
        Assert.Equal("_MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void EveryCompletePathUnlocksTheNextMissionAndMission10Nothing()
    {
        System.Type[] scripts =
        {
            typeof(GameManager), typeof(CarMovement), typeof(CharacterMovement), typeof(MTenColl),
            typeof(MoveBiker), typeof(MoveBikeMission3), typeof(MoveBikerMission8), typeof(Terst),
        };
        foreach (System.Type script in scripts)
        {
            for (int n = 1; n <= 10; n++)
            {
                Play.Mission(n);
                // Each script is added to a fresh blank object named after it, and LockedLevels is
                // invoked with no arguments.
                object holder = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(Scenes.Blank(script.Name), null);
                script.GetMethod("LockedLevels").Invoke(holder, null);
                for (int key = 1; key <= 10; key++)
                {
                    // After each Play.Mission every key but Mission n+1 must read 0; for n = 3
                    // only Mission4 is 1. In Mission10 the key Mission11 is not checked, so all
                    // ten keys stay 0.
                    Assert.True((key == n + 1 ? 1 : 0) == PlayerPrefs.GetInt("Mission" + key), script.Name + " in Mission" + n + ", key Mission" + key);
                }
            }
        }
    }
}
