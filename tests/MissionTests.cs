using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class MissionTests
{
    [Fact]
    public void TerstSpeedsTheChaserNearThePlayerAndAHitCompletesAndUnlocksTheNextMission()
    {
        Play.Start();
        Play.Open("Mission1");
        GameObject player = EngineHost.Find("PlayerCar");
        GameObject chaser = Scenes.Blank("Chaser");
        chaser.transform.position = new Vector3(0f, 0f, 30f);
        Terst terst = chaser.AddComponent<Terst>();
        chaser.AddComponent<NavMeshAgent>();
        terst.targetPosition = Scenes.Blank("Target").transform;
        terst.player = player;
        terst.enemybike = chaser;
        terst.CompletePannel = EngineHost.Find("completePannel");
        terst.Lights = EngineHost.Find("Lights");
        terst.controls = EngineHost.Find("Controls");
        terst.KgfMap = EngineHost.Find("KGFMap");

        Play.Run(0.1f);
        Assert.Equal(0f, chaser.GetComponent<NavMeshAgent>().speed);
        chaser.transform.position = new Vector3(0f, 0f, 15f);
        Play.Run(0.5f);
        Assert.Equal(18f, chaser.GetComponent<NavMeshAgent>().speed);
        Assert.True(chaser.transform.position.z < 15f);

        chaser.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.True(Play.Shown("completePannel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission2"));
    }
}
