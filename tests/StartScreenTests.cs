/*
 * Drives the start screen through the Play harness and checks what it shows and saves. Each test
 * loads the "StartScreen" scene, sends commands through Do, then reads objects, labels and
 * SavedData. SavedData is seeded before a load, and the screen reads it when it loads. RecordOf
 * writes other players' rows to the GameSparks backend before the leaderboard test loads the
 * screen.
 */
using System.Linq;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 7: the start screen.</summary>
public class StartScreenTests : Play
{
    /// <summary>Another player's record on the backend, logged from their own device.</summary>
    static void RecordOf(string device, string name, long levelsPassed, float averageTime)
    {
        // Authenticating first ties the name change and the logged event that follow to this
        // device's player. Send(null) passes no response callback.
        new DeviceAuthenticationRequest().SetDeviceId(device).Send(null);
        new ChangeUserDetailsRequest().SetDisplayName(name).Send(null);
        // AVG_TIME is sent in hundredths of a second and truncated by the long cast: 40f becomes
        // 4000, and 30.55f would become 3055.
        new LogEventRequest().SetEventKey(GameSparksController.LEADERBOARD).SetEventAttribute("LEVELS_PASSED", levelsPassed)
            .SetEventAttribute("AVG_TIME", (long)(averageTime * 100)).Send(null);
    }

    [Fact]
    public void MenuPanelsOpenOneAtATimeAndCloseAfterTheirTween()
    {
        Load("StartScreen");
        // Opening the settings panel next shows that only one panel stays active at a time.
        Do("call GUIStartScreen.Start_Pressed");
        Assert.True(Object("WorldSelectionPanel").activeSelf);
        Do("call GUIStartScreen.Setting_Pressed");
        // 0.4 seconds lets the fade-in tween finish, so the alpha is exactly 1.
        Do("wait 0.4");
        Assert.True(Object("SettingPanel").activeSelf);
        Assert.Equal(1f, Find<TweenAlpha>("SettingPanel").value);
        Assert.False(Object("WorldSelectionPanel").activeSelf);
        // Pressing the settings button again closes the panel, but it stays active until its
        // 0.4-second tween ends.
        Do("call GUIStartScreen.Setting_Pressed");
        Assert.True(Object("SettingPanel").activeSelf);
        Do("wait 0.4");
        Assert.False(Object("SettingPanel").activeSelf);
    }

    [Fact]
    public void SettingsAreSavedAndTheMusicToggleMutesTheMenuMusic()
    {
        Load("StartScreen");
        Do("call UIToggle@MusicToggle.OnClick");
        Do("call UIToggle@SFXToggle.OnClick");
        Do("call UIToggle@BloodToggle.OnClick");
        Assert.True(SavedData.muteMusic && SavedData.muteSFX && SavedData.bloody);
        Assert.True(HomeManager.Instance.musicSource.mute);
        // Reloading checks that the toggles read back the saved flags.
        Load("StartScreen");
        Assert.True(Find<UIToggle>("MusicToggle").value);
        Level();
        // With SFX muted, taking a coin in a level plays no one-shot sound.
        Do("raise EventTakingCoin 1");
        Assert.Null(SFXManager.Instance.sfxSource.lastOneShot);
    }

    [Fact]
    public void StatisticsBoardShowsUnlockedPassedDeathsAverageTimeAndName()
    {
        SavedData.AddLevelPassed("Level1_01_build");
        SavedData.AddLevelPassed("Level1_02_build");
        SavedData.SetLevelResult("Level1_01_build", 30.5f, 1, 2);
        SavedData.SetLevelResult("Level1_02_build", 45.49f, 2, 1);
        SavedData.AddLevelUnlocked("Level1_03_build");
        SavedData.displayName = "Jane";
        Load("StartScreen");
        Assert.Equal("Levels Unlocked: 2", Text("UnlockedLevels"));
        Assert.Equal("Levels Passed: 2", Text("PassedLevels"));
        // The two trailing counts of the results sum to 3 in either order (1+2 and 2+1).
        Assert.Equal("Total Deaths: 3", Text("Deaths"));
        // Average of 30.5 and 45.49 is 37.995 seconds, shown as minutes:seconds:hundredths with
        // the last digit dropped: 00:37:99.
        Assert.Equal("Avr Time: 00:37:99", Text("AverageTime"));
        Assert.Equal("Jane", Text("Username"));
    }

