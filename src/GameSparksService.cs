/*
 * The work starts in Start. When GameSparks is available and nobody has signed in yet in this
 * process, it authenticates with the device id. On success, SyncData then merges or uploads the
 * cloud copy, releases the start screen and loads both leaderboards, in that order. isAuthorized
 * is static, so it outlives scene loads and keeps a later instance from signing in again. A failed
 * sign-in reports "Disconnected" and still ends the start screen's wait. The record submit follows
 * EVENT.OnPlayerHadNewRecord and is skipped until sign-in succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Core;

/// <summary>
/// Signs the device in to GameSparks, syncs the saved data with the player's cloud copy, and
/// submits the player's record to the leaderboard when a level gives a new one.
/// </summary>
public class GameSparksService : Singleton<GameSparksService>
{
    public static bool isAuthorized;
    public static event Action<string> OnUpdatedGSStatus;
    public static event Action OnSyncData;

    /// <summary>
    /// These pass straight through to GSParams, so they show what GameSparksController last loaded
    /// rather than a copy held by this object.
    /// </summary>
    public List<RecordEntity> globalRecordList { get { return GSParams.globalRecordList; } }
    public List<RecordEntity> aroundRecordList { get { return GSParams.aroundRecordList; } }
    public RecordEntity currentUserRecord { get { return GSParams.currentUserRecord; } set { GSParams.currentUserRecord = value; } }

    void Start()
    {
        // The handler is subscribed even when sign-in is skipped, because the handler checks
        // isAuthorized itself.
        EVENT.OnPlayerHadNewRecord += EVENT_OnPlayerHadNewRecord;

        if (GS.Available && !isAuthorized)
            SignIn();
    }

    void OnDestroy()
    {
        // The event is reached through the EVENT type, so it is static and would otherwise keep
        // this destroyed object's handler.
        EVENT.OnPlayerHadNewRecord -= EVENT_OnPlayerHadNewRecord;
    }

    void SignIn()
    {
        new DeviceAuthenticationRequest().SetDeviceId(SystemInfo.deviceUniqueIdentifier).Send(response =>
        {
            if (response.HasErrors)
            {
                OnUpdatedGSStatus?.Invoke("Disconnected");
                // Instance is null when the start screen is not in the scene; then only the status
                // event is raised.
                if (GUIStartScreen.Instance != null)
                {
                    GUIStartScreen.Instance.StopConnectingToLeaderboard();
                    // This is called on failure too, so the start screen does not wait for a sync
                    // that will not come.
                    GUIStartScreen.Instance.CheckingDataDone();
                }
                return;
            }

            isAuthorized = true;
            SavedData.userID = response.UserId;
            // An empty name from the server keeps any name already saved locally.
            if (!string.IsNullOrEmpty(response.DisplayName))
                SavedData.displayName = response.DisplayName;
            OnUpdatedGSStatus?.Invoke("Connected");

            // SyncData needs a signed-in player, so it starts only here, after isAuthorized is
            // set.
            SyncData();
        });
    }

    /// <summary>
    /// The cloud copy, when there is one, is merged into the saved data; otherwise the saved data
    /// becomes the cloud copy.
    /// </summary>
    void SyncData()
    {
        // The event is logged with no attributes, and the DATA string in the response's ScriptData
        // is taken as the cloud copy.
        new LogEventRequest().SetEventKey(GameSparksController.PLAYER_DATA).Send(response =>
        {
            // A failed request is treated like a missing cloud copy, so the local data is uploaded
            // in its place.
            string json = response.HasErrors ? null : response.ScriptData.GetString("DATA");
            if (string.IsNullOrEmpty(json))
            {
                GameSparksController.SaveCurrentUserData();
            }
            else
            {
                GSParams.currentUserData = JsonUtility.FromJson<UserData>(json);
                GSParams.currentUserData.ApplyToSavedData();
            }

            // This is raised after the merge, so listeners such as the shop's ReSync see the
            // merged saved data.
            OnSyncData?.Invoke();

            if (GUIStartScreen.Instance != null)
            {
                GUIStartScreen.Instance.CheckingDataDone();
                // The name comes from sign-in, not from the cloud copy. Without one, the player is
                // asked for a name.
                if (string.IsNullOrEmpty(SavedData.displayName))
                    GUIStartScreen.Instance.ShowDisplayNamePopup();
            }

            GameSparksController.LoadGlobalLeaderboard();
            GameSparksController.LoadAroundLeaderboard();
        });
    }

    public void SubmitCurrentPlayerDisplayName(string displayName)
    {
        // The local name and the popup change only when the server accepts the name. On error the
        // popup stays open.
        new ChangeUserDetailsRequest().SetDisplayName(displayName).Send(response =>
        {
            if (response.HasErrors)
                return;

            SavedData.displayName = displayName;
            GUIStartScreen.Instance.inputDisplayNamePopup.SetActive(false);
            GUIStartScreen.Instance.CheckingDataDone();
        });
    }

    /// <summary>
    /// The leaderboard ranks players by levels passed, then by the average of their records.
    /// </summary>
    void EVENT_OnPlayerHadNewRecord(object sender, PlayerHadNewRecordEventArgs e)
    {
        if (!isAuthorized)
            return;

        // The submitted values are recomputed from every passed level; e.newRecord is not used.
        int levelsPassed = SavedData.levelsPassed.Count;
        // For example, records of 40 and 45.5 over 2 levels give 42.75, which is sent as 4275.
        // With no passed level the average is 0.
        float averageTime = levelsPassed != 0 ? SavedData.totalRecordTime / levelsPassed : 0;

        new LogEventRequest().SetEventKey(GameSparksController.LEADERBOARD)
            .SetEventAttribute("AVG_TIME", (long)Math.Round(averageTime * 100))
            .SetEventAttribute("LEVELS_PASSED", levelsPassed)
            .Send(response =>
            {
                // submitedNewRecord is only ever set to true here, never cleared.
                if (!response.HasErrors)
                    SavedData.submitedNewRecord = true;
            });
    }
}
