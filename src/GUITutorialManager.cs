/*
 * Runs the tutorial scene's HUD and flow: Start resets the level state and time scale, hooks the
 * EVENT callbacks and starts an intro transition whose end switches the level to PLAYING. Key,
 * coin and health events update the labels and heart sprites. The COMPLETED state marks the
 * tutorial done, awards 100 coins and loads the start screen after a dot transition. OnDestroy
 * removes the same four handlers.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUITutorialManager : Singleton<GUITutorialManager>
{
    #region FIELD
    private Camera _camera;
    #endregion

    #region MEMBERS
    [Header("Playing UI")]
    [Space(10)]
    public GameObject playingUI;

    public UILabel keyNumberLabel;
    public UILabel totalCoinLabel;
    public UISprite[] heartSprites;
    public string fullHealthSprite;
    public string emptyHealthSprite;
    #endregion

    #region CORE
    void Start()
    {
        // The state starts as INITIALIZATION, and the playing UI stays hidden until the intro sets
        // PLAYING.
        LevelStates.State = LevelState.INITIALIZATION;

        HomeManager.fromIntro = false;
        System.GC.Collect();

        playingUI.SetActive(false);

        Time.timeScale = 1f;
        totalCoinLabel.text = SavedData.totalCoin.ToString();
        
        EVENT.OnKeyNumberChanged += EVENT_OnKeyNumberChanged;
        EVENT.OnLevelStateChanged += EVENT_OnLevelStateChanged;
        EVENT.OnTakingCoin += EVENT_OnTakingCoin;
        EVENT.OnCharacterHPChanged += EVENT_OnCharacterHPChanged;

        if (AdsService.banner != null)
            AdsService.banner.Hide();

        // The camera must be found before PrepareEditorTileMap starts, since both transitions read
        // it.
        _camera = FindObjectOfType<CameraFollow>().GetComponent<Camera>();

        StartCoroutine(PrepareEditorTileMap());
    }

    IEnumerator PrepareEditorTileMap()
    {
        TransitionController.Instance.FadeTransition(Color.white, Color.clear, 1.5f, new Vector3(_camera.transform.position.x, _camera.transform.position.y, 0), () => {}, true);
        // When the 1.5 s camera scale ends, the state becomes PLAYING and the UI handler is called
        // directly, which shows the playing UI.
        TransitionController.Instance.ScaleCamera(_camera, 4.6f, 4f, 1.5f, () => { LevelStates.State = LevelState.PLAYING; OnLevelStateChanged(LevelStates.State); });

        // Maps are announced only after the end of the first frame.
        yield return new WaitForEndOfFrame();

        EVENT.EventInitializedMaps();
    }

    void OnDestroy()
    {        
        EVENT.OnKeyNumberChanged -= EVENT_OnKeyNumberChanged;
        EVENT.OnLevelStateChanged -= EVENT_OnLevelStateChanged;
        EVENT.OnTakingCoin -= EVENT_OnTakingCoin;
        EVENT.OnCharacterHPChanged -= EVENT_OnCharacterHPChanged;
    }
    #endregion

    #region EVENTS
    void EVENT_OnKeyNumberChanged(object sender, KeyNumberChangedEventArgs e)
    {
        // Shows collected over total: 3 keys with 1 remaining gives "2/3".
        keyNumberLabel.text = (e.keyList.Count - e.remainNumber).ToString() + "/" + e.keyList.Count;
    }

    void EVENT_OnLevelStateChanged(object sender, LevelStateChangedEventArgs e)
    {
        OnLevelStateChanged(e.levelState);
    }

    void OnLevelStateChanged(LevelState levelState)
    {
        switch (levelState)
        {
            case LevelState.INITIALIZATION:
                {
                    playingUI.SetActive(false);
                    break;
                }
            case LevelState.PLAYING:
                {
                    playingUI.SetActive(true);
                    break;
                }
            case LevelState.COMPLETED:
                {
                    playingUI.SetActive(false);
                    // The tutorial flag is saved at once; the achievement, the 100-coin reward and
                    // the scene load wait until the dot transition finishes.
                    SavedData.tutorial = true;

                    TransitionController.Instance.DotTransition(0.75f, CharacterManager.Instance.transform.position, () =>
                    {
                        EVENT.EventFinishedTutorial();
                        EVENT.EventUnlockAchivement("GO_TO_CASTLE");

                        SavedData.totalCoin += 100;
                        SceneManager.LoadSceneAsync("StartScreen");
                        
                    }, true);
                    break;
                }
        }
    }

    void EVENT_OnTakingCoin(int quantity)
    {
        // Shows the saved total plus this pickup; the pickup is not added to SavedData here.
        totalCoinLabel.text = (SavedData.totalCoin + quantity).ToString();

        SFXManager.Instance.PlayCoinSFXClip();
    }

    void EVENT_OnCharacterHPChanged(int health, int maxHealth)
    {
        // Hearts past maxHealth are hidden; the rest are full below health and empty otherwise. With
        // health 2 and max 3: full, full, empty.
        for (int i = 0; i < heartSprites.Length; i++)
        {
            if (i >= maxHealth)
            {
                heartSprites[i].gameObject.SetActive(false);
            }
            else
            {
                heartSprites[i].gameObject.SetActive(true);
                if (i < health)
                {
                    heartSprites[i].spriteName = fullHealthSprite;
                }
                else
                {
                    heartSprites[i].spriteName = emptyHealthSprite;
                }
            }
        }
    }
    #endregion
}