    [Fact]
    public void WithNoLevelPassedTheAverageTimeIsZeroAndTheNameNoname()
    {
        Load("StartScreen");
        Assert.Equal("Avr Time: 00:00:00", Text("AverageTime"));
        Assert.Equal("Noname", Text("Username"));
    }

    [Fact]
    public void DefaultLevelsAreUnlockedOnceAndTheSecondWorldOpensAfterFiveLevels()
    {
        Load("StartScreen");
        // Loading twice checks that the default unlocks are not added a second time.
        Load("StartScreen");
        Assert.Equal(new[] { "Level1_01_build" }, SavedData.levelsUnlocked);
        Assert.Equal(new[] { "World_1", "World_2" }, SavedData.worldsUnlocked);
        // Passing every World_1 level unlocks the first level of World_2 on the next load.
        foreach (var level in LevelData.GetWorld("World_1").levels) SavedData.AddLevelPassed(level.levelID);
        Load("StartScreen");
        Assert.Equal(new[] { "Level1_01_build", "Level2_01_build" }, SavedData.levelsUnlocked);
    }

    [Fact]
    public void AWorldsGridShowsLocksRanksAndRecordsAndAnUnlockedLevelLoadsItsScene()
    {
        SavedData.AddLevelPassed("Level1_01_build");
        SavedData.AddLevelUnlocked("Level1_02_build");
        SavedData.SetLevelResult("Level1_01_build", 75.5f, 2, 0);
        Load("StartScreen");
        Do("call GUIStartScreen.Start_Pressed");
        // One passed level out of World_1's five.
        Assert.Equal("1/5", Find<WorldBehaviour>("World_1").totalLevelsLabel.text);
        Do("call GUIStartScreen.OpenLevelGrid_Clicked World_1_Levels");
        var first = Find<LevelSelection>();
        // 75.5 seconds is 1 minute, 15 seconds and 50 hundredths.
        Assert.Equal("01:15:50", first.recordLabel.text);
        // A rank of 2 fills two of the three coin sprites.
        Assert.Equal(new[] { "coin_gold", "coin_gold", "coin_gold_empty" }, first.rankSprites.Select(m => m.spriteName));
        // The third level button is past the unlocked Level1_02_build, so it shows a closed door.
        Assert.Equal("close_door", Engine.sceneObjects.SelectMany(o => o.GetComponents<LevelSelection>()).ElementAt(2).levelSprite.spriteName);
        // Clicking that locked level leaves the scene unchanged even after a wait.
        Do("call LevelSelection#2.LoadLevel_Clicked");
        Do("wait 0.2");
        Assert.Equal("StartScreen", Scene);
        // Index 1 is Level1_02_build, which was unlocked above.
        Do("call LevelSelection#1.LoadLevel_Clicked");
        Assert.True(Object("LoadingLevelPanel").activeSelf);
        // A single engine step is enough to see the menu music fading before the scene changes.
        Engine.Step();
        Assert.True(HomeManager.Instance.musicSource.volume < 1f);
        Do("wait 0.1");
        Assert.Equal("Level1_02_build", Scene);
    }

    [Fact]
    public void LeaderboardsComeFromTheServerWithThePlayersOwnRowHighlighted()
    {
        RecordOf("phone-2", "Ann", 3, 40f);
        RecordOf("this-device", "Jane", 1, 30f);
        // Clears the GameSparks session that the RecordOf calls left behind before the screen
        // loads.
        GS.current = null;
        Load("StartScreen");
        Do("call GUIStartScreen.Leaderboard_Pressed");
        Engine.Run(0.5f);
        var rows = Object("GlobalGrid").transform.Cast<Transform>().Select(t => t.GetComponent<PlayerRecord>()).ToList();
        // Ann, with 3 levels passed, ranks above Jane, with 1.
        Assert.Equal(new[] { "Ann", "Jane" }, rows.Select(r => r.nameLabel.text));
        // Ann's 4000 hundredths come back as 40 seconds.
        Assert.Equal("00:40:00", rows[0].averageTimeLabel.text);
        // Only the second row, for "this-device", uses its highlight colour on the name label.
        Assert.Equal(rows[1].color, rows[1].nameLabel.color);
        Assert.NotEqual(rows[0].color, rows[0].nameLabel.color);
        // The around-me board also lists both players.
        Assert.Equal(2, Object("AroundGrid").transform.childCount);
        Assert.True(Object("AroundLeaderboard").activeSelf);
        Do("call GUIStartScreen.WorldWideLeaderboard_pressed");
        Assert.True(Object("GlobalLeaderboard").activeSelf);
        Assert.False(Object("AroundLeaderboard").activeSelf);
    }

