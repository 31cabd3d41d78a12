/*
 * Adds one effect or control component at a time to a Mission1 scene through Scenes.Add and checks
 * its behaviour. EngineHost.Step(Play.Frame) advances single frames and Play.Run advances whole
 * seconds. Keys are held with EngineHost.HoldKey, and trigger entry is sent with a tag through
 * Play.Enter. Rigidbody exposes addedForce and addedTorque, so a test can read back what a
 * component pushed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{
    [Fact]
    public void AddForcePushesOnceAtStartAndDrawsEachAxisWithinItselfWhenAsked()
    {
        Play.Mission(1);
        AddForce given = Scenes.Add<AddForce>();
        AddForce random = Scenes.Add<AddForce>();
        // Both pushers get the same force (5, 6, 7) and torque (1, 2, 3). Only the second draws
        // random values, so the first must apply its fields exactly.
        foreach (AddForce push in new[] { given, random })
        {
            push.gameObject.AddComponent<Rigidbody>();
            push.Force = new Vector3(5f, 6f, 7f);
            push.TurqueForce = new Vector3(1f, 2f, 3f);
        }
        random.RandomForce = random.RandomTurque = true;
        Play.Run(0.1f);

        Assert.Equal(new Vector3(5f, 6f, 7f), given.GetComponent<Rigidbody>().addedForce);
        Assert.Equal(new Vector3(1f, 2f, 3f), given.GetComponent<Rigidbody>().addedTorque);
        Vector3 force = random.GetComponent<Rigidbody>().addedForce;
        Vector3 torque = random.GetComponent<Rigidbody>().addedTorque;
        Assert.NotEqual(new Vector3(5f, 6f, 7f), force);
        // Each drawn axis stays within plus or minus its own set value: force x in [-5, 5], z in
        // [-7, 7], torque y in [-2, 2]. The drawn force is written back into Force.
        Assert.InRange(force.x, -5f, 5f);
        Assert.InRange(force.z, -7f, 7f);
        Assert.InRange(torque.y, -2f, 2f);
        Assert.Equal(force, random.Force);
    }

    [Fact]
    public void BasicControllerMovesOneUnitAFrameForEachKeyHeld()
    {
        Play.Mission(1);
        BasicController fly = Scenes.Add<BasicController>();
        // W, A and Q each add one unit a frame on their own axis, so two frames give (2, 2, 2).
        // Since all three keys move together, the test cannot tell which key drives which axis.
        EngineHost.HoldKey(KeyCode.W, true);
        EngineHost.HoldKey(KeyCode.A, true);
        EngineHost.HoldKey(KeyCode.Q, true);
        EngineHost.Step(Play.Frame);
        EngineHost.Step(Play.Frame);
        Assert.Equal(new Vector3(2f, 2f, 2f), fly.transform.position);

        EngineHost.HoldKey(KeyCode.W, false);
        EngineHost.HoldKey(KeyCode.A, false);
        EngineHost.HoldKey(KeyCode.Q, false);
        // S, D and E each take one unit off for a single frame, bringing (2, 2, 2) back to (1, 1,
        // 1).
        EngineHost.HoldKey(KeyCode.S, true);
        EngineHost.HoldKey(KeyCode.D, true);
        EngineHost.HoldKey(KeyCode.E, true);
        EngineHost.Step(Play.Frame);
        Assert.Equal(new Vector3(1f, 1f, 1f), fly.transform.position);
    }

    [Fact]
    public void BlinkLightsBlinkRedAndBlueInALoopUntilSwitchedOff()
    {
        Play.Mission(1);
        BlinkLights police = Scenes.Add<BlinkLights>();
        police.Hooter = police.gameObject.AddComponent<AudioSource>();
        // The first frame runs the component's setup before the lights are switched on.
        EngineHost.Step(Play.Frame);
        police.PoliceLightsOn();
        Assert.True(police.Hooter.isPlaying);
        Assert.True(police.LightOff.activeSelf && !police.LightOn.activeSelf);

        // Only rising edges of the red light are counted, so 50 frames must hold at least three
        // separate red flashes and at least one blue frame.
        int redOn = 0;
        bool blueSeen = false;
        bool wasRed = false;
        for (int frame = 0; frame < 50; frame++)
        {
            redOn += police.redLight.activeSelf && !wasRed ? 1 : 0;
            wasRed = police.redLight.activeSelf;
            blueSeen |= police.blueLight.activeSelf;
            EngineHost.Step(Play.Frame);
        }
        Assert.True(blueSeen);
        Assert.True(redOn >= 3);

        // A second after switching off, both lights are dark, the hooter is silent and LightOn is
        // shown again.
        police.PoliceLightsOff();
        Play.Run(1f);
        Assert.False(police.redLight.activeSelf || police.blueLight.activeSelf);
        Assert.False(police.Hooter.isPlaying);
        Assert.True(police.LightOn.activeSelf);
    }

    [Fact]
    public void FlashLightDimsByLightMultASecond()
    {
        Play.Mission(1);
        FlashLight flash = Scenes.Add<FlashLight>();
        flash.GetComponent<Light>().intensity = 8f;
        Play.Run(1f);
        // Starting at 8, the intensity drops by 2 over one second to 6, checked to three decimals.
        Assert.Equal(6f, flash.GetComponent<Light>().intensity, 3);
    }

    [Fact]
    public void HealActiveFillsTheEnteringVehicleAndDamageManagerPutsOutItsFire()
    {
        Play.Mission(1);
        HealActive heal = Scenes.Add<HealActive>();
        heal.HPFill = 50;
        DamageManager vehicle = Scenes.Add<DamageManager>();
        vehicle.OnFireParticle = Scenes.Blank("Fire").AddComponent<ParticleSystem>();
        EngineHost.Step(Play.Frame);
        Assert.True(vehicle.OnFireParticle.isStopped);

        // The vehicle's collider is sent to the healer before the Player-tagged entry, so the fill
        // lands on that vehicle; its HP reads 150 after an HPFill of 50.
        heal.gameObject.SendMessage("OnTriggerEnter", vehicle.gameObject.AddComponent<Collider>());
        Play.Enter(heal, "Player");
        Assert.Equal(150, vehicle.HP);
    }

    [Fact]
    public void MouseLockHidesAndLocksTheCursorAndFreesIt()
    {
        // The static setter applies the cursor state at once, with no frame stepped.
        MouseLock.MouseLocked = true;
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        MouseLock.MouseLocked = false;
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void PlayerChangerSwapsCarForBikeTwoSecondsAfterAnyTrigger()
    {
        Play.Mission(1);
        PlayerChanger changer = Scenes.Add<PlayerChanger>();
        changer.bikePlayer.SetActive(false);
        changer.BikeCanvas.SetActive(false);
        // An Untagged entry is enough to start the swap. At 1.9 s the car is still active, and by
        // 2.1 s the bike and its canvas have replaced the car, its camera and its canvas.
        Play.Enter(changer, "Untagged");
        Play.Run(1.9f);
        Assert.True(changer.carPlayer.activeSelf);
        Play.Run(0.2f);
        Assert.True(changer.bikePlayer.activeSelf && changer.BikeCanvas.activeSelf);
        Assert.False(changer.carPlayer.activeSelf || changer.RccCamera.activeSelf || changer.CarCanvas.activeSelf);
    }

    [Fact]
    public void RotateTurnsTheMarkerAndAPlayerSwitchesTheCameraFiveSecondsLater()
    {
        Play.Mission(1);
        rotate marker = Scenes.Add<rotate>();
        Play.Run(1f);
        // The marker turns 100 degrees about y in one second.
        Assert.Equal(100f, marker.transform.eulerAngles.y, 2);

        // After a Player entry, the old camera and cylinder stay on through 4.9 s. By 5.1 s they
        // and the arrow are off and SwitchMyCamera is on.
        Play.Enter(marker, "Player");
        Play.Run(4.9f);
        Assert.True(marker.Cylnder.activeSelf && marker.RCCCamera.activeSelf);
        Play.Run(0.2f);
        Assert.False(marker.Cylnder.activeSelf || marker.ArrowParticle.activeSelf || marker.RCCCamera.activeSelf);
        Assert.True(marker.SwitchMyCamera.activeSelf);
    }

    [Fact]
    public void SlowMeHalvesTimeAndSwitchesCameraOnASlowTrigger()
    {
        Play.Mission(1);
        slowMe slow = Scenes.Add<slowMe>();
        EngineHost.Step(Play.Frame);
        // A Player entry leaves time at normal speed. Only the "slow" tag halves it and swaps
        // rccCamera for switchCamera.
        Play.Enter(slow, "Player");
        Assert.Equal(1f, Time.timeScale);
        Play.Enter(slow, "slow");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(slow.rccCamera.activeSelf);
        Assert.True(slow.switchCamera.activeSelf);
    }

    [Fact]
    public void WritingTypesALetterEachTenthOfASecondThenHides()
    {
        Play.Mission(1);
        TextWriting intro = Scenes.Add<TextWriting>();
        CharacterWriting speech = Scenes.Add<CharacterWriting>();
        intro.gameObject.AddComponent<Text>().text = "Go on";
        speech.gameObject.AddComponent<Text>().text = "Hi";
        // After one frame the intro shows just "G", with one more letter every 0.1 s, and its
        // Controls are hidden meanwhile.
        EngineHost.Step(Play.Frame);
        Assert.Equal("G", intro.GetComponent<Text>().text);
        Assert.False(intro.Controls.activeSelf);
        Play.Run(0.1f);
        Assert.Equal("Go", intro.GetComponent<Text>().text);
        Assert.Equal("Hi", speech.GetComponent<Text>().text);
        Play.Run(1.2f);
        Assert.Equal("Go on", intro.GetComponent<Text>().text);
        Assert.True(intro.WrittenText.activeSelf);
        // The two-letter speech is already complete at 0.1 s and its WrittenText is hidden by 1.3
        // s. The intro's five letters keep its text up until between 1.3 and 1.6 s, when both
        // control sets appear.
        Assert.False(speech.WrittenText.activeSelf);
        Play.Run(0.3f);
        Assert.False(intro.WrittenText.activeSelf);
        Assert.True(intro.Controls.activeSelf && intro.Controls1.activeSelf);
    }
}
