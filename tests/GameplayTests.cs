/*
 * Drives the Hud scene of a bike game through SceneTest's helpers and checks what a rider would
 * see. Each test stores choices such as mode, mission, bike or gold in PlayerPrefs, loads the
 * scene, lets time pass with Wait or single Host.Frame calls, and acts by tapping screen points,
 * pressing Escape or sending messages to the GameController and HudController objects. It then
 * reads controller fields, HUD labels and panels, prefs, Time.timeScale, positions, the log and
 * the host's list of drawn GUI items. As these tests use them, mode 0 is career, modes 1 and 2
 * count checkpoints, and mode 2 has a time limit.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The ride in the Hud scene.</summary>
public class GameplayTests : SceneTest
{
    /// <summary>
    /// Looked up on every read, so after a reload it gives the new scene's controller; tests keep
    /// an earlier value and compare it with Assert.Same or NotSame to tell whether the scene was
    /// reloaded.
    /// </summary>
    static GameControl Control => Get<GameControl>("GameController");
    static HudController Hud => Get<HudController>("HudController");
    static Transform Bike => Find("Bike1").transform;

    /// <summary>Chooses mode and mission as the menu stores them, loads the ride and taps its start button.</summary>
    static void Ride(int mode, int mission)
    {
        // A rider reaches a new ride through buttons that restore the time scale.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("selectedMode", mode);
        PlayerPrefs.SetInt("selectedMissioin", mission);
        Load("Hud");
        // The start button sits at screen point (600, 470); the rides in
        // TheOtherStartButtonAndNoCopterOutsideItsMissions start from a second button at (600,
        // 570).
        Wait(1.1f);
        Tap(600, 470);
    }

    /// <summary>
    /// Counts arrive two ways: each counter name is sent to the controller once per occurrence,
    /// while hits and punches are written straight into PlayerPrefs; 0.05 s then lets the
    /// controller check the win. Example: Wins(0, 8, 0, 5, ZombieHitCounter, ZombieHitCounter) is
    /// career mission 8 with no hits, 5 punches and two zombie hits.
    /// </summary>
    static bool Wins(int mode, int mission, int hits, int punches, params string[] counters)
    {
        Ride(mode, mission);
        foreach (var counter in counters) Send("GameController", counter);
        PlayerPrefs.SetInt("HitsCount", hits);
        PlayerPrefs.SetInt("PunchCount", punches);
        Wait(0.05f);
        return Control.gameWin;
    }

    [Fact]
    public void StartActivatesTheChosenBikeAndWritesTheObjective()
    {
        PlayerPrefs.SetInt("Bike_Num", 1);
        PlayerPrefs.SetInt("selectedMap", 3);
        PlayerPrefs.SetInt("selectedMissioin", 2);
        PlayerPrefs.SetInt("GameStart", 1);
        Load("Hud");
        Wait(0.05f);
        // Bike_Num 1 makes Bike2 the active bike, hides Bike1 and gives Bike2's transform to the
        // camera as its target.
        Assert.Equal((true, false), (Find("Bike2").activeSelf, Find("Bike1").activeSelf));
        Assert.Same(Find("Bike2").transform, Control.cam_.target);
        Assert.Equal(125, Control.missionTarget);
        // The GameStart of 1 stored before the load is cleared by the scene's start; the start
        // button sets it to 1 again.
        Assert.Equal(0, PlayerPrefs.GetInt("GameStart"));
        Assert.Equal(("Mission 2 Objective", "* Collect 5 Gold Coins \n * Hit 2 cars/bikers"), (Hud.MissionLabel2.text, Hud.MissionLabel.text));
        Wait(1);
        Assert.Same(Find("Bike2"), Hud.Player);
    }

    [Fact]
    public void ObjectivesFollowTheModeAndOnlyTimeAttackSetsALimit()
    {
        // Mission 3 stays chosen while three loads change the mode: mode 1 asks for three
        // checkpoints with timeVal 0, mode 2 for the same within 150 s with timeVal 150, and mode
        // 3 leaves the objective empty.
        PlayerPrefs.SetInt("selectedMissioin", 3);
        PlayerPrefs.SetInt("selectedMode", 1);
        Load("Hud");
        Wait(0.05f);
        Assert.Equal((" * Clear Three checkpoints ! ", 0f), (Hud.MissionLabel.text, Hud.timeVal));
        PlayerPrefs.SetInt("selectedMode", 2);
        Load("Hud");
        Wait(0.05f);
        Assert.Equal((" * Clear Three checkpoint in 150 seconds ! ", 150f), (Hud.MissionLabel.text, Hud.timeVal));
        PlayerPrefs.SetInt("selectedMode", 3);
        Load("Hud");
        Wait(0.05f);
        Assert.Equal("", Hud.MissionLabel.text);
    }

    [Fact]
    public void StartButtonStartsTheRide()
    {
        Ride(0, 5);
        Assert.Equal(1, PlayerPrefs.GetInt("GameStart"));
        Assert.Contains("spawner: StartSpannning", Log);
        Assert.False(Hud.MissionLabel.gameObject.activeSelf);
        Assert.True(Find("HUD").activeSelf && Find("TopBar").activeSelf && Find("heliWork").activeSelf);
        Wait(0.05f);
        Assert.True(Control.gamePlay);
        Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("button Fingure_btn"));
    }

    [Fact]
    public void TheOtherStartButtonAndNoCopterOutsideItsMissions()
    {
        // Mode 0 mission 4 and mode 1 mission 5 start from the lower button only 0.05 s after the
        // load, and mission 5 brings no copter in mode 1, unlike career mission 5.
        foreach (var (mode, mission) in new[] { (0, 4), (1, 5) })
        {
            PlayerPrefs.SetInt("selectedMode", mode);
            PlayerPrefs.SetInt("selectedMissioin", mission);
            Load("Hud");
            Wait(0.05f);
            Tap(600, 570);
            Assert.Equal(1, PlayerPrefs.GetInt("GameStart"));
            Assert.True(Find("HUD").activeSelf);
            Assert.False(Find("heliWork").activeSelf);
        }
    }

    [Fact]
    public void CountersReachTheHud()
    {
        Ride(3, 1);
        // Each message counts one: two coin messages make the gold label read 2; HeliHitCounter is
        // checked through heliHitCoins.
        Send("GameController", "coinColleted");
        Send("GameController", "coinColleted");
        Send("GameController", "CheckPointCounter");
        Send("GameController", "blueShieldPointCounter");
        Send("GameController", "ZombieHitCounter");
        Send("GameController", "HeliHitCounter");
        Assert.Equal(("2", "1", "1", "1"), (Hud.GoldLabel.text, Hud.CashLabel.text, Hud.BlueShieldLabel.text, Hud.zombieLabel.text));
        Assert.Equal(1, Control.heliHitCoins);
    }

    [Fact]
    public void CareerWinShowsCongratulationsPaysGoldOnceAndUnlocks()
    {
        Assert.True(Wins(0, 3, 3, 0, "coinColleted", "coinColleted", "coinColleted"));
        Assert.True(Hud.congratulationsPannel.activeSelf);
        Assert.False(Find("Bike1").activeSelf);
        // A career win freezes time, stores 3 as the unlocked mission and leaves HitsCount at 100
        // instead of the 3 that Wins wrote.
        Assert.Equal((100, 3, 0f), (PlayerPrefs.GetInt("HitsCount"), PlayerPrefs.GetInt("UnloackedMissioin"), Time.timeScale));
        Key(KeyCode.Escape);
        Key(KeyCode.Escape);
        Assert.Equal((false, 0f), (Control.pause_, Time.timeScale));
        // Gold reads 1 after another second of frames, so the payout is not repeated frame by
        // frame.
        Wait(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void EachMissionNeedsItsTargetsBothOrEither()
    {
        // Worked cases: mission 7 fails at 7 hits and 6 punches and wins at 7 and 7; mission 8
        // fails with one zombie hit even at 5 and 5 but wins with two and no hits; mission 10
        // needs a second heli hit besides 10 and 10; mission 1 wins on one checkpoint.
        Assert.False(Wins(0, 7, 7, 6));
        Assert.True(Wins(0, 7, 7, 7));
        Assert.False(Wins(0, 8, 5, 5, "ZombieHitCounter"));
        Assert.True(Wins(0, 8, 0, 5, "ZombieHitCounter", "ZombieHitCounter"));
        Assert.False(Wins(0, 10, 10, 10, "HeliHitCounter"));
        Assert.True(Wins(0, 10, 10, 10, "HeliHitCounter", "HeliHitCounter"));
        Assert.True(Wins(0, 1, 0, 0, "CheckPointCounter"));
    }

    [Fact]
    public void CheckpointModesWinOnTheirCountAndLeaveTheUnlock()
    {
        // Mode 1 mission 2 needs two checkpoints and mode 2 mission 1 needs one; neither win moves
        // the unlock from 1.
        PlayerPrefs.SetInt("UnloackedMissioin", 1);
        Assert.False(Wins(1, 2, 0, 0, "CheckPointCounter"));
        Assert.True(Wins(1, 2, 0, 0, "CheckPointCounter", "CheckPointCounter"));
        Assert.True(Wins(2, 1, 0, 0, "CheckPointCounter"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnloackedMissioin"));
    }

    [Fact]
    public void ReplayingAnEarlierMissionNeverLowersTheUnlock()
    {
        // From an unlock of 6, a win at mission 2 with 2 hits and 5 coins keeps 6.
        PlayerPrefs.SetInt("UnloackedMissioin", 6);
        Assert.True(Wins(0, 2, 2, 0, Enumerable.Repeat("coinColleted", 5).ToArray()));
        Assert.Equal(6, PlayerPrefs.GetInt("UnloackedMissioin"));
    }

    [Fact]
    public void AfterAWinNextMissionPerModeRetryAndMenu()
    {
        Assert.True(Wins(0, 10, 10, 10, "HeliHitCounter", "HeliHitCounter"));
        Send("HudController", "MissionCompletepannel");
        Assert.True(Hud.gameWinpannel.activeSelf && !Hud.congratulationsPannel.activeSelf && !Find("TopBar").activeSelf);
        var before = Control;
        // After career mission 10, NextMission stores mission 1, not 11, brings time back to 1 and
        // reloads the scene.
        Send("HudController", "NextMission");
        Assert.Equal((1, 1f), (PlayerPrefs.GetInt("selectedMissioin"), Time.timeScale));
        Assert.NotSame(before, Control);

        Ride(1, 5);
        before = Control;
        // In mode 1 mission 5 stays 5 and the controller is the same object, so no reload happens.
        Send("HudController", "NextMission");
        Assert.Equal(5, PlayerPrefs.GetInt("selectedMissioin"));
        Assert.Same(before, Control);

        Ride(2, 3);
        before = Control;
        // In mode 2 the mission steps from 3 to 4 and the scene reloads.
        Send("HudController", "NextMission");
        Assert.Equal(4, PlayerPrefs.GetInt("selectedMissioin"));
        Assert.NotSame(before, Control);

        Send("GameController", "GameOver");
        before = Control;
        Send("HudController", "RetryButton");
        Assert.Equal(("Hud", 1f), (Host.Scene, Time.timeScale));
        Assert.NotSame(before, Control);
        Send("GameController", "GameOver");
        Send("HudController", "MainMenuButton");
        Assert.Equal(("Main", 1f), (Host.Scene, Time.timeScale));
    }

    [Fact]
    public void EscapePausesAndThePopupResumesRetriesOrLeaves()
    {
        Ride(3, 1);
        Key(KeyCode.Escape);
        Assert.Equal((true, 0f), (Control.pause_, Time.timeScale));
        Assert.Contains(Host.Drawn, d => d.StartsWith("texture pause_bg"));
        var z = Bike.position.z;
        Wait(0.5f);
        Assert.Equal(z, Bike.position.z);
        // Pause popup taps, in screen points: (440, 580) resumes, (640, 580) reloads the ride and
        // (850, 620) goes to bike_select, each with time back at 1; while paused the bike held its
        // z over half a second.
        Tap(440, 580);
        Assert.Equal((false, 1f), (Control.pause_, Time.timeScale));
        Key(KeyCode.Escape);
        var before = Control;
        Tap(640, 580);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotSame(before, Control);
        Wait(0.05f);
        Key(KeyCode.Escape);
        Tap(850, 620);
        Assert.Equal(("bike_select", 1f), (Host.Scene, Time.timeScale));
    }

    [Fact]
    public void PauseButtonsAndNoPauseAfterGameOver()
    {
        Ride(3, 1);
        Send("GameController", "PauseButton");
        Assert.Equal((0f, false), (Time.timeScale, Find("TopBar").activeSelf));
        Send("GameController", "ResumeButton");
        Assert.Equal((1f, true), (Time.timeScale, Find("TopBar").activeSelf));
        // HudController pauses by swapping panels and setting its static pauseBool, and logs an
        // interstitial ad call; its ResumeButton swaps the panels back and clears pauseBool.
        Send("HudController", "PauseButton");
        Assert.True(Hud.pausePannel.activeSelf && !Hud.hudPannel.activeSelf && HudController.pauseBool);
        Assert.Contains("ads: callInterstial", Log);
        Send("HudController", "ResumeButton");
        Assert.True(!Hud.pausePannel.activeSelf && Hud.hudPannel.activeSelf && !HudController.pauseBool);
        Send("GameController", "GameOver");
        Key(KeyCode.Escape);
        Assert.False(Control.pause_);
    }

    [Fact]
    public void GameOverFreezesShowsTheScoreAndItsButtonsReloadOrLeave()
    {
        PlayerPrefs.SetFloat("HighScore", 7.4f);
        Ride(3, 1);
        Wait(19);
        Send("GameController", "GameOver");
        Assert.Equal(0f, Time.timeScale);
        // Scores show as whole km: after Ride and 19 s the ride reads 3 km, and the stored 7.4
        // reads 7.
        Assert.Contains("label \"Score      : 3 km\"", Host.Drawn);
        Assert.Contains("label \"High Score : 7 km\"", Host.Drawn);
        var before = Control;
        // Game-over taps: (720, 580) reloads the ride and (520, 630) loads Main; both set time
        // back to 1.
        Tap(720, 580);
        Wait(0.05f);
        Assert.NotSame(before, Control);
        Assert.Equal(1f, Time.timeScale);
        Send("GameController", "GameOver");
        Tap(520, 630);
        Assert.Equal(("Main", 1f), (Host.Scene, Time.timeScale));
    }

    [Fact]
    public void ContinueRevivesTheRide()
    {
        Ride(3, 1);
        Send("GameController", "GameOver");
        Send("HudController", "GameOver");
        Assert.True(Hud.gameLosepannel.activeSelf && !Hud.hudPannel.activeSelf && !Find("TopBar").activeSelf);
        Tap(929, 592);
        Assert.Contains("ads: callIVideo", Log);
        Assert.Equal(0f, Time.timeScale);
        // The continue tap only logs the video call and keeps time frozen; ContinueWork is then
        // sent with the GameOver pref at 1, which it sets back to 0.
        PlayerPrefs.SetInt("GameOver", 1);
        var z = Bike.position.z;
        Send("HudController", "ContinueWork");
        Assert.True(!Hud.gameLosepannel.activeSelf && Hud.hudPannel.activeSelf && !Control.gameOver);
        Assert.Equal((0, 1f), (PlayerPrefs.GetInt("GameOver"), Time.timeScale));
        // ContinueWork moves the bike 50 ahead; the frame it ends, at timeScale 1 again, rides half a unit more.
        Assert.Equal(z + 50.5f, Bike.position.z, 2);
        Assert.Contains("bike: ResetGame", Log);
        Assert.Contains("spawner: ResetSpan", Log);
        Wait(1.9f);
        Assert.Single(Log.Split('\n'), l => l == "Reseted");
        Wait(0.2f);
        Assert.Equal(2, Log.Split('\n').Count(l => l == "Reseted"));
        Send("GameController", "GameOver");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TimeAttackRunsOutStopsTheBikeAndGoldBuysTime()
    {
        PlayerPrefs.SetInt("Gold", 3);
        Ride(2, 1);
        // In mode 2 mission 1, time runs out after 49 s but before 50.5 s past Ride.
        Wait(49);
        Assert.Equal(1f, Time.timeScale);
        Wait(1.5f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Hud.timesUpPannel.activeSelf && !Hud.hudPannel.activeSelf);
        Assert.False(Find("Bike1").GetComponent<BikeControlMain>().enabled);
        // ResetWithFive costs 2 gold (3 to 1) and buys about 10 s: at 30 units a second the bike
        // covers 295 to 305 units before time stops again.
        Send("HudController", "ResetWithFive");
        Assert.Equal((1, 1f), (PlayerPrefs.GetInt("Gold"), Time.timeScale));
        Assert.True(Find("Bike1").GetComponent<BikeControlMain>().enabled && !Hud.timesUpPannel.activeSelf);
        var z = Bike.position.z;
        Wait(11);
        Assert.InRange(Bike.position.z - z, 295, 305);
        Assert.Equal(0f, Time.timeScale);
        Send("HudController", "ResetWithFive");
        Assert.Equal((1, 0f), (PlayerPrefs.GetInt("Gold"), Time.timeScale));
        Assert.True(Hud.timesUpPannel.activeSelf);
        Send("HudController", "RestTimer");
        Assert.Equal(1f, Time.timeScale);
        Assert.InRange(Hud.timeVal, 9.5f, 10);
        Assert.True(Find("Bike1").GetComponent<BikeControlMain>().enabled);
    }

    [Fact]
    public void ClockCountsUpOutsideTimeAttackAndTheHudFollowsPrefsAndDistance()
    {
        Ride(3, 1);
        Wait(2);
        // After Ride and 2 s the label reads 2, not 3, so the clock counts up from the start tap
        // rather than from the load 1.1 s earlier.
        Assert.Equal("2M/S", Hud.TimeLabel.text);
        PlayerPrefs.SetString("SpeedVal", "88");
        PlayerPrefs.SetInt("Cash", 40);
        Wait(0.05f);
        Assert.Equal(("88", "40"), (Hud.SpeedLabel.text, Hud.CashLabel7.text));
        var distance = Vector3.Distance(Find("Checkpoint").transform.position, Bike.position);
        // Progress is 1 minus the bike's distance to Checkpoint over 3721, rounded to two places:
        // a distance of 3349 gives 1 - 0.9 = 0.10.
        Assert.Equal((float)Math.Round(1 - distance / 3721, 2), Hud.ProgressBar.value);
    }

    [Fact]
    public void HudButtonsReachTheBikeAndFireLatchesForThreeAndAHalfSeconds()
    {
        Ride(3, 1);
        Send("HudController", "fireButton");
        Assert.Equal(1, PlayerPrefs.GetInt("NosX"));
        Wait(2);
        // A second press 2 s in does not extend the latch: NosX is still 1 at 3.4 s after the
        // first press and 0 at 3.5 s.
        Send("HudController", "fireButton");
        Wait(1.4f);
        Assert.Equal(1, PlayerPrefs.GetInt("NosX"));
        Wait(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("NosX"));
        var buttons = new[]
        {
            ("fireButton", "FireMe"), ("punchButton", "PunchButton"), ("kickButton", "KickButton"), ("stuntButton", "StuntBike"),
            ("NosOn", "NitroOnButton"), ("NosOff", "NitroOffButton"), ("StuntButtonOn", "StuntButtonOn"), ("StuntButtonOff", "StuntButtonOff"),
        };
        foreach (var (button, message) in buttons)
        {
            Send("HudController", button);
            Assert.EndsWith("bike: " + message, Log.Trim());
        }
    }

    [Fact]
    public void BikeRidesThirtyUnitsASecondAndStopsWhenHidden()
    {
        Ride(3, 1);
        var z = Bike.position.z;
        Wait(1);
        Assert.Equal(z + 30, Bike.position.z, 2);
        Send("GameController", "HideComponent");
        z = Bike.position.z;
        Wait(1);
        Assert.Equal(z, Bike.position.z);
        Send("GameController", "ShowComponent");
        Assert.True(Bike.position.z > z);
    }

    [Fact]
    public void WheelShadowAndCentreFollowTheBike()
    {
        Load("Hud");
        Wait(0.05f);
        Find("Wheel").GetComponent<WheelCollider>().rpm = 60;
        Find("BikeBody").transform.localPosition = new Vector3(2, 0, 0);
        Bike.position = new Vector3(1.5f, 0, Bike.position.z);
        Wait(0.25f);
        // 60 rpm is 360 degrees a second, so 0.25 s turns the wheel mesh 90 degrees about z in the
        // negative sense, which the wrapped angle shows as 270.
        Assert.Equal(270, Find("WheelMesh").transform.localEulerAngles.z, 1);
        Assert.Equal(0, Find("BikeBody").transform.localPosition.x);
        Assert.Equal((1.5f, Bike.position.z), (Find("shadow").transform.position.x, Find("shadow").transform.position.z));
    }

    [Fact]
    public void RoadsSceneryAndCameraKeepAheadOfTheBike()
    {
        Load("Hud");
        Wait(2);
        var camera = Find("MainCamera").transform.position;
        Assert.Equal((Bike.position.z - 10, 5f), (camera.z, camera.y));
        Assert.Equal(50 + 23.44677f, Find("RoadSection(Clone)").transform.position.z, 2);
        Assert.Single(Host.Objects, g => g.name == "RoadSection(Clone)");
        Assert.Equal(Bike.position.z + 600, Find("Mountains").transform.position.z);
        Wait(5);
        Assert.Null(Find("CreatRoad"));
        Bike.position = new Vector3(0, 0, 2400);
        Wait(0.05f);
        Assert.Equal(3992, Find("RoadPiece1").transform.position.z);
    }

    [Fact]
    public void CarWithAFreeSideReturnsToTheMiddleAndABlockedOneHoldsItsLane()
    {
        Load("Hud");
        Wait(2);
        var car = Find("Opponent_AI2").transform;
        Assert.InRange(car.position.x, 2, 3.3f);
        // A steering angle from 300 to 359 is a small negative turn wrapped into 0 to 360, as the
        // car moves from its lane at 3.5 toward the middle.
        Assert.InRange(Get<Opponent_AI>("Opponent_AI2").w_l.localEulerAngles.y, 300, 359);
        Load("Hud");
        // Moving LeftBarrier to local z 998 blocks the car's free side, and it holds x 3.5
        // instead.
        Find("LeftBarrier").transform.localPosition = new Vector3(0, 0, 998);
        Wait(2);
        Assert.Equal(3.5f, Find("Opponent_AI2").transform.position.x);
    }

    [Fact]
    public void TorqueIsCutAtEachCarsSpeedAndGameOverBrakes()
    {
        Load("Hud");
        Wait(0.05f);
        var ai = Get<Opponent_AI>("Opponent_AI");
        var main = Get<Opponent_AI_Main>("Opponent_AI_Main");
        Assert.Equal((50f, 50f), (ai.wheels_[0].motorTorque, main.wheels_[0].motorTorque));
        // A speed of 12 is enough to cut Opponent_AI's torque and 34 to cut Opponent_AI_Main's;
        // both started at 50.
        ai.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 12);
        main.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 34);
        Wait(0.05f);
        Assert.Equal((0f, 0f), (ai.wheels_[1].motorTorque, main.wheels_[1].motorTorque));
        Assert.True(ai.GetComponent<AudioSource>().isPlaying);
        Send("GameController", "GameOver");
        Assert.All(ai.wheels_, w => Assert.Equal(100, w.brakeTorque));
        Assert.False(ai.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ThirdBulletExplodesTheCar()
    {
        Load("Hud");
        Wait(0.05f);
        var car = Find("Opponent_AI");
        for (int shot = 1; shot <= 3; shot++)
        {
            Assert.Null(Find("Explosion(Clone)"));
            // Each bullet is a trigger box tagged Bullet on the car's position, given one
            // Host.Frame; no explosion may appear before the third.
            var bullet = new GameObject("Bullet") { tag = "Bullet" };
            bullet.transform.position = car.transform.position;
            bullet.AddComponent<Collider>().isTrigger = true;
            Host.Frame();
        }
        Assert.True(car.GetComponent<Opponent_AI>().dest_);
        Assert.NotNull(Find("Explosion(Clone)"));
        // The CarDestroy tag follows the third hit within 0.8 s, not at once; the explosion is
        // gone within another 1.3 s while Smoke remains.
        Assert.NotEqual("CarDestroy", car.tag);
        Wait(0.8f);
        Assert.Equal("CarDestroy", car.tag);
        Wait(1.3f);
        Assert.Null(Find("Explosion(Clone)"));
        Assert.NotNull(Find("Smoke"));
    }

    [Fact]
    public void PlayerCollisionStopsTheCarEndsItsRunAndCountsAPunch()
    {
        Load("Hud");
        Wait(0.05f);
        var car = Get<Opponent_AI_Main>("Opponent_AI_Main");
        Bike.position = car.transform.position;
        Wait(0.05f);
        Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, PlayerPrefs.GetInt("PunchCount"));
        // The car stops and the punch counts at once, but its own run ends only within the next
        // second.
        Assert.False(car.game_over);
        Wait(1);
        Assert.True(car.game_over);
    }

    [Fact]
    public void CopterRunsFromFifteenSecondsPicksALaneFiresAndReturns()
    {
        Ride(0, 5);
        Wait(14);
        var sound = Get<AudioSource>("copter");
        Assert.False(sound.isPlaying);
        Wait(1.5f);
        Assert.True(sound.isPlaying);
        var soldier = Find("soldier").GetComponent<Animation>();
        // Frames are stepped one by one, at most 600, until the soldier fires, so the copter's x
        // is read on the first firing frame and must sit within 0.1 of one of the three lanes.
        for (int frame = 0; frame < 600 && !soldier.IsPlaying("Fire_squat"); frame++) Host.Frame();
        var x = Find("copter").transform.position.x;
        Assert.Contains(new[] { 3.0f, 4.2f, 5.5f }, lane => Math.Abs(lane - x) < 0.1f);
        // hit_area, x_value and isgo are static on copter_drive and read without an instance;
        // hit_area is non-zero only while the soldier fires.
        Assert.NotEqual(Vector3.zero, copter_drive.hit_area);
        Wait(1);
        Assert.NotNull(Find("Impact(Clone)"));
        Assert.NotEqual(0, Find("rotor").transform.localEulerAngles.y);
        for (int frame = 0; frame < 600 && soldier.IsPlaying("Fire_squat"); frame++) Host.Frame();
        Assert.Equal((Vector3.zero, 1000f), (copter_drive.hit_area, copter_drive.x_value));
        Wait(6);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void CopterEscapePausesAndItsEndStoresBestMilesAndCrashes()
    {
        Ride(0, 9);
        Wait(3);
        Key(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Key(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        // Setting isgo by hand ends the copter run: within 0.05 s the crash is logged, n1 is
        // hidden and bmiles is stored.
        copter_drive.isgo = true;
        Wait(0.05f);
        Assert.Contains("road_control: crash", Log);
        Assert.False(Find("n1").activeSelf);
        Assert.InRange(PlayerPrefs.GetFloat("bmiles"), 0.25f, 0.4f);
        Wait(20);
        Assert.False(Get<AudioSource>("copter").isPlaying);
        PlayerPrefs.SetInt("Sound", 1);
        Ride(0, 9);
        Wait(0.05f);
        copter_drive.isgo = true;
        Wait(0.05f);
        Assert.Single(Log.Split('\n'), l => l == "road_control: crash");
    }

    [Fact]
    public void PickupsAndHurdlesAreClearedBehindTheBike()
    {
        Load("Hud");
        // Pickups are cleared behind the bike: collectGold is there at 5.5 s and gone at 6 s, and
        // DestroyPoint goes by 7.5 s while one Hurdle exists.
        Wait(5.5f);
        Assert.NotNull(Find("collectGold"));
        Wait(0.5f);
        Assert.Null(Find("collectGold"));
        Assert.NotNull(Find("DestroyPoint"));
        Assert.Single(Host.Objects, g => g.tag == "Hurdle");
        Wait(1.5f);
        Assert.Null(Find("DestroyPoint"));
    }
}
