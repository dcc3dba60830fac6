/*
 * Tests a level from its intro to its end: the HUD, pause, the completion screen with time, rank
 * and coin bonus, the saved results and the backend's recorded events, replay, the next-level and
 * menu buttons, the flash bang and the tutorial. Complete plays a level for a set time, enters the
 * door and waits 3 s, so a test can read the saved result right after.
 */
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8 to 15: a level and the tutorial.</summary>
public class LevelTests : Play
{
    /// <summary>Plays a level for the given seconds, then goes through its door.</summary>
    static void Complete(float seconds, string level = "Level1_01_build")
    {
        Level(level);
        Engine.Run(seconds);
        Do("raise EventEnteredNextLevelDoor");
        Engine.Run(3f);
    }

    [Fact]
    public void ALevelShowsItsNameRecordAndRanksThenPlaysWhenTheIntroEnds()
    {
        // A record of 42.25 s reads 00:42:25, as minutes, seconds and hundredths, and the 30 s
        // gold time reads 00:30:00; the level stays in INITIALIZATION until the intro ends.
        SavedData.SetLevelResult("Level1_01_build", 42.25f, 2, 0);
        Load("Level1_01_build");
        Assert.Equal("Level 1-1", Text("LevelName", "PausingUI"));
        Assert.Equal("00:42:25", Text("BestRecord"));
        Assert.Equal("00:30:00", Text("GoldRank"));
        Assert.Equal(LevelState.INITIALIZATION, LevelStates.State);
        Assert.False(Object("PlayingUI").activeSelf);
        Engine.Run(2.1f);
        Assert.Equal(LevelState.PLAYING, LevelStates.State);
        Assert.True(Object("PlayingUI").activeSelf);
    }

    [Fact]
    public void TheHudShowsKeysFoundOfTotalCoinsTakenAndHearts()
    {
        // The coin count adds the 3 taken to the 10 saved, giving 13; HP 1 of 2 fills the first
        // heart, empties the second and hides the third.
        SavedData.totalCoin = 10;
        Level();
        Do("call GameObject@Key.SetActive False");
        Do("raise EventKeyNumberChanged Key 1");
        Do("raise EventTakingCoin 3");
        Do("raise EventCharacterHPChanged 1 2");
        Assert.Equal("1/2", Text("Keys"));
        Assert.Equal("13", Text("Coins"));
        Assert.Equal("heart_full", Find<UISprite>("Heart1").spriteName);
        Assert.Equal("heart_empty", Find<UISprite>("Heart2").spriteName);
        Assert.False(Object("Heart3").activeSelf);
    }

