/*
 * Drives the loading, story, legacy OnGUI menu and main menu scenes through the SceneTest helpers
 * and checks what they draw, store in PlayerPrefs, log and load. Each test starts from the state
 * the SceneTest constructor sets up: cleared prefs, a 1280x800 screen and a zeroed
 * NguiMainContorller.onceDailyBonus, so the first load of bike_select in a test counts as the
 * first start of a session. Taps on the legacy menu use layout coordinates, and the scaling test
 * shows those coordinates follow the screen size. NguiMainContorller tests act by sending the same
 * messages its buttons send, and then read panel activity through the Menu property and Find.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Loading, story, the legacy OnGUI menu and the main menu.</summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void LoadingOpensTheMainMenuAfterOneSecond()
    {
        Load("Loading");
        // LoadsAfter checks that the scene is still Loading at 0.95 s and that bike_select is
        // loaded by 1.05 s.
        LoadsAfter(1, "bike_select");
    }

    [Fact]
    public void StoryDrawsItsTextThenLoadsMain()
    {
        Load("Story");
        // Text and textures are recorded in Host.Drawn only while frames run, so every drawing
        // assertion needs a short wait first.
        Wait(0.1f);
        Assert.Contains("label \"Warning Correction\"", Host.Drawn);
        Assert.Equal(5, Host.Drawn.Count(d => d.StartsWith("label")));
        // The 0.1 s already waited plus this delay means Main is expected about 2.5 s after Story
        // loads.
        LoadsAfter(2.4f, "Main");
    }

    [Fact]
    public void LegacyMenuButtonsOpenThePickerAndTheLinks()
    {
        Load("Main");
        Wait(0.1f);
        Assert.Contains("texture Bg_ (0, 0, 1280, 800)", Host.Drawn);
        // These two taps each log one OpenURL line; the count of https lines below tells them
        // apart from any other logging.
        Tap(640, 500);
        Tap(640, 600);
        Assert.Equal(2, Log.Split('\n').Count(l => l.StartsWith("Application.OpenURL: https://")));
        // (640, 400) is the centre of the 1280x800 layout and switches screenInt to the map
        // picker, which is drawn a frame later.
        Tap(640, 400);
        Assert.Equal(1, Get<MainUi>("MainUi").screenInt);
        Wait(0.05f);
        Assert.Contains(Host.Drawn, d => d.StartsWith("texture map1"));
    }

    [Fact]
    public void SoundButtonFlipsTheStoredSettingAndTheSources()
    {
        Load("Main");
        Wait(0.1f);
        Assert.Contains(Host.Drawn, d => d.StartsWith("button Sound_ "));
        // The first tap stores Sound as 1 and stops objsound_, and the second tap restores 0 and
        // starts both sources again.
        Tap(1200, 80);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(Get<AudioSource>("objsound_").isPlaying);
        Wait(0.05f);
        Assert.Contains(Host.Drawn, d => d.StartsWith("button Sound_off "));
        Tap(1200, 80);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Get<AudioSource>("objsound_").isPlaying && Get<AudioSource>("MainUi").isPlaying);
    }

    [Fact]
    public void PickerPlayLoadsBikeSelectionAfterHalfASecond()
    {
        Load("Main");
        Wait(0.1f);
        Tap(640, 400);
        // The play button in the picker's corner starts a half-second delay before bike_select
        // loads.
        Tap(1170, 750);
        LoadsAfter(0.5f, "bike_select");
    }

    [Fact]
    public void LockedMapsCanBeBrowsedButOnlyMapOneOrUnlockedMapsAreStored()
    {
        // Map 3 is unlocked before the load so that one step through the picker lands on a locked
        // map and the next on an unlocked one.
        PlayerPrefs.SetInt("selectedMap3Unlock", 1);
        Load("Main");
        Wait(0.1f);
        Tap(640, 400);
        // The first step right shows the lock texture and leaves the stored map at 1, because only
        // a browsable locked map is reached.
        Tap(1150, 400);
        Wait(0.05f);
        Assert.Contains(Host.Drawn, d => d.StartsWith("texture lock_"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedMap"));
        Tap(1150, 400);
        Wait(0.05f);
        Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("texture lock_"));
        Assert.Equal(3, PlayerPrefs.GetInt("selectedMap"));
        // Two steps left return to map 1, where the left arrow is no longer drawn, and the stored
        // map is 1 again.
        Tap(100, 400);
        Tap(100, 400);
        Assert.Equal(1, Get<MainUi>("MainUi").selectedMap);
        Assert.Equal(1, PlayerPrefs.GetInt("selectedMap"));
        Wait(0.05f);
        Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("button left_"));
        // The bottom-left button returns screenInt to 0, the main screen.
        Tap(100, 750);
        Assert.Equal(0, Get<MainUi>("MainUi").screenInt);
    }

    [Fact]
    public void TapsFollowTheLayoutScaledToTheScreen()
    {
        // At 2560x1600 the layout is doubled, so (640, 400) misses the button while (1280, 800),
        // the same layout point scaled by 2, opens the picker.
        Screen.SetResolution(2560, 1600, false);
        Load("Main");
        Wait(0.1f);
        Tap(640, 400);
        Assert.Equal(0, Get<MainUi>("MainUi").screenInt);
        Tap(1280, 800);
        Assert.Equal(1, Get<MainUi>("MainUi").screenInt);
    }

    [Fact]
    public void EscapeOpensTheQuitPopupWhoseButtonsCloseItOrQuit()
    {
        Load("Main");
        Wait(0.1f);
        Tap(640, 400);
        // Key presses Escape and runs two frames; the quit popup is then drawn in place of the map
        // picker.
        Key(KeyCode.Escape);
        Assert.Contains(Host.Drawn, d => d.StartsWith("texture quit_"));
        Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("texture map1"));
        // The right-hand popup button clears quit_bool, and after a second Escape the left-hand
        // one requests quit.
        Tap(750, 540);
        Assert.False(Get<MainUi>("MainUi").quit_bool);
        Key(KeyCode.Escape);
        Tap(500, 540);
        Assert.True(Host.QuitRequested);
    }

    static NguiMainContorller Menu => Get<NguiMainContorller>("NguiMainContorller");

    /// <summary>
    /// The base constructor zeroes onceDailyBonus, so the first load shows the daily bonus and the
    /// second load in the same test opens the menu directly.
    /// </summary>
    [Fact]
    public void FirstStartOfASessionShowsTheDailyBonusLaterStartsTheMenu()
    {
        Load("bike_select");
        Wait(0.05f);
        Assert.True(Menu.DailyBonusPannel.activeSelf);
        Assert.False(Menu.MenuPannel.activeSelf);
        // With cleared prefs, Music reads 1 after the first start, and the audio-on button is
        // expected within one more second.
        Assert.Equal(1f, PlayerPrefs.GetFloat("Music"));
        Wait(1f);
        Assert.True(Menu.AudioOnButton.activeSelf);
        Load("bike_select");
        Wait(0.05f);
        Assert.False(Menu.DailyBonusPannel.activeSelf);
        Assert.True(Menu.MenuPannel.activeSelf);
    }

    [Fact]
    public void EveryPanelOpensAndClosesBackToWhereItWas()
    {
        Load("bike_select");
        // The first start shows the daily bonus panel; closing it first makes the menu the visible
        // panel that every open and close pair is checked against.
        Send("NguiMainContorller", "DailyBonusReverse");
        var pairs = new[]
        {
            ("MoreGameButton", "MoreGameButtonReturn", "MoreGamePannel"), ("GooglePlayButton", "GooglePlayButtonReturn", "GooglePlayPannel"),
            ("GaragePage", "GaragePageReturn", "GaragePagePannel"), ("ProfilePage", "ProfilePageReturn", "ProfilePannel"),
            ("DailyBonusButton", "DailyBonusReverse", "DailyBonusPannel"), ("SpinWinPage", "SpinWinPageReverse", "SpinWinPannel"),
            ("PlayButton", "PlayButtonRev", "MapPannel"), ("NewsButton", "NewsButtonRev", "NewsPannel"),
            ("HelpButton", "HelpButtonRev", "HelpPannel"), ("SettingButton", "SettingButtonRev", "SettingPannel"),
            ("ShowStorePannel", "HideStorePannel", "StorePannel"), ("QuitScreen", "QuitBackScreen", "QuitPannel"),
        };
        foreach (var (open, close, panel) in pairs)
        {
            Send("NguiMainContorller", open);
            // The message name is passed as the assertion's user message so a failure names the
            // pair that broke.
            Assert.True(Find(panel).activeSelf && !Menu.MenuPannel.activeSelf, open);
            Send("NguiMainContorller", close);
            Assert.True(!Find(panel).activeSelf && Menu.MenuPannel.activeSelf, close);
        }
        var inner = new[]
        {
            ("GaragePage", "modeSelection", "modeSelectionRev", "ModePannel"), ("modeSelection", "MapSelection", "MapSelectionRev", "MapPannel"),
            ("MapSelectionRev", "SelectionPannel", "SelectionPannelRev", "StagePannel"), ("SettingButton", "ShowAudioPannel", "HideAudioPannel", "Setting_inner_Audio"),
            ("SettingButton", "ShowControlPannel", "HideControlPannel", "ControlsPannel"), ("SettingButton", "ShowLanguagesPannel", "HideLanguagesPannel", "LanguagesPannel"),
            ("SettingButton", "ShowConnectPannel", "HideConnectPannel", "ConnectPannel"), ("SettingButton", "ShowHelpPannel", "HideHelpPannel", "HelpPannell"),
        };
        // Entries run in order without reloading, so each parent message acts on whatever state
        // the previous entry left, and the snapshot taken after it is what closing the inner panel
        // must restore.
        foreach (var (parent, open, close, panel) in inner)
        {
            Send("NguiMainContorller", parent);
            var back = Shown();
            Send("NguiMainContorller", open);
            Assert.True(Find(panel).activeSelf, open);
            Send("NguiMainContorller", close);
            Assert.Equal(back, Shown());
        }
    }

    /// <summary>
    /// Instantiated copies are named with a (Clone) suffix and can appear while frames run between
    /// two snapshots, so they are left out of the comparison.
    /// </summary>
    static GameObject[] Shown() => Host.Objects.Where(g => g.activeSelf && !g.name.EndsWith("(Clone)")).ToArray();

    [Fact]
    public void QuitScreenActsOnlyOverTheMenuAndQuitPressQuits()
    {
        Load("bike_select");
        Wait(0.05f);
        // While the daily bonus panel covers the menu, QuitScreen leaves the quit panel hidden;
        // only after the bonus closes does it open.
        Send("NguiMainContorller", "QuitScreen");
        Assert.False(Menu.QuitPannel.activeSelf);
        Send("NguiMainContorller", "DailyBonusReverse");
        Send("NguiMainContorller", "QuitScreen");
        Assert.True(Menu.QuitPannel.activeSelf);
        Send("NguiMainContorller", "QuitPress");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LoadingButtonsAndAdsReachTheirTargets()
    {
        Load("bike_select");
        Send("NguiMainContorller", "LoadingMissions");
        Assert.True(Menu.loadingUi.activeSelf && !Menu.MapPannel.activeSelf);
        // The three ad messages together are expected to log two interstitial lines, one video
        // line and one rate line.
        foreach (var ad in new[] { "CallAdd", "CallVideoOvide", "CallRateOvide" }) Send("NguiMainContorller", ad);
        Assert.Equal(2, Log.Split('\n').Count(l => l == "ads: callInterstial"));
        Assert.Contains("ads: callIVideo", Log);
        Assert.Contains("ads: callIRate", Log);
        Send("NguiMainContorller", "LoadingOtherModes");
        LoadsAfter(1, "gameplay_Harley 2");
        // The scene is reloaded because LoadingOtherModes has already left bike_select.
        Load("bike_select");
        Send("NguiMainContorller", "LoadGame");
        LoadsAfter(1, "Hud");
    }

    [Fact]
    public void AudioButtonsSliderAndWallet()
    {
        // Cash is set before the load and Gold after it, so the labels read 250 and 7 only if they
        // are refreshed from the stored values after the first-visit payment.
        PlayerPrefs.SetInt("Cash", 250);
        Load("bike_select");
        Wait(0.05f);
        var music = Get<AudioSource>("NguiMainContorller");
        Send("NguiMainContorller", "AudioOff");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicStatus"));
        Assert.False(music.isPlaying);
        Send("NguiMainContorller", "AudioON");
        Assert.Equal(1, PlayerPrefs.GetInt("MusicStatus"));
        Assert.True(music.isPlaying && music.loop);
        // The slider value is copied to the Music pref and to the source volume only when
        // MusicSlideVal is sent, as a slider change event would do.
        Menu.Music.value = 0.25f;
        Send("NguiMainContorller", "MusicSlideVal");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(0.25f, music.volume);
        PlayerPrefs.SetInt("Gold", 7);
        Wait(0.05f);
        Assert.Equal("250", Menu.CashLabel.text);
        Assert.Equal("7", Menu.GoldLabel.text);
    }

    /// <summary>
    /// Concatenating with an empty string calls DateTime.ToString in the current culture, the same
    /// text Convert.ToDateTime parses back in the test below.
    /// </summary>
    static string HoursAgo(double hours) => string.Empty + (DateTime.Now - TimeSpan.FromHours(hours));

    /// <summary>
    /// Reads the active state of Tick1 to Tick5 in that order, so index 0 is Tick1.
    /// </summary>
    static bool[] Ticks => Enumerable.Range(1, 5).Select(i => Find("Tick" + i).activeSelf).ToArray();

    [Fact]
    public void FirstVisitPaysDayOne()
    {
        Load("bike_select");
        Wait(0.05f);
        Assert.Equal(1, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(new[] { true, false, false, false, false }, Ticks);
        Assert.True(PlayerPrefs.HasKey("lastDate"));
    }

    [Fact]
    public void DailyRewardPaysEveryDayPassedAndMovesTheDate()
    {
        // A last date 50 hours back spans two full days; the test expects Gold 2, Cash 100 and
        // TickDay 1, with the first two ticks shown and the date moved to now.
        PlayerPrefs.SetString("lastDate", HoursAgo(50));
        PlayerPrefs.SetInt("RewardGiven", 0);
        Load("bike_select");
        Wait(0.05f);
        Assert.Equal((2, 100, 1), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Cash"), PlayerPrefs.GetInt("TickDay")));
        Assert.Equal(new[] { true, true, false, false, false }, Ticks);
        Assert.True((DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("lastDate"))).TotalMinutes < 1);

        // A date 121 hours back spans five days; after reopening the bonus, Gold is expected to
        // rise from 2 to 13, Cash from 100 to 1100, TickDay to 4, and all five ticks to be shown.
        PlayerPrefs.SetString("lastDate", HoursAgo(121));
        Send("NguiMainContorller", "DailyBonusReverse");
        Send("NguiMainContorller", "DailyBonusButton");
        Assert.Equal((13, 1100, 4), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Cash"), PlayerPrefs.GetInt("TickDay")));
        Assert.Equal(new[] { true, true, true, true, true }, Ticks);
    }

    [Fact]
    public void AVisitWithinADayPaysNothingAndKeepsTheDate()
    {
        var earlier = HoursAgo(10);
        // Ten hours is less than a day, so the stored date text must come back unchanged and no
        // gold paid.
        PlayerPrefs.SetString("lastDate", earlier);
        PlayerPrefs.SetInt("RewardGiven", 0);
        // With TickDay 2 and no payment, only the third tick is expected to be shown.
        PlayerPrefs.SetInt("TickDay", 2);
        Load("bike_select");
        Wait(0.05f);
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(earlier, PlayerPrefs.GetString("lastDate"));
        Assert.Equal(new[] { false, false, true, false, false }, Ticks);
    }

    [Fact]
    public void ModesMissionsAndUnlockedMaps()
    {
        PlayerPrefs.SetInt("UnloackedMissioin", 3);
        Load("bike_select");
        Wait(0.05f);
        // With three missions unlocked, MissionMap1 to MissionMap3 are shown and MissionMap4 is
        // hidden.
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(1, 4).Select(i => Find("MissionMap" + i).activeSelf));
        var modes = new[] { "CareerMode", "CheckpointMode", "TimeAttackMode", "TeaTimeMode" };
        for (int mode = 0; mode < 4; mode++)
        {
            // Each mode message stores its position in the modes array, 0 to 3, as selectedMode.
            Send("MainMenuController", modes[mode]);
            Assert.Equal(mode, PlayerPrefs.GetInt("selectedMode"));
        }
        Send("MainMenuController", "Map2Selected");
        // Picking map 2 also resets the stored mission to 1, and Mission7 then stores 7 and starts
        // the one-second load of the gameplay scene.
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("selectedMap"), PlayerPrefs.GetInt("selectedMissioin")));
        Send("MainMenuController", "Mission7");
        Assert.Equal(7, PlayerPrefs.GetInt("selectedMissioin"));
        LoadsAfter(1, "gameplay_Harley 2");
    }

    [Fact]
    public void FirstStartShowsOneMissionMap()
    {
        Load("bike_select");
        Wait(0.05f);
        // With cleared prefs the first start stores one unlocked mission and shows only the first
        // mission map.
        Assert.Equal(1, PlayerPrefs.GetInt("UnloackedMissioin"));
        Assert.Equal(new[] { true, false }, new[] { Find("MissionMap1").activeSelf, Find("MissionMap2").activeSelf });
    }

    [Fact]
    public void ToggleButtonSwapsItsTwoStates()
    {
        Load("bike_select");
        Send("toggleButtonNew", "clickButton1");
        Assert.Equal((false, true), (Find("btnOn").activeSelf, Find("btnOff").activeSelf));
        Get<toggleButtonNew>("toggleButtonNew").clickButton2(); // as a bound click event calls it
        // A direct call does not end the frame as Send does, so one frame is run before the
        // buttons are read.
        Host.Frame();
        Assert.Equal((true, false), (Find("btnOn").activeSelf, Find("btnOff").activeSelf));
    }

    [Fact]
    public void MenuTrafficSpawnsInTurnAndTheRoadScrollsAndWraps()
    {
        Load("bike_select");
        Wait(1.05f);
        // After 1.05 s only the MenuCar2 clone exists; after six more seconds the clones appear in
        // the order 2, 3, 1.
        Assert.Equal(new[] { "MenuCar2(Clone)" }, Host.Objects.Where(g => g.name.StartsWith("MenuCar")).Select(g => g.name));
        Wait(6);
        Assert.Equal(new[] { "MenuCar2(Clone)", "MenuCar3(Clone)", "MenuCar1(Clone)" }, Host.Objects.Where(g => g.name.StartsWith("MenuCar")).Select(g => g.name));
        // About 7 s after the load, Road1 is expected between 100 and 124 on x and Background2
        // between 50 and 56.
        Assert.InRange(Find("Road1").transform.position.x, 100, 124);
        Assert.InRange(Find("Background2").transform.position.x, 50, 56);
    }

    [Fact]
    public void MenuMusicFollowsTheStoredMusicSetting()
    {
        Load("bike_select");
        Wait(0.05f);
        // AudioOff is stored, so the next load must start with music_manager muted, the
        // controller's source silent and only the audio-off button shown.
        Send("NguiMainContorller", "AudioOff");
        Load("bike_select");
        Wait(0.05f);
        Assert.True(Get<AudioSource>("music_manager").mute);
        Assert.False(Get<AudioSource>("NguiMainContorller").isPlaying);
        Assert.True(Menu.AudioOffButton.activeSelf && !Menu.AudioOnButton.activeSelf);
        Send("NguiMainContorller", "AudioON");
        Load("bike_select");
        Wait(0.05f);
        Assert.False(Get<AudioSource>("music_manager").mute);
    }
}
