/*
 * Drives the start screen menu: on Start it subscribes to leaderboard, connection-status and sync
 * events, sets the menu panels to their initial visibility, loads saved settings into the toggles,
 * and fills the statistics board and world buttons. Menu buttons toggle panels through EnablePanel
 * and DisablePanel, which keep _openingPanelsList as the set of panels currently shown, so opening
 * one closes the others. Leaderboard rows come from two sources: coroutines that read the lists
 * GameSparksService.Instance already holds, or handlers that receive fresh lists after
 * GameSparksController load requests. The around-me build remembers the player's own row so
 * EnableUICenterOfPlayerRecord can scroll to it, and LoadLevel fades the music while the next
 * scene loads asynchronously.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

using GameSparks.Core;

public class GUIStartScreen : Singleton<GUIStartScreen>
{
    #region MEMBERS
    public GameObject root;
    [Header("MAIN")]

    public GameObject mainMenuPanel;

    [Header("SETTING")]
    [Space(10)]
    public GameObject settingPanel;

    public UIToggle sfxToggle;
    public UIToggle musicToggle;
    public UIToggle bloodyToggle;   

    [Space(10)]
    [Header("SELECTION WORLD")]
    public GameObject worldSelectionPanel;   

    public WorldBehaviour[] worldSelections;

    [Space(10)]
    [Header("STATISTICS")]
    public GameObject statisticsPanel;
    public UILabel unlockedLevelsNumberLabel;
    public UILabel passedLevelsNumberLabel;
    public UILabel deathNumberLabel;
    public UILabel averageTimeLabel;
    public UILabel usernameLabel;

    [Space(10)]
    [Header("LEADERBOARD")]
    public GameObject leaderboardPanel;

    public GameObject playerRecordPrefab;

    public GameObject globalLeaderboard;
    public Transform globalRecordGird;
    public UILabel responseGlobalMessage;
    public UIButton globalButton;

    public GameObject aroundLeaderboard;
    public Transform aroundRecordGrid;
    public UILabel responseAroundMessage;
    public UIButton aroundMeButton;

    [Header("LOADING")]
    [Space(10)]
    public GameObject checkingConnectionPanel;
    public GameObject inputDisplayNamePopup;
    public UIInput displayNameField;
    public GameObject loadingLevelPanel;

    [Space(10)]
    [Header("DEBUG")]
    public UILabel connectionLabel;
    public GameObject debugWidget;

    /// <summary>
    /// World level grid opened from the world selection; while shown it is also in
    /// _openingPanelsList, and Start_Pressed closes it together with the selection panel.
    /// </summary>
    private GameObject _openingWorldPanel = null;
    /// <summary>
    /// Panels currently shown through EnablePanel or OpenLevelGrid_Clicked; EnablePanel closes
    /// every entry before opening its panel, and DisablePanel removes its own panel.
    /// </summary>
    private List<GameObject> _openingPanelsList = new List<GameObject>();

    /// <summary>
    /// Row created for the current user by an around-me build, kept with that row's rank;
    /// EnableUICenterOfPlayerRecord scrolls to it only when the rank is above 10.
    /// </summary>
    private GameObject _recordOfPlayer = null;
    private int _rankOfPlayer = 0;
    #endregion

    #region CORE
    void Start()
    {
        System.GC.Collect();

        // Subscribe to the static events before any load request below, so replies from
        // GameSparksController reach the handlers; OnDestroy removes the same four.
        GameSparksController.ActionLoadedGlobalLeaderboard += OnLoadedGlobalLeaderboard;
        GameSparksController.ActionLoadedAroundLeaderboard += OnLoadedAroundLeaderboard;

        GameSparksService.OnUpdatedGSStatus += OnUpdatedGSStatus;

        GameSparksService.OnSyncData += OnSyncData;

        // When GS.Available is true, the connection panel stays up until the service is
        // authorized; CheckingDataDone hides it later.
        if (GS.Available)
        {
            if(GameSparksService.isAuthorized)
            {
                connectionLabel.text = "Connected";
                checkingConnectionPanel.SetActive(false);
            }
            else
            {
                checkingConnectionPanel.SetActive(true);
            }

            inputDisplayNamePopup.SetActive(false);

            responseGlobalMessage.gameObject.SetActive(true);
            responseGlobalMessage.text = "Global Leaderboard is loading...";

            responseAroundMessage.gameObject.SetActive(true);
            responseAroundMessage.text = "Around You Leaderboard is loading...";

            // With no new record since the last visit, both boards are built from the lists
            // GameSparksService.Instance already holds; after a new record, fresh boards are
            // requested instead and the flag is cleared so the next visit reuses the held lists.
            if (!SavedData.submitedNewRecord)
            {
                StartCoroutine(IEReloadGlobalLeaderboard());
                StartCoroutine(IEReloadAroundLeaderboard());
            }
            else
            {
                GameSparksController.LoadGlobalLeaderboard();
                GameSparksController.LoadAroundLeaderboard();

                SavedData.submitedNewRecord = false;
            }
        }
        else
        {
            // Without GS.Available, both boards show the failure text at once instead of the
            // loading text.
            connectionLabel.text = "Disconnected";
            checkingConnectionPanel.SetActive(false);

            StopConnectingToLeaderboard();
        }

        mainMenuPanel.SetActive(true);
        settingPanel.SetActive(false);

        leaderboardPanel.SetActive(false);

        worldSelectionPanel.SetActive(false);

        statisticsPanel.SetActive(false);

        loadingLevelPanel.SetActive(false);

        BackgroundMusic bm = (BackgroundMusic)FindObjectOfType(typeof(BackgroundMusic));
        if (bm != null)
            Destroy(bm.gameObject);

        // Toggles start from saved settings; their Changed handlers write the values back to
        // SavedData.
        sfxToggle.value = SavedData.muteSFX;
        musicToggle.value = SavedData.muteMusic;
        bloodyToggle.value = SavedData.bloody;

        // Default unlocks run before the statistics and world buttons are built, so the counts and
        // availability include them.
        CheckDefaultLevels();
        InitStatisticsBoard();

        InitLevelSelectionGrid();

        if (AdsService.banner != null)
            AdsService.banner.Show();

        debugWidget.SetActive(false);
    }
    /// <summary>
    /// The events are static, so without removing the handlers they would keep calling into this
    /// destroyed screen.
    /// </summary>
    void OnDestroy()
    {     
        GameSparksController.ActionLoadedGlobalLeaderboard -= OnLoadedGlobalLeaderboard;
        GameSparksController.ActionLoadedAroundLeaderboard -= OnLoadedAroundLeaderboard;

        GameSparksService.OnUpdatedGSStatus -= OnUpdatedGSStatus;

        GameSparksService.OnSyncData -= OnSyncData;
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Runs on every Start and every sync. World_1, its first level and World_2 are always
    /// unlocked; World_2's first level unlocks only once at least five levels are passed, so with
    /// four passed it stays locked.
    /// </summary>
    void CheckDefaultLevels()
    {
        SavedData.AddWorldUnlocked("World_1");
        SavedData.AddLevelUnlocked("Level1_01_build");

        SavedData.AddWorldUnlocked("World_2");
        if (SavedData.levelsPassed.Count >= 5)
            SavedData.AddLevelUnlocked("Level2_01_build");        
    }
    #endregion

    #region EVENT
    public void Start_Pressed()
    {
        if (!worldSelectionPanel.activeSelf)
        {
            EnablePanel(worldSelectionPanel);
        }
        else
        {
            // Closing the selection also closes an open world level grid with a zero-length tween,
            // deactivating it when the tween completes, and drops it from the open list.
            if (_openingWorldPanel != null && _openingWorldPanel.activeSelf)
            {
                _openingWorldPanel.GetComponent<UITweenController>().DisableManually(() => { }, () => { _openingWorldPanel.SetActive(false); }, 0f);
                _openingPanelsList.Remove(_openingWorldPanel);
            }

            DisablePanel(worldSelectionPanel);
        }
    }

    public void Setting_Pressed()
    {
        if (!settingPanel.activeSelf)
        {
            EnablePanel(settingPanel);            
        }
        else
        {
            DisablePanel(settingPanel);            
        }
    }

    public void Leaderboard_Pressed()
    {
        if(!leaderboardPanel.activeSelf)
        {
            EnablePanel(leaderboardPanel);
        }
        else
        {
            DisablePanel(leaderboardPanel);
        }

        // Runs on both open and close, so the board comes back on the around-me tab and tries to
        // recenter on the player's row.
        AroundLeaderboard_Pressed();
    }

    public void Statistics_Pressed()
    {
        if (!statisticsPanel.activeSelf)
        {
            EnablePanel(statisticsPanel);
        }
        else
        {
            DisablePanel(statisticsPanel);
        }
    }

    public void SFXToggle_Changed()
    {
        SavedData.muteSFX = sfxToggle.value;
    }

    public void MusicToggle_Changed()
    {
        SavedData.muteMusic = musicToggle.value;
        // Music changes are applied to the audio at once; the SFX and blood toggles only store
        // their value.
        HomeManager.Instance.ConfigAudio();
    }

    public void BloodToggle_Changed()
    {
        SavedData.bloody = bloodyToggle.value;
    }

    /// <summary>
    /// Only one world grid is shown at a time, so the previous one is closed first. The new grid is
    /// added to _openingPanelsList next to the selection panel without closing it, so a later
    /// EnablePanel closes both.
    /// </summary>
    public void OpenLevelGrid_Clicked(GameObject worldPanel)
    {
        if (_openingWorldPanel != null && _openingWorldPanel.activeSelf)
        {
            DisablePanel(_openingWorldPanel);
            _openingWorldPanel = null;
        }

        worldPanel.GetComponent<UITweenController>().EnableManually(() => { }, () => { }, 0f);
        _openingPanelsList.Add(worldPanel);

        _openingWorldPanel = worldPanel;
    }

    public void Add1000Coin()
    {
        SavedData.totalCoin += 1000;
    }

    public void ShowCB_Pressed()
    {
        AdsService.Instance.ShowCBInterstial(null);   
    }

    public void QuitApplication_Pressed()
    {
        Application.Quit();
    }

    public void SumitDisplayName_Pressed()
    {
        // Blank or whitespace-only names are ignored; a valid name is sent untrimmed.
        if (string.IsNullOrEmpty(displayNameField.value.Trim()))
            return;

        GameSparksService.Instance.SubmitCurrentPlayerDisplayName(displayNameField.value);
    }

    public void WorldWideLeaderboard_pressed()
    {
        globalLeaderboard.SetActive(true);
        aroundLeaderboard.SetActive(false);

        // The shown tab's button is disabled and painted with its disabled color as default, so
        // only the other tab's button reacts.
        globalButton.enabled = false;
        aroundMeButton.enabled = true;

        globalButton.defaultColor = globalButton.disabledColor;
        aroundMeButton.defaultColor = Color.white;
    }

    public void AroundLeaderboard_Pressed()
    {
        globalLeaderboard.SetActive(false);
        aroundLeaderboard.SetActive(true);

        globalButton.enabled = true;
        aroundMeButton.enabled = false;

        globalButton.defaultColor = Color.white;
        aroundMeButton.defaultColor = aroundMeButton.disabledColor;

        // Recentering runs each time this tab is shown, including every call from
        // Leaderboard_Pressed.
        EnableUICenterOfPlayerRecord();
    }

    public void UnlockAllLevel_Pressed()
    {
        for (int i = 0; i < LevelData.WORLDS.Count; i++)
        {
            // Worlds whose ID contains "Tutorial" are skipped; every other world and all of its
            // levels are unlocked.
            if (LevelData.WORLDS[i].worldID.Contains("Tutorial"))
                continue;

            SavedData.AddWorldUnlocked(LevelData.WORLDS[i].worldID);

            for (int k = 0; k < LevelData.WORLDS[i].levels.Count; k++)
            {
               SavedData.AddLevelUnlocked(LevelData.WORLDS[i].levels[k].levelID);
            }
        }
    }
    #endregion

    #region SELECTION WORLD
    void InitLevelSelectionGrid()
    {
        for (int i = 0; i < worldSelections.Length; i++)
        {
            // Each world button runs its own availability check here; OnSyncData calls ReSync on
            // them instead.
            worldSelections[i].CheckAvailable();
        }
    }
    #endregion

    #region STATISTICS
    void InitStatisticsBoard()
    {
        int deathNum = SavedData.totalRespawns;
        float totalRecordTime = SavedData.totalRecordTime;

        int unlockedLevelsNum = SavedData.levelsUnlocked.Count;
        int levelsPassedNum = SavedData.levelsPassed.Count;

        unlockedLevelsNumberLabel.text = "Levels Unlocked: " + unlockedLevelsNum.ToString();
        passedLevelsNumberLabel.text = "Levels Passed: " + levelsPassedNum.ToString();
        deathNumberLabel.text = "Total Deaths: " + deathNum.ToString();
        // Average time is total record time over passed levels, using zero when none are passed so
        // there is no division by zero: 300 s over 4 levels gives 75 s, shown as "01:15:00".
        averageTimeLabel.text = "Avr Time: " + FormatTime(levelsPassedNum != 0 ? totalRecordTime / levelsPassedNum : 0);

        // Same fallback name as CheckingDataDone uses.
        if (!string.IsNullOrEmpty(SavedData.displayName))
            usernameLabel.text = SavedData.displayName;
        else
            usernameLabel.text = "Noname";
    }

    /// <summary>
    /// Gives minutes, seconds and hundredths. For 125.37 s: 2 minutes, seconds 5.37 shown as "05",
    /// hundredths 37, so "02:05:37".
    /// </summary>
    string FormatTime(float time)
    {
        float minutes = time / 60;
        float seconds = time % 60;
        // Scaling by 100 and taking % 100 keeps only the hundredths of the last second; a time of
        // 0 gives "00:00:00".
        float fraction = (time * 100) % 100;

        return string.Format("{0:00}:{1:00}:{2:00}", System.Math.Floor(minutes), System.Math.Floor(seconds), System.Math.Floor(fraction));
    }
    #endregion

    #region COMPILENT
    void EnablePanel(GameObject panel)
    {
        // An already shown panel is left alone, so the open list is not reset.
        if (panel.activeSelf)
            return;

        // Each open panel tweens out and deactivates in its completion callback; op is copied per
        // iteration so each callback deactivates its own panel.
        for (int i = 0; i < _openingPanelsList.Count; i++)
        {
            GameObject op = _openingPanelsList[i];
            _openingPanelsList[i].GetComponent<UITweenController>().DisableManually(() => { }, () => { op.SetActive(false);}, 0f);
        }

        // A new list replaces the old one, leaving the opened panel as the only entry.
        _openingPanelsList = new List<GameObject>();

        panel.GetComponent<UITweenController>().EnableManually(() => { }, () => { }, 0f);
        _openingPanelsList.Add(panel);
    }

    void DisablePanel(GameObject panel)
    {
        if (!panel.activeSelf)
            return;

        // The panel is deactivated only when its tween completes, but it leaves the open list at
        // once.
        panel.GetComponent<UITweenController>().DisableManually(() => { }, () => { panel.SetActive(false); }, 0f);
        _openingPanelsList.Remove(panel);
    }

    /// <summary>
    /// Builds the global board from the list held by GameSparksService.Instance. An empty list
    /// changes nothing, so the loading text from Start stays visible.
    /// </summary>
    IEnumerator IEReloadGlobalLeaderboard()
    {
        if (GameSparksService.Instance.globalRecordList.Count > 0)
        {
            responseGlobalMessage.gameObject.SetActive(false);

            List<RecordEntity> scoreList = GameSparksService.Instance.globalRecordList;

            for (int i = 0; i < scoreList.Count; i++)
            {
                // Each row is parented to the grid with scale and position reset, flagged when its
                // userId matches the saved user, and one row is made per frame; the grid is laid
                // out once after the last row.
                GameObject temp = Instantiate(playerRecordPrefab) as GameObject;

                temp.transform.parent = globalRecordGird;
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = Vector3.zero;

                if (scoreList[i].userId == SavedData.userID)
                {
                    temp.GetComponent<PlayerRecord>().Assign(scoreList[i].rank, scoreList[i].displayName, FormatTime(scoreList[i].averageTime), scoreList[i].levelsPassedNumber, true);
                }
                else
                {
                    temp.GetComponent<PlayerRecord>().Assign(scoreList[i].rank, scoreList[i].displayName, FormatTime(scoreList[i].averageTime), scoreList[i].levelsPassedNumber, false);
                }

                yield return new WaitForEndOfFrame();
            }

            globalRecordGird.GetComponent<UIGrid>().Reposition();

        }
    }

    /// <summary>
    /// Same build as IEReloadGlobalLeaderboard for the around-me list, but the current user's row
    /// also becomes the service's currentUserRecord and is kept with its rank for centering.
    /// </summary>
    IEnumerator IEReloadAroundLeaderboard()
    {
        if (GameSparksService.Instance.aroundRecordList.Count > 0)
        {
            responseAroundMessage.gameObject.SetActive(false);

            List<RecordEntity> scoreList = GameSparksService.Instance.aroundRecordList;

            for (int i = 0; i < scoreList.Count; i++)
            {
                GameObject temp = Instantiate(playerRecordPrefab) as GameObject;

                temp.transform.parent = aroundRecordGrid;
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = Vector3.zero;

                if (scoreList[i].userId == SavedData.userID)
                {
                    temp.GetComponent<PlayerRecord>().Assign(scoreList[i].rank, scoreList[i].displayName, FormatTime(scoreList[i].averageTime), scoreList[i].levelsPassedNumber, true);

                    GameSparksService.Instance.currentUserRecord = scoreList[i];

                    _recordOfPlayer = temp;
                    _rankOfPlayer = scoreList[i].rank;
                }
                else
                {
                    temp.GetComponent<PlayerRecord>().Assign(scoreList[i].rank, scoreList[i].displayName, FormatTime(scoreList[i].averageTime), scoreList[i].levelsPassedNumber, false);
                }

                yield return new WaitForEndOfFrame();
            }

            aroundRecordGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Only a player row ranked above 10 is centered. The first call adds a UICenterOnChild; later
    /// calls re-enable it and call Recenter. Either way onFinished disables the component once
    /// centering ends.
    /// </summary>
    void EnableUICenterOfPlayerRecord()
    {
        if(_recordOfPlayer != null && _rankOfPlayer > 10)
        {
            if(_recordOfPlayer.GetComponent<UICenterOnChild>() == null)
            {
                _recordOfPlayer.AddComponent<UICenterOnChild>();
                _recordOfPlayer.GetComponent<UICenterOnChild>().onFinished = delegate () { _recordOfPlayer.GetComponent<UICenterOnChild>().enabled = false; };
            }
            else
            {
                _recordOfPlayer.GetComponent<UICenterOnChild>().enabled = true;
                _recordOfPlayer.GetComponent<UICenterOnChild>().Recenter();

                _recordOfPlayer.GetComponent<UICenterOnChild>().onFinished = delegate () { _recordOfPlayer.GetComponent<UICenterOnChild>().enabled = false; };
            }
        }
    }

    IEnumerator IELoadLevelAsync(string levelName)
    {
        // Waits one frame before showing the loading panel and starting the load.
        yield return null;

        loadingLevelPanel.SetActive(true);

        AsyncOperation ao = SceneManager.LoadSceneAsync(levelName);
        ao.allowSceneActivation = true;

        while (!ao.isDone)
        {
            // Unity reports load progress up to 0.9 before activation, so dividing by 0.9 maps it
            // to 0 to 1; music volume is 1 minus that, so progress 0.45 gives 0.5 and a volume of
            // 0.5.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);

            HomeManager.Instance.SetVolumeMusic(1f - progress);
            yield return null;
        }
    }
    #endregion

    #region HERE COME THE GOOGLE SERVICES, PLEASE SAVE ME
    /// <summary>
    /// After a data sync, reapplies the default unlocks, refreshes the statistics and has each
    /// world button ReSync.
    /// </summary>
    void OnSyncData()
    {
        CheckDefaultLevels();
        InitStatisticsBoard();

        for (int i = 0; i < worldSelections.Length; i++)
        {
            worldSelections[i].ReSync();
        }
    }

    void OnLoadedGlobalLeaderboard(GSResult result, List<RecordEntity> scoreList)
    {
        if (result.isSucessed)
        {
            // On success the rows are built by a coroutine; on failure only the message text
            // changes.
            StartCoroutine(IELoadGlobalLeaderboard(scoreList));
        }
        else
        {
            responseGlobalMessage.text = "Could not load leaderboard";
        }
    }

    /// <summary>
    /// Same row build as IEReloadGlobalLeaderboard but from the event's list, yielding null between
    /// rows, and an empty list shows "There is no record".
    /// </summary>
    IEnumerator IELoadGlobalLeaderboard(List<RecordEntity> scoreList)
    {
        if (scoreList.Count > 0)
        {
            responseGlobalMessage.gameObject.SetActive(false);

            for (int i = 0; i < scoreList.Count; i++)
            {
                GameObject temp = Instantiate(playerRecordPrefab) as GameObject;

                temp.transform.parent = globalRecordGird;
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = Vector3.zero;

                if (scoreList[i].userId == SavedData.userID)
                {
                    temp.GetComponent<PlayerRecord>().Assign(scoreList[i].rank, scoreList[i].displayName, FormatTime(scoreList[i].averageTime), scoreList[i].levelsPassedNumber, true);
                }
                else
                {
                    temp.GetComponent<PlayerRecord>().Assign(scoreList[i].rank, scoreList[i].displayName, FormatTime(scoreList[i].averageTime), scoreList[i].levelsPassedNumber, false);
                }

                yield return null;
            }
            globalRecordGird.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            responseGlobalMessage.text = "There is no record";
        }
    }

    void OnLoadedAroundLeaderboard(GSResult result, List<RecordEntity> scoreList)
    {
        if (result.isSucessed)
        {
            StartCoroutine(IELoadAroundLeaderboard(scoreList));

        }
        else
        {
            // A failure whose message contains NO_ENTRY is shown as the player having no record;
            // any other failure gets the generic text.
            if(result.message.Contains("NO_ENTRY"))
                responseAroundMessage.text = "You don't have any record!";
            else
                responseAroundMessage.text = "Could not load leaderboard";
        }
    }

    /// <summary>
    /// Around-me counterpart of IELoadGlobalLeaderboard; it also records the current user's row,
    /// rank and currentUserRecord as IEReloadAroundLeaderboard does.
    /// </summary>
    IEnumerator IELoadAroundLeaderboard(List<RecordEntity> scoreList)
    {
        if (scoreList.Count > 0)
        {
            responseAroundMessage.gameObject.SetActive(false);

            for (int i = 0; i < scoreList.Count; i++)
            {
                GameObject temp = Instantiate(playerRecordPrefab) as GameObject;

                temp.transform.parent = aroundRecordGrid;
                temp.transform.localScale = Vector3.one;
                temp.transform.localPosition = Vector3.zero;

                if (scoreList[i].userId == SavedData.userID)
                {
                    temp.GetComponent<PlayerRecord>().Assign(scoreList[i].rank, scoreList[i].displayName, FormatTime(scoreList[i].averageTime), scoreList[i].levelsPassedNumber, true);

                    GameSparksService.Instance.currentUserRecord = scoreList[i];

                    _recordOfPlayer = temp;
                    _rankOfPlayer = scoreList[i].rank;
                }
                else
                {
                    temp.GetComponent<PlayerRecord>().Assign(scoreList[i].rank, scoreList[i].displayName, FormatTime(scoreList[i].averageTime), scoreList[i].levelsPassedNumber, false);
                }

                yield return null;
            }

            aroundRecordGrid.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            responseAroundMessage.text = "There is no record";
        }
    }

    void OnUpdatedGSStatus(string str)
    {
        // The connection label shows whatever status text the service sends.
        connectionLabel.text = str;
    }

    internal void CheckingDataDone()
    {
        // Only acts while the active scene is named StartScreen; it hides the connection panel and
        // shows the saved name or "Noname".
        if (SceneManager.GetActiveScene().name == "StartScreen")
        {
            checkingConnectionPanel.SetActive(false);

            if (!string.IsNullOrEmpty(SavedData.displayName))
                usernameLabel.text = SavedData.displayName;
            else
                usernameLabel.text = "Noname";
        }
    }

    internal void ShowDisplayNamePopup()
    {
        inputDisplayNamePopup.SetActive(true);
    }

    internal void StopConnectingToLeaderboard()
    {
        responseGlobalMessage.text = "Could not load leaderboard";
        responseAroundMessage.text = "Could not load leaderboard";
    }

    internal void LoadLevel(string levelName)
    {
        StartCoroutine(IELoadLevelAsync(levelName));
    }
    #endregion
}
