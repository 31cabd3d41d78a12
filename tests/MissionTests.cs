/*
 * Builds mission rigs from blank objects and named scene objects, then drives each mission script
 * by moving things and sending trigger entries and collisions. Entries go through Play.Enter,
 * collisions through Play.Hit or SendMessage. The checks cover the distances at which enemies
 * wake, the delays before panels, and which Mission key gets unlocked. Civilian, Biker and
 * UnderCar build the shared rigs. WreckReplacesTheCarAndGameManagerCompletes checks the common
 * ending, where the car is swapped for a wreck and GameManager completes.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class MissionTests
{
    [Fact]
    public void TerstSpeedsTheChaserNearThePlayerAndAHitCompletesAndUnlocksTheNextMission()
    {
        Play.Start();
        Play.Open("Mission1");
        // The scene's own PlayerCar and panels are wired into a hand-built chaser, so the script
        // works with the mission's real objects.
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
        // At z 30 the agent is held at speed 0. Moved to z 15, it gets speed 18 and starts heading
        // to lower z within half a second.
        Assert.Equal(0f, chaser.GetComponent<NavMeshAgent>().speed);
        chaser.transform.position = new Vector3(0f, 0f, 15f);
        Play.Run(0.5f);
        Assert.Equal(18f, chaser.GetComponent<NavMeshAgent>().speed);
        Assert.True(chaser.transform.position.z < 15f);

        // A collision with the player completes the mission at once: the panel shows, time stops
        // and Mission2 is unlocked.
        chaser.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.True(Play.Shown("completePannel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission2"));
    }
    [Fact]
    public void FinishlevelCountsDownAndFailsAtZero()
    {
        Play.Mission(6);
        Finishlevel finish = Scenes.Add<Finishlevel>();
        finish.timer = 65f;
        finish.timerText = Scenes.Blank("FinishTimer").AddComponent<Text>();
        Play.Run(0.5f);
        // After 0.5 s the 65 s timer is at 64.5, shown as "1:4": one minute and four whole
        // seconds, unpadded.
        Assert.Equal("1:4", finish.timerText.text);
        Assert.True(finish.outBtn.activeSelf);

        Play.Run(65f);
        // At zero the fail panel shows, the map and out button are hidden and time stops.
        Assert.True(finish.failPannel.activeSelf);
        Assert.False(finish.KGFMap.activeSelf);
        Assert.False(finish.outBtn.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CarMovementWakesTheEnemyWithin60AndCompletesInItsTrigger()
    {
        Play.Mission(1);
        GameObject player = EngineHost.Find("PlayerCar");
        GameObject enemy = EngineHost.Find("EnemyCar");
        Assert.False(enemy.GetComponent<RCC_AICarController>().enabled);
        // The enemy's AI stays off until PlayerCar reaches z 91, and one frame later it is on.
        player.transform.position = new Vector3(0f, 0f, 91f);
        EngineHost.Step(Play.Frame);
        Assert.True(enemy.GetComponent<RCC_AICarController>().enabled);

        // An Untagged entry on the player does nothing; only entering the enemy's collider
        // completes the mission and unlocks Mission2.
        Play.Enter(player.transform, "Untagged");
        Assert.False(Play.Shown("completePannel"));
        player.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        Assert.True(Play.Shown("completePannel"));
        Assert.False(Play.Shown("Controls"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission2"));
    }

    static CharacterMovement Civilian()
    {
        CharacterMovement civilian = Scenes.Add<CharacterMovement>();
        civilian.gameObject.AddComponent<Animator>();
        // The target is 100 units behind and the player 100 ahead, so nothing fires on the setup
        // frame.
        civilian.targetPosition.position = new Vector3(0f, 0f, -100f);
        civilian.player.position = new Vector3(0f, 0f, 100f);
        EngineHost.Step(Play.Frame);
        return civilian;
    }

    [Fact]
    public void CharacterMovementStopsThePlayerNearTheCivilianAndCompletesWithin2()
    {
        Play.Mission(5);
        CharacterMovement civilian = Civilian();
        Assert.False(civilian.GetComponent<Animator>().enabled);

        // At 40 units the player is held: outpanel shows, steering hides and time stops. The test
        // then restores time itself.
        civilian.player.position = new Vector3(0f, 0f, 40f);
        EngineHost.Step(Play.Frame);
        Assert.True(civilian.outpanel.activeSelf);
        Assert.False(civilian.Steer.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Time.timeScale = 1f;
        Play.Run(1f);
        // In one second the civilian walks about 0.1 units towards its target, ending near z -0.1.
        Assert.InRange(civilian.transform.position.z, -0.11f, -0.09f);

        // At 8 units the animator starts and the player arrow hides, but the mission does not
        // complete until the player is at 1 unit.
        civilian.player.position = new Vector3(0f, 0f, 8f);
        EngineHost.Step(Play.Frame);
        Assert.True(civilian.GetComponent<Animator>().enabled);
        Assert.False(civilian.arrowPlayer.activeSelf);
        Assert.False(civilian.GameCompletePannel.activeSelf);

        civilian.player.position = new Vector3(0f, 0f, 1f);
        EngineHost.Step(Play.Frame);
        Assert.True(civilian.GameCompletePannel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission6"));
    }

    [Fact]
    public void ReachingTheEnemyOrThePlayerFails()
    {
        Play.Mission(5);
        CharacterMovement civilian = Civilian();
        EnemyScript enemy = Scenes.Add<EnemyScript>();
        ReachedEnemy reached = Scenes.Add<ReachedEnemy>();
        EngineHost.Step(Play.Frame);
        // Each script ignores a wrong tag, so time still runs.
        Play.Enter(enemy, "Untagged");
        Play.Enter(reached, "Player");
        Play.Enter(civilian, "Player");
        Assert.False(enemy.FailPannel.activeSelf || reached.failPannel.activeSelf || civilian.FailPannel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Only the expected tag fails each script: ReachedEnemy for the civilian and for
        // ReachedEnemy, Player for the enemy.
        Play.Enter(civilian, "ReachedEnemy");
        Play.Enter(enemy, "Player");
        Play.Enter(reached, "ReachedEnemy");
        Assert.True(civilian.FailPannel.activeSelf && enemy.FailPannel.activeSelf && reached.failPannel.activeSelf);
        Assert.False(enemy.Controls.activeSelf || reached.KGFMap.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void HitATruckWakesCarWithin50AndTruckWithin400AndFailsOnTheTruck()
    {
        Play.Mission(2);
        Hit_A_Truck chase = Scenes.Add<Hit_A_Truck>();
        RCC_AICarController car = chase.EnemyCar.AddComponent<RCC_AICarController>();
        RCC_AICarController truck = chase.EnemyTruck.AddComponent<RCC_AICarController>();
        car.enabled = truck.enabled = false;
        // The truck at z 399 wakes on the first frame while the car at 100 does not; the car wakes
        // only once moved to 49.
        chase.EnemyCar.transform.position = new Vector3(0f, 0f, 100f);
        chase.EnemyTruck.transform.position = new Vector3(0f, 0f, 399f);
        EngineHost.Step(Play.Frame);
        Assert.False(car.enabled);
        Assert.True(truck.enabled);
        chase.EnemyCar.transform.position = new Vector3(0f, 0f, 49f);
        EngineHost.Step(Play.Frame);
        Assert.True(car.enabled);

        // An Enemy hit is ignored; only a Truck hit fails the chase.
        Play.Hit(chase, "Enemy");
        Assert.False(chase.FailPannel.activeSelf);
        Play.Hit(chase, "Truck");
        Assert.True(chase.FailPannel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void MTenCollFailsFourSecondsAfterTheRobberArrivesAndCompletesOnTheTruck()
    {
        Play.Mission(9);
        MTenColl robber = Scenes.Add<MTenColl>();
        MTenColl truck = Scenes.Add<MTenColl>();
        EngineHost.Step(Play.Frame);
        // A CarReached entry shows the robber notice. The fail comes between 3.9 and 4.1 s later
        // and hides the notice.
        Play.Enter(robber, "CarReached");
        Assert.True(robber.RobberReached.activeSelf);
        Play.Run(3.9f);
        Assert.False(robber.failPannel.activeSelf);
        Play.Run(0.2f);
        Assert.False(robber.RobberReached.activeSelf);
        Assert.True(robber.failPannel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // A Truck hit on the second instance completes Mission9 and unlocks Mission10.
        Play.Hit(truck, "Truck");
        Assert.True(truck.CompletePannel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission10"));
    }

    static T Biker<T>(float z) where T : Component
    {
        T biker = Scenes.Add<T>();
        biker.gameObject.AddComponent<Animator>();
        biker.transform.position = new Vector3(0f, 0f, z);
        // Every biker script has public EnemyBike and speed fields but no shared type, so they are
        // set by reflection: the bike is the component's own transform and its speed is 10.
        typeof(T).GetField("EnemyBike").SetValue(biker, biker.transform);
        typeof(T).GetField("speed").SetValue(biker, 10);
        return biker;
    }

    [Fact]
    public void MoveBikeMission3RidesAwayAndOneHitCompletes()
    {
        Play.Mission(3);
        MoveBikeMission3 biker = Biker<MoveBikeMission3>(100f);
        Play.Run(0.5f);
        // At z 100 the biker waits with its animator off.
        Assert.False(biker.GetComponent<Animator>().enabled);
        // Moved to z 59, the biker starts within 3.1 s. One second later it is near 49, about 10
        // units at speed 10.
        biker.transform.position = new Vector3(0f, 0f, 59f);
        Play.Run(3.1f);
        Assert.True(biker.GetComponent<Animator>().enabled);
        Play.Run(1f);
        Assert.InRange(biker.transform.position.z, 48f, 49.5f);

        // A hit sets Fall and unlocks Mission4 at once. The biker then stays put, and the complete
        // panel follows within 3.1 s.
        Play.Hit(biker, "Player");
        Assert.True(biker.GetComponent<Animator>().GetBool("Fall"));
        Assert.Equal(1, PlayerPrefs.GetInt("Mission4"));
        float stopped = biker.transform.position.z;
        Play.Run(3.1f);
        Assert.Equal(stopped, biker.transform.position.z);
        Assert.True(biker.CompletePannel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // An Untagged trigger on the biker still fails the mission afterwards.
        Play.Enter(biker, "Untagged");
        Assert.True(biker.FailPannel.activeSelf);
    }

    [Fact]
    public void MoveBikerCompletesOnceTwoBikersAreDown()
    {
        Play.Mission(7);
        MoveBiker first = Biker<MoveBiker>(200f);
        MoveBiker second = Biker<MoveBiker>(200f);
        EngineHost.Step(Play.Frame);
        // The second hit on the same biker is not counted again, so one down biker is not enough
        // after 3.5 s.
        Play.Hit(first, "Player");
        Play.Hit(first, "Player");
        Play.Run(3.5f);
        Assert.False(first.CompletePannel.activeSelf);
        // The down count is shared across instances: one more hit on the other biker completes the
        // mission and unlocks Mission8.
        Play.Hit(second, "Player");
        Play.Run(3.1f);
        Assert.True(first.CompletePannel.activeSelf && second.CompletePannel.activeSelf);
        Assert.False(first.controls.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission8"));

        // A trigger fail here also hides KGFMap.
        Play.Enter(first, "Untagged");
        Assert.True(first.FailPannel.activeSelf);
        Assert.False(first.KGFMap.activeSelf);
    }

    [Fact]
    public void MoveBikerMission8CompletesOnceThreeBikersAreDownAndATriggerFailsWithTheMapOn()
    {
        Play.Mission(8);
        MoveBikerMission8 gang = Biker<MoveBikerMission8>(200f);
        MoveBikerMission8 other = Biker<MoveBikerMission8>(200f);
        MoveBikerMission8 third = Biker<MoveBikerMission8>(200f);
        EngineHost.Step(Play.Frame);
        Play.Hit(gang, "Player");
        Play.Hit(other, "Player");
        // A repeated hit on gang is not counted, so two distinct bikers are down. Only the third
        // biker completes the mission and unlocks Mission9.
        Play.Hit(gang, "Player");
        Play.Run(3.5f);
        Assert.False(gang.CompletePannel.activeSelf);
        Play.Hit(third, "Player");
        Play.Run(3.1f);
        Assert.True(gang.CompletePannel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission9"));

        // A fresh Mission8 load checks the trigger fail, which leaves KgfMAp shown.
        Play.Mission(8);
        gang = Biker<MoveBikerMission8>(200f);
        EngineHost.Step(Play.Frame);
        Play.Enter(gang, "Untagged");
        Assert.True(gang.FailPannel.activeSelf);
        Assert.True(gang.KgfMAp.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    static T UnderCar<T>() where T : Component
    {
        // The script sits under a TargetCar carrying RCC_CarControllerV3, so the wreck path can
        // remove the whole car.
        GameObject car = Scenes.Blank("TargetCar");
        car.AddComponent<RCC_CarControllerV3>();
        T script = Scenes.Add<T>();
        script.transform.parent = car.transform;
        return script;
    }

    // The car goes with the script on it, the effect and wreck stand in its place, and GameManager
    // shows the complete panel 4 s later and unlocks the next mission.
    static void WreckReplacesTheCarAndGameManagerCompletes(Component script, string unlocked)
    {
        // A destroyed Unity object compares equal to null. After one frame both the script and its
        // car must be gone, with the effect and wreck clones in their place.
        EngineHost.Step(Play.Frame);
        Assert.True(script == null);
        Assert.True(EngineHost.Find("TargetCar") == null);
        Assert.NotNull(EngineHost.Find("Effect(Clone)"));
        Assert.NotNull(EngineHost.Find("dummyCar(Clone)"));
        Play.Run(4.1f);
        Assert.True(Play.Shown("completePannel"));
        Assert.Equal(1, PlayerPrefs.GetInt(unlocked));
    }

    [Fact]
    public void TruckScriptWakesWithin800AndAHitWrecksTheCarAndCompletes()
    {
        Play.Mission(7);
        TruckScript truck = UnderCar<TruckScript>();
        RCC_AICarController ai = truck.enemyCar.AddComponent<RCC_AICarController>();
        // The enemy's AI is off at 801 units and on at 799.
        truck.enemyCar.transform.position = new Vector3(0f, 0f, 801f);
        EngineHost.Step(Play.Frame);
        Assert.False(ai.enabled);
        truck.enemyCar.transform.position = new Vector3(0f, 0f, 799f);
        EngineHost.Step(Play.Frame);
        Assert.True(ai.enabled);

        Play.Hit(truck, "Player");
        WreckReplacesTheCarAndGameManagerCompletes(truck, "Mission8");
    }

    [Fact]
    public void TruckScriptSwitchesCamerasAndFailsAfterTheReachedNotice()
    {
        Play.Mission(7);
        TruckScript truck = UnderCar<TruckScript>();
        truck.enemyCar.AddComponent<RCC_AICarController>();
        EngineHost.Step(Play.Frame);
        // A Switch entry shows the truck camera. After 2.1 s CamSwitch takes over, and 2 s later
        // the truck camera is back.
        Play.Enter(truck, "Switch");
        Assert.True(truck.truckCamera.activeSelf);
        Play.Run(2.1f);
        Assert.False(truck.truckCamera.activeSelf);
        Assert.True(truck.CamSwitch.activeSelf);
        Play.Run(2f);
        Assert.True(truck.truckCamera.activeSelf);

        // The reached panel shows for about a second before giving way to the fail panel with time
        // stopped.
        Play.Enter(truck, "ReachedEnemy");
        Assert.True(truck.reachedPanel.activeSelf);
        Play.Run(1.1f);
        Assert.False(truck.reachedPanel.activeSelf);
        Assert.True(truck.FailPannel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void HealthBarTakes15AHitAndAt5OrLessTheWreckReplacesTheCar()
    {
        Play.Mission(4);
        HealthBar bar = UnderCar<HealthBar>();
        bar.healthbar = Scenes.Blank("Slider").AddComponent<Slider>();
        EngineHost.Step(Play.Frame);
        Assert.True(bar.hlth.activeSelf);
        // Six Player hits of 15 take the bar from 100 to 10. The Untagged hit is ignored, and 10
        // is above the limit of 5, so the car stays.
        for (int hit = 0; hit < 6; hit++)
        {
            Play.Hit(bar, "Player");
        }
        Play.Hit(bar, "Untagged");
        EngineHost.Step(Play.Frame);
        Assert.Equal(10f, bar.healthbar.value);
        Assert.NotNull(EngineHost.Find("TargetCar"));

        // The seventh hit takes the bar to -5, at or below 5, so the wreck replaces the car and
        // Mission5 is unlocked.
        Play.Hit(bar, "Player");
        WreckReplacesTheCarAndGameManagerCompletes(bar, "Mission5");
    }

    [Fact]
    public void HealthBarScriptShowsTheFractionLeftAndEndsAtZero()
    {
        Play.Mission(4);
        HealthBarScript bar = Scenes.Add<HealthBarScript>();
        bar.HealthBarSlider = Scenes.Blank("Slider").AddComponent<Slider>();
        EngineHost.Step(Play.Frame);
        Play.Hit(bar, "Player");
        Play.Hit(bar, "Player");
        // Two equal hits leaving 0.4 of the whole means each takes 0.3. The fourth hit takes the
        // bar below zero and logs "Game Is Over".
        Assert.Equal(0.4f, bar.HealthBarSlider.value, 4);
        Assert.DoesNotContain("Game Is Over", EngineHost.Log);
        Play.Hit(bar, "Player");
        Play.Hit(bar, "Player");
        Assert.Contains("Game Is Over", EngineHost.Log);
    }

    [Fact]
    public void CivilianDestinationStopsTimeWhenTheEnemyHitsIt()
    {
        Play.Mission(5);
        civilianDestination destination = Scenes.Add<civilianDestination>();
        // A Player hit leaves time running; only an Enemy hit stops it.
        Play.Hit(destination, "Player");
        Assert.Equal(1f, Time.timeScale);
        Play.Hit(destination, "Enemy");
        Assert.Equal(0f, Time.timeScale);
    }
}