    [Fact]
    public void WithoutARecordOrOfflineTheBoardsSaySo()
    {
        Load("StartScreen");
        Assert.Equal("You don't have any record!", Text("AroundMessage"));
        Assert.Equal("There is no record", Text("GlobalMessage"));
        // With the backend unavailable and not authorized, both boards report a load failure and
        // no name popup opens.
        GS.Available = false;
        GameSparksService.isAuthorized = false;
        Load("StartScreen");
        Assert.Equal("Disconnected", Text("ConnectionLabel"));
        Assert.Equal("Could not load leaderboard", Text("GlobalMessage"));
        Assert.Equal("Could not load leaderboard", Text("AroundMessage"));
        Assert.False(Object("DisplayNamePopup").activeSelf);
    }

    [Fact]
    public void SignInAsksForADisplayNameAndIgnoresAnEmptyOne()
    {
        Load("StartScreen");
        Assert.Equal("Connected", Text("ConnectionLabel"));
        Assert.False(Object("CheckingConnectionPanel").activeSelf);
        Assert.True(Object("DisplayNamePopup").activeSelf);
        // A name made only of whitespace is rejected and the popup stays open.
        Do("set UIInput@DisplayNameField.value \"  \"");
        Do("call GUIStartScreen.SumitDisplayName_Pressed");
        Assert.True(Object("DisplayNamePopup").activeSelf);
        Do("set UIInput@DisplayNameField.value Jane");
        Do("call GUIStartScreen.SumitDisplayName_Pressed");
        Assert.False(Object("DisplayNamePopup").activeSelf);
        Assert.Equal("Jane", SavedData.displayName);
        Assert.Equal("Jane", Text("Username"));
    }

    [Fact]
    public void ASyncBringsBackTheCloudCopyAndRefreshesStatisticsAndLevels()
    {
        SavedData.AddLevelPassed("Level1_01_build");
        SavedData.AddLevelUnlocked("Level1_02_build");
        SavedData.SetLevelResult("Level1_01_build", 20f, 1, 0);
        SavedData.totalCoin = 300;
        Load("StartScreen");
        // The first load stores the progress. Wiping PlayerPrefs then leaves only that copy for
        // the second load to restore coins, statistics and unlocks from.
        PlayerPrefs.DeleteAll();
        GameSparksService.isAuthorized = false;
        Load("StartScreen");
        Assert.Equal(300, SavedData.totalCoin);
        Assert.Equal("Levels Passed: 1", Text("PassedLevels"));
        Assert.Equal("Avr Time: 00:20:00", Text("AverageTime"));
        Do("call GUIStartScreen.Start_Pressed");
        Do("call GUIStartScreen.OpenLevelGrid_Clicked World_1_Levels");
        // Index 1, Level1_02_build, is open again after the restore.
        Assert.Equal("open_door", Engine.sceneObjects.SelectMany(o => o.GetComponents<LevelSelection>()).ElementAt(1).levelSprite.spriteName);
    }

    [Fact]
    public void DebugButtonsUnlockEveryLevelButTheTutorialAddCoinsShowAnAdAndQuit()
    {
        Load("StartScreen");
        Do("call GUIStartScreen.UnlockAllLevel_Pressed");
        // Every level except the tutorial is unlocked: seven entries.
        Assert.Equal(7, SavedData.levelsUnlocked.Count);
        Assert.DoesNotContain("Tutorial", SavedData.levelsUnlocked);
        Do("call GUIStartScreen.Add1000Coin");
        Assert.Equal(1000, SavedData.totalCoin);
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        // Console output is captured to check that the ad call writes "interstitial". The console
        // is restored before the assert, so a failed assert does not leave output redirected.
        System.Console.SetOut(output);
        Do("call GUIStartScreen.ShowCB_Pressed");
        System.Console.SetOut(console);
        Assert.Contains("interstitial", output.ToString());
        Do("call GUIStartScreen.QuitApplication_Pressed");
        Assert.True(Application.quitRequested);
    }
}
