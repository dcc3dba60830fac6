/*
 * Sends the GameSparks requests that fill GSParams with leaderboard rows and that upload the saved
 * data as the player's cloud copy. Each load stores its converted rows in GSParams before it
 * raises its event, so a listener can read either the event's list or GSParams. The event is
 * raised whether or not the request failed, and its GSResult tells which.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

/// <summary>
/// Loads the leaderboards into GSParams and saves the player's cloud copy.
/// </summary>
public static class GameSparksController
{
    /// <summary>
    /// This is also the event key under which GameSparksService logs each new record.
    /// </summary>
    public const string LEADERBOARD = "RECORD";
    /// <summary>
    /// The event key whose DATA attribute holds the cloud copy as JSON.
    /// </summary>
    public const string PLAYER_DATA = "PLAYER_DATA";

    public static event Action<GSResult, List<RecordEntity>> ActionLoadedGlobalLeaderboard;
    public static event Action<GSResult, List<RecordEntity>> ActionLoadedAroundLeaderboard;

    public static void LoadGlobalLeaderboard()
    {
        new LeaderboardDataRequest().SetLeaderboardShortCode(LEADERBOARD).SetEntryCount(50).Send(response =>
        {
            GSParams.globalRecordList = ToRecords(response);
            ActionLoadedGlobalLeaderboard?.Invoke(ToResult(response), GSParams.globalRecordList);
        });
    }

    public static void LoadAroundLeaderboard()
    {
        new AroundMeLeaderboardRequest().SetLeaderboardShortCode(LEADERBOARD).SetEntryCount(5).Send(response =>
        {
            GSParams.aroundRecordList = ToRecords(response);
            ActionLoadedAroundLeaderboard?.Invoke(ToResult(response), GSParams.aroundRecordList);
        });
    }

    public static void SaveCurrentUserData()
    {
        if (!GameSparksService.isAuthorized)
            return;

        // The snapshot also stays in GSParams. Send(null) drops the answer, so a failed upload is
        // not reported.
        GSParams.currentUserData = UserData.FromSavedData();
        new LogEventRequest().SetEventKey(PLAYER_DATA).SetEventAttribute("DATA", JsonUtility.ToJson(GSParams.currentUserData)).Send(null);
    }

    static GSResult ToResult(GSResponse response)
    {
        GSResult result = new GSResult();
        result.isSucessed = !response.HasErrors;
        // On success the message is empty, not null.
        result.message = response.HasErrors ? response.Errors.JSON : string.Empty;
        return result;
    }

    // The average time is kept in hundredths of a second.
    static List<RecordEntity> ToRecords(LeaderboardDataResponse response)
    {
        // A missing rank or value becomes 0. For example, AVG_TIME 4250 gives 42.5.
        return response.Data.Select(m => new RecordEntity
        {
            userId = m.UserId,
            rank = (short)m.Rank.GetValueOrDefault(),
            displayName = m.UserName,
            averageTime = m.GetNumberValue("AVG_TIME").GetValueOrDefault() / 100f,
            levelsPassedNumber = (short)m.GetNumberValue("LEVELS_PASSED").GetValueOrDefault()
        }).ToList();
    }
}