    [Fact]
    public void PauseStopsTheGameAndTheTimerAndResumeGoesOn()
    {
        Level();
        Engine.Run(1f);
        // Paused after 1 s, the timer reads 00:01 and holding right leaves x at 0; the next two
        // clicks resume and pause again with no time run, so the timer still reads 00:01, and the
        // last resumes.
        Do("call GUILevelManager.Pause_Clicked");
        Assert.Equal(LevelState.PAUSING, LevelStates.State);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Object("Controls").activeSelf);
        Assert.StartsWith("00:01:", Text("CurrentTime"));
        Do("hold Horizontal 1");
        Engine.Run(1f);
        Assert.Equal(0f, Position.x);
        Assert.Equal(new Vector3(0f, 0f), Object("PausingUI").transform.localPosition);
        Do("call GUILevelManager.Pause_Clicked");
        Do("call GUILevelManager.Pause_Clicked");
        Assert.StartsWith("00:01:", Text("CurrentTime"));
        Do("call GUILevelManager.Pause_Clicked");
        Assert.Equal(LevelState.PLAYING, LevelStates.State);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Object("Controls").activeSelf);
    }

    [Fact]
    public void CompletingALevelSavesTheResultUnlocksTheNextAndSubmitsTheRecord()
    {
        Level();
        // 3 coins read as 33%, which fits nine in the level; the time of about 1 s earns rank 1
        // with three stars and a bonus of 75, so the coins saved are 3 + 75 = 78.
        Do("raise EventTakingCoin 3");
        Do("raise EventCharacterStateChanged REPSAWN");
        Engine.Run(1f);
        Do("raise EventEnteredNextLevelDoor");
        Engine.Run(3f);
        Assert.Equal(LevelState.COMPLETED, LevelStates.State);
        Assert.StartsWith("Time: 00:01:", Text("Time"));
        Assert.Equal("Death: 1", Text("Deaths", "CompletedLevelUI"));
        Assert.Equal("Coin: 3 (33%)", Text("Coin", "CompletedLevelUI"));
        Assert.Equal("+75", Text("BonusLabel"));
        Assert.True(Object("RankImage3").activeSelf);
        Assert.Equal(78, SavedData.totalCoin);
        Assert.Equal(1, SavedData.rankOfCurrentLevel);
        Assert.Equal(1, SavedData.totaRespawnsInCurrentLevel);
        Assert.InRange(SavedData.recordTime, 1f, 1.2f);
        Assert.Contains("Level1_02_build", SavedData.levelsUnlocked);
        Assert.Equal(new[] { "Level1_01_build" }, SavedData.levelsPassed);
        Assert.True(SavedData.submitedNewRecord);
        // The leaderboard event counts one level passed, and the player data event carries the
        // saved data as JSON.
        Assert.Equal(1L, GS.current.events[GameSparksController.LEADERBOARD].GetLong("LEVELS_PASSED"));
        Assert.Contains("Level1_01_build", JsonUtility.FromJson<UserData>(GS.current.events[GameSparksController.PLAYER_DATA].GetString("DATA")).levelsPassed);
    }

    [Theory]
    [InlineData(40f, 2, 50, 2)]
    [InlineData(50f, 3, 25, 1)]
    [InlineData(61f, 0, 0, 0)]
    public void SlowerTimesGiveLowerRanksAndBonuses(float seconds, int rank, int bonus, int stars)
    {
        // 40 s gives rank 2, 50 coins, 2 stars; 50 s gives rank 3, 25, 1 star; 61 s gives no rank,
        // no bonus and an empty label. The coins equal the bonus because none are taken.
        Complete(seconds);
        Assert.Equal(rank, SavedData.rankOfCurrentLevel);
        Assert.Equal(bonus, SavedData.totalCoin);
        Assert.Equal(stars == 0 ? "" : "+" + bonus, Text("BonusLabel"));
        Assert.Equal(stars, Engine.sceneObjects.Count(o => o.name.StartsWith("RankImage") && o.activeSelf));
    }

    [Fact]
    public void TheRecordIsKeptOnlyWhenFaster()
    {
        // A 10 s record survives a 20 s run and is replaced by a 5 s one.
        Complete(10f);
        float record = SavedData.recordTime;
        Complete(20f);
        Assert.Equal(record, SavedData.recordTime);
        Complete(5f);
        Assert.True(SavedData.recordTime < record);
    }

    [Fact]
    public void TheCoinPercentageStopsAtAHundred()
    {
        Level();
        // Twelve coins are more than the level holds, so the share is capped at 100%.
        Do("raise EventTakingCoin 12");
        Do("raise EventEnteredNextLevelDoor");
        Engine.Run(0.1f);
        Assert.Equal("Coin: 12 (100%)", Text("Coin", "CompletedLevelUI"));
    }

    [Fact]
    public void ReplayFadesOutResetsTheLevelFadesInAndPlays()
    {
        Level();
        Do("raise EventTakingCoin 4");
        Do("hold Fire1 1");
        Do("release Fire1");
        Do("raise EventCharacterStateChanged REPSAWN");
        Do("hold Fire1 1");
        Do("release Fire1");
        // Halfway through the replay the coins are back to 0 and the shots put away; after another
        // 0.6 s it plays again, the death from before is gone and the timer counts from the
        // replay.
        Do("call GUILevelManager.Replay_Clicked");
        Assert.Equal(LevelState.ST_HALF_REPLAYING, LevelStates.State);
        Assert.True(Object("FadeImage").activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(LevelState.ND_HALF_REPLAYING, LevelStates.State);
        Assert.Equal("0", Text("Coins"));
        Assert.False(Object("item_shop_1(Clone)").activeSelf);
        Engine.Run(0.6f);
        Assert.Equal(LevelState.PLAYING, LevelStates.State);
        Assert.False(Object("FadeImage").activeSelf);
        Engine.Run(1f);
        Do("raise EventEnteredNextLevelDoor");
        Engine.Run(0.1f);
        Assert.Equal("Death: 0", Text("Deaths", "CompletedLevelUI"));
        Assert.StartsWith("Time: 00:01:", Text("Time"));
    }

    [Theory]
    [InlineData("Level1_01_build", "Level1_02_build")]
    [InlineData("Level1_05_boss_build", "StartScreen")]
    public void NextLevelLoadsTheWorldsNextLevelOrAfterItsLastTheMenu(string level, string next)
    {
        // Level1_01's door leads to Level1_02 and the boss level's to StartScreen; neither unlocks
        // Level2_01_build.
        Complete(1f, level);
        Do("call GUILevelManager.NextLevel_Clicked");
        Engine.Run(1f);
        Assert.Equal(next, Scene);
        Assert.DoesNotContain("Level2_01_build", SavedData.levelsUnlocked);
    }

    [Fact]
    public void TheFinalDoorEndsInTheIntroAndTheMainMenuButtonGoesHome()
    {
        // On the final level the next button reads Go to end and leads to Intro; an ordinary
        // level's main menu button leads to StartScreen.
        Level("Level2_02_boss_build");
        Do("raise EventExitTheFinalDoor");
        Engine.Run(0.1f);
        Assert.Equal("Go to end", Text("NextLevel"));
        Do("call GUILevelManager.NextLevel_Clicked");
        Engine.Run(2f);
        Assert.Equal("Intro", Scene);
        Level();
        Do("call GUILevelManager.MainMenu_Clicked");
        Engine.Run(0.1f);
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void AFlashBangFreezesTheGameForItsFlash()
    {
        Level();
        // The flash sets timeScale to 0 and lifts it between 0.2 and 0.4 s later.
        Do("raise EventActiveFlashBang");
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheTutorialZoomsInPlaysAndOnCompletionRewardsAndGoesHome()
    {
        Load("Tutorial");
        Assert.False(Object("PlayingUI").activeSelf);
        // After a 1.6 s intro the camera is at size 4 and the solid colour clear; completion sets
        // the tutorial flag at once, and a second later pays 100 coins, unlocks the achievement
        // and goes home.
        Engine.Run(1.6f);
        Assert.Equal(4f, Find<Camera>().orthographicSize);
        Assert.Equal(Color.clear, Find<SpriteRenderer>("SolidColor").color);
        Assert.True(Object("PlayingUI").activeSelf);
        Do("raise EventKeyNumberChanged Key 1");
        Do("raise EventTakingCoin 2");
        Assert.Equal("1/2", Text("Keys"));
        Assert.Equal("2", Text("Coins"));
        Do("set LevelStates.State COMPLETED");
        Assert.True(SavedData.tutorial);
        Assert.Equal(0, SavedData.totalCoin);
        Engine.Run(1f);
        Assert.Equal(100, SavedData.totalCoin);
        Assert.Contains("GO_TO_CASTLE", GameServices.unlocked);
        Assert.Equal("StartScreen", Scene);
    }
}
