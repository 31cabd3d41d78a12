using UnityEngine;
using Xunit;

public class GameManagerTests
{
    [Fact]
    public void TimerRunningOutShowsTheFailPanelAndStopsTime()
    {
        Play.Start();
        Play.Open("Mission1");
        Object.FindObjectOfType<GameManager>().timer = 61.5f;

        Play.Run(1f);
        Assert.Equal("1:0", EngineHost.Find("Timer").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(Play.Shown("failPannel"));

        Play.Run(61f);
        Assert.True(Play.Shown("failPannel"));
        Assert.False(Play.Shown("Controls"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("0:0", EngineHost.Find("Timer").GetComponent<UnityEngine.UI.Text>().text);
    }
}
