/*
 * Runs the in-level HUD and the level's result flow. On Start it resets the panels, finds the
 * active scene's entry in LevelData to get rank times and the next level ID, subscribes to game
 * events, and plays a cutscene whose end switches to PLAYING. OnLevelStateChanged picks which
 * panel is visible for each LevelState, and Update adds to the play time only while PLAYING and
 * not paused. Entering a door sets COMPLETED, which writes coins, record time, unlocks and rank
 * bonuses into SavedData and animates the earned ranks. Replay runs a two-step fade through
 * ST_HALF_REPLAYING and ND_HALF_REPLAYING that clears time, deaths and level coins, and every
 * scene change goes through IELoadLevelAsync.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUILevelManager : Singleton<GUILevelManager> {

	/// <summary>
	/// Coins per earned rank: gold adds 3 × 25 = 75 to SavedData.totalCoin, silver 50, bronze 25.
	/// It is also the step by which the bonus label grows during the rank animation.
	/// </summary>
	private const int BONUS_COIN = 25;

	public UILabel godLabel;

	/// <summary>
	/// Entry whose levelID equals the active scene name, set by PreLoadLevelData. If no entry
	/// matches it stays null, and Start leaves the name and rank labels untouched.
	/// </summary>
	private LevelEntity			_currentLevel;

	// Debug set active or not
	[Header("Debug")]
	[Space(10)]
	public GameObject			debugPanel;

	[Space(10)]
	[Header("Initialization")]
	public UITweener			firstCutScene;
	 
	// Cut scene in the lower right corner
	public GameObject			cutScene;

	// Displayed UI while playing
	[Space(10)]
	[Header("Playing UI")]
	public GameObject			playingUI;
	public UILabel				playingTimeLabel;
	public UILabel				keyNumberLabel;
	public UILabel				totalCoinLabel;
	public UISprite[]			heartSprites;
	/// <summary>
	/// Sprite names that EVENT_OnCharacterHPChanged assigns to heartSprites for full and empty
	/// hearts.
	/// </summary>
	public string				fullHearSprite;
	public string				emptyHeartSprite;

	// Displayed UI while pausing
	[Space(10)]
	[Header("Pausing UI")]
	public GameObject			pausingUI;
	public UILabel				levelNameLabel;
	public UILabel 				bestRecordLabel;
	public UILabel				currentTimeLabel;
	/// <summary>
	/// Deactivated on entering PAUSING and reactivated on entering PLAYING.
	/// </summary>
	public GameObject[]			hidenObjects;

	// Displayed UI when the character reach the finish door
	[Space(10)]
	[Header("Completed Level UI")]
	public GameObject 			completedLevelUI;
	public UILabel				levelNameLabel2;
	public UILabel				currentTimeLabel2;
	public UILabel				goldRankLabel;
	public UILabel				silverRankLabel;
	public UILabel				bronzeRankLabel;
	public UILabel				levelDeathLabel;
	public UILabel				levelCoinLabel;
	public GameObject			bonusWidget;
	public UILabel				bonusLabel;
	public UILabel				nextLevelLabel;
	/// <summary>
	/// IESetCurrentRankSprites and the ST_HALF_REPLAYING case index 0 to 2 in these arrays and in
	/// currentRankParticles, so each needs at least three entries. In hightLightRanks, 0 is gold, 1
	/// silver and 2 bronze.
	/// </summary>
	public GameObject[] 		currentRankImages;
	public ParticleSystem[] 	currentRankParticles;
	public GameObject[] 		hightLightRanks;
	public GameObject			hightLightResult;


	// Full screen image to turn fade animation
	[Space(10)]
	[Header("Effect")]
	public GameObject 			fadeImage;

	// Flash image play when a key is taken
	public GameObject			flashBang;

	// Loading panel shown when we change a scene
	[Space(10)]
	[Header("Splash Screen")]
	public GameObject			loadingPanel;

	/// <summary>
	/// Seconds spent in PLAYING while not paused. It is zeroed by ResetUI during a replay and
	/// compared with the rank thresholds on completion.
	/// </summary>
	private float				_playingTime;
	private bool				_isPausing;
	/// <summary>
	/// Counts REPSAWN events only; reset when a replay finishes.
	/// </summary>
	private int					_deathNumber;
	/// <summary>
	/// Stays unset when the level is the last one in its world, so it is read only when
	/// _isLastLevel is false.
	/// </summary>
	private string				_nextLevelID;
	private bool				_isLastLevel;
	/// <summary>
	/// Coins taken in this attempt. They are added to SavedData.totalCoin only on completion and
	/// discarded on replay.
	/// </summary>
	private int					_levelCoin;
	private int					_totalBonus;
	/// <summary>
	/// Set by the final door so that NextLevel_Clicked loads "Intro" instead of another level.
	/// </summary>
	private bool				_isEnding;
	// Use this for initialization
	void Start () {

		LevelStates.State = LevelState.INITIALIZATION;
		
		loadingPanel.SetActive (true);
		System.GC.Collect ();

		debugPanel.SetActive (false);
		playingUI.SetActive (false);
		pausingUI.SetActive (false);
		completedLevelUI.SetActive (false);

		cutScene.SetActive (true);

		// timeScale is global and carries over between scenes, while pausing and the flash-bang
		// set it to 0, so it is restored here.
		Time.timeScale = 1;

		// Must run before the label block below, which reads the _currentLevel this call fills.
		PreLoadLevelData ();

		if (_currentLevel != null) {
			levelNameLabel.text = _currentLevel.gameDisplayName;
			levelNameLabel2.text = _currentLevel.gameDisplayName;

			bestRecordLabel.text = FormatTime (SavedData.recordTime);

			goldRankLabel.text = FormatTime(_currentLevel.goldRank);
			silverRankLabel.text = FormatTime(_currentLevel.silverRank);
			bronzeRankLabel.text = FormatTime(_currentLevel.bronzeRank);
		}

		totalCoinLabel.text = SavedData.totalCoin.ToString();
		  
		// Each subscription here has a matching removal in OnDestroy. Change both together so no
		// handler stays attached to EVENT after this object is destroyed.
		EVENT.OnKeyNumberChanged 			+= EVENT_OnKeyNumberChanged;
		EVENT.OnCharacterStateChanged 		+= EVENT_OnCharacterStateChanged;
		EVENT.OnEnteredNextLevelDoor 		+= OnEnteredNextLevelDoor;
		EVENT.OnExitTheFinalDoor 			+= OnExitTheFinalDoor;
		EVENT.OnLevelStateChanged 			+= EVENT_OnLevelStateChanged;
		EVENT.OnTakingCoin 					+= EVENT_OnTakingCoin;
		EVENT.OnCharacterHPChanged 			+= EVENT_OnCharacterHPChanged;
		EVENT.OnActiveFlashBang 			+= EVENT_OnActiveFlashBang;


		if(AdsService.banner != null) {
			AdsService.banner.Hide();
		}

		StartCoroutine (IEInitializedTileMaps ());
	}

	IEnumerator IEInitializedTileMaps() {

		loadingPanel.SetActive (false);

		firstCutScene.gameObject.SetActive (true);

		// When the intro tween ends, the state becomes PLAYING and the playing UI is shown by
		// calling OnLevelStateChanged directly.
		firstCutScene.SetOnFinished (() => {
			LevelStates.State = LevelState.PLAYING;
			this.OnLevelStateChanged(LevelStates.State);
		});

		// The maps-initialized event is raised only after the rest of the first frame has run.
		yield return new WaitForEndOfFrame ();
		EVENT.EventInitializedMaps ();
	}

	// Update is called once per frame
	void Update () {

		if (_isPausing)
			return;

		if (LevelStates.State == LevelState.PLAYING) {
			
			_playingTime += Time.deltaTime;
		}

	}

	void OnDestroy() {
		EVENT.OnKeyNumberChanged 			-= EVENT_OnKeyNumberChanged;
		EVENT.OnCharacterStateChanged 		-= EVENT_OnCharacterStateChanged;
		EVENT.OnEnteredNextLevelDoor 		-= OnEnteredNextLevelDoor;
		EVENT.OnExitTheFinalDoor 			-= OnExitTheFinalDoor;
		EVENT.OnLevelStateChanged 			-= EVENT_OnLevelStateChanged;
		EVENT.OnTakingCoin 					-= EVENT_OnTakingCoin;
		EVENT.OnCharacterHPChanged 			-= EVENT_OnCharacterHPChanged;
		EVENT.OnActiveFlashBang 			-= EVENT_OnActiveFlashBang;
	}

	// Toggled when the player click the pausing button
	// The pausing state shows the current time and best time
	// TimeScale becomes 0 so everything stop updating
	public void Pause_Clicked() {
		

		// The time scale is set from the old flag before it flips. Resuming (true) gives 1 and
		// then the flag becomes false; pausing (false) gives 0 and then the flag becomes true.
		Time.timeScale = System.Convert.ToInt16(_isPausing);
		_isPausing = !_isPausing;

		if (_isPausing) {
			LevelStates.State = LevelState.PAUSING;
		} else {
			LevelStates.State = LevelState.PLAYING;
		}
	}


	// Back to the start screen
	public void MainMenu_Clicked() {
		Time.timeScale = 1f;
		SavedData.x2CoinDrop = false;
		
		pausingUI.SetActive (false);
		completedLevelUI.SetActive (false);
		Singleton<BackgroundMusic>.Instance.bgMusicSource.Stop ();

		if (Singleton<AdsService>.Instance != null) {
			Singleton<AdsService>.Instance.ShowCBInterstial (() => {
			});
		}

		StartCoroutine (IELoadLevelAsync ("StartScreen"));
	}

	// Replay the level. All character will be rest to the begin position
	public void Replay_Clicked() {

		// The interstitial is offered only when replaying from the completion screen, not from the
		// pause menu.
		if (LevelStates.State == LevelState.COMPLETED) {
			if (Singleton<AdsService>.Instance != null) {
				Singleton<AdsService>.Instance.ShowCBInterstial (() => {
				});
			}
		}

		// The fade and the reset are driven from the ST_HALF_REPLAYING case of
		// OnLevelStateChanged.
		LevelStates.State = LevelState.ST_HALF_REPLAYING;
	}


	// Go to the next level.
	public void NextLevel_Clicked() {
		Time.timeScale = 1f;
		completedLevelUI.SetActive (false);
		// After the final door, the screen fades from white at the camera position and then loads
		// the "Intro" scene.
		if (_isEnding) {
			
			Singleton<TransitionController>.Instance.FadeTransition(Color.white, Color.clear, 1.5f, new Vector3(Singleton<CameraFollow>.Instance.transform.position.x, Singleton<CameraFollow>.Instance.transform.position.y, 0f), () => {
				Singleton<BackgroundMusic>.Instance.bgMusicSource.Stop ();
				StartCoroutine (IELoadLevelAsync ("Intro"));
			});

			return;
		}

		// Otherwise a dot transition closes on the character, then the next level loads, or the
		// start screen when this was the world's last level.
		Singleton<TransitionController>.Instance.DotTransition (0.75f, CharacterManager.Instance.transform.position, () => {
			if (Singleton<AdsService>.Instance != null) {
				Singleton<AdsService>.Instance.ShowCBInterstial (() => {
				});
			}

			if (!_isLastLevel) {
				StartCoroutine(IELoadLevelAsync(_nextLevelID));
			} else {
				StartCoroutine (IELoadLevelAsync ("StartScreen"));
			}
		});
	}

	public void God_Clicked() {
		Cheater.godMode = !Cheater.godMode;
	}

	// Modify TextLabel in player friendly format
	private string FormatTime(float time) {
		// Example: 75.25 gives minutes 1.25 → 1, seconds 15.25 → 15, and fraction 7525 % 100 = 25,
		// so "01:15:25". The last field is hundredths of a second.
		float minutes = time / 60;
		float seconds = time % 60;
		float fraction = (time * 100) % 100;

		return string.Format ("{0:00}:{1:00}:{2:00}", Math.Floor(minutes), Math.Floor(seconds), Math.Floor(fraction));
	}

	// Active black screen when we replay a level
	private void ActiveFirstHalfReplayingEffect() {
		// First half of the replay effect: alpha goes from 0 to 1, and its finish chains to
		// ActiveSecondHalfReplayingEffect.
		fadeImage.SetActive (true);
		fadeImage.GetComponent<TweenAlpha> ().enabled = true;

		fadeImage.GetComponent<TweenAlpha> ().ResetToBeginning ();

		fadeImage.GetComponent<TweenAlpha> ().from = 0;
		fadeImage.GetComponent<TweenAlpha> ().to = 1;

		fadeImage.GetComponent<TweenAlpha> ().PlayForward ();

		fadeImage.GetComponent<TweenAlpha> ().SetOnFinished (ActiveSecondHalfReplayingEffect);
	}


	/// <summary>
	/// turn gameobject off when we replay level or go to next level
	/// </summary>
	private void ActiveSecondHalfReplayingEffect() {

		// Reached while the screen is fully covered. The level is reset behind it before the fade
		// back out.
		LevelStates.State = LevelState.ND_HALF_REPLAYING;

		fadeImage.GetComponent<TweenAlpha> ().enabled = true;

		fadeImage.GetComponent<TweenAlpha> ().ResetToBeginning ();

		fadeImage.GetComponent<TweenAlpha> ().from = 1;
		fadeImage.GetComponent<TweenAlpha> ().to = 0;

		fadeImage.GetComponent<TweenAlpha> ().PlayForward ();

		// The first-half handler is detached before the final one is attached, so
		// CompleteReplayingEffect runs when this fade ends.
		fadeImage.GetComponent<TweenAlpha> ().RemoveOnFinished (new EventDelegate (ActiveSecondHalfReplayingEffect));

		fadeImage.GetComponent<TweenAlpha> ().SetOnFinished (CompleteReplayingEffect);

		// Play time is zeroed here, under the black screen, before the fade-out.
		ResetUI ();
	}

	// The time and point are reset again when the characters go to new level or replay
	private void CompleteReplayingEffect() {
		// Restores normal time and clears the pause flag and death count, because a replay can
		// start from the pause menu while timeScale is 0.
		Time.timeScale = 1;
		_isPausing = false;
		_deathNumber = 0;

		LevelStates.State = LevelState.PLAYING;

		fadeImage.SetActive (false);

		fadeImage.GetComponent<TweenAlpha> ().RemoveOnFinished (new EventDelegate (CompleteReplayingEffect));
		fadeImage.GetComponent<TweenAlpha> ().enabled = false;

		
	}

	// Clear and reset UI
	private void ResetUI() {
		_playingTime = 0;
	}

	IEnumerator IESaveFinalResult() {

		// All three highlights are turned off first, so only the earned rank is shown.
		hightLightRanks[0].SetActive (false);
		hightLightRanks[1].SetActive (false);
		hightLightRanks[2].SetActive (false);

		// Level coins are banked before the rank bonus, which is added further down.
		SavedData.totalCoin += _levelCoin;

		yield return null;
		Singleton<ShopManager>.Instance.ShowHintOnButton ();

		bool isNewRecord = false;
		float bestTime = SavedData.recordTime;
		// A saved time of 0 means no record exists yet, so any finish becomes the record. Example:
		// a record of 42 s beaten by 38 s stores 38 and this run's death count.
		if (_playingTime < bestTime || bestTime == 0) {
			bestTime = _playingTime;

			SavedData.recordTime = bestTime;

			SavedData.totaRespawnsInCurrentLevel = _deathNumber;
			isNewRecord = true;
		}

		currentTimeLabel2.text = "Time: " + FormatTime(_playingTime);
		levelDeathLabel.text = "Death: " + _deathNumber.ToString ();

		// The divisor is 80% of the droppable coins plus the pure coins; under x2 drop, 80% of twice
		// the droppable coins.
		// With 10 droppable and 5 pure coins it is 13, so 13 coins taken shows 100%. The result is
		// capped at 100 for display.
		float coinPercent = _levelCoin / ((SavedData.x2CoinDrop == true) ? (Singleton<ObjectGenerator>.Instance.GetDropAbleCoinNumber() * 2f * 0.8f) : (Singleton<ObjectGenerator>.Instance.GetDropAbleCoinNumber () * 0.8f + Singleton<ObjectGenerator>.Instance.GetPureCoinNumber())) * 100f;
		// The double-drop flag is cleared right after the percentage has used it as a divisor
		// factor.
		SavedData.x2CoinDrop = false;
		levelCoinLabel.text = "Coin: " + _levelCoin.ToString () + " (" + Math.Round(coinPercent > 100 ? 100 : coinPercent, 0) + "%)";

		if (!_isLastLevel) {
			SavedData.AddLevelUnlocked(_nextLevelID);
		}

		Scene currentScene = SceneManager.GetActiveScene ();
		SavedData.AddLevelPassed (currentScene.name);

		// Each rank has difference sprite and reward
		if (_playingTime < _currentLevel.goldRank) {
			hightLightRanks [0].SetActive (true);

			hightLightRanks [0].GetComponent<UITweenController> ().PlayForwardManually (() => {
				hightLightResult.SetActive (true);

				StartCoroutine (IESetCurrentRankSprites (3));
			});

			if (isNewRecord == true) {
				SavedData.rankOfCurrentLevel = 1;
			}

			SavedData.totalCoin += BONUS_COIN * 3;

		} else if (_playingTime < _currentLevel.silverRank) {
			hightLightRanks [1].SetActive (true);

			hightLightRanks [1].GetComponent<UITweenController> ().PlayForwardManually (() => {
				hightLightResult.SetActive (true);
				StartCoroutine(IESetCurrentRankSprites(2));
			});

			if (isNewRecord == true) {
				SavedData.rankOfCurrentLevel = 2;
			}

			SavedData.totalCoin += BONUS_COIN * 2;

		} else if (_playingTime < _currentLevel.bronzeRank) {

			hightLightRanks [2].SetActive (true);

			hightLightRanks [2].GetComponent<UITweenController> ().PlayForwardManually (() => {
				hightLightResult.SetActive (true);
				StartCoroutine (IESetCurrentRankSprites (1));
			});

			if (isNewRecord == true) {
				SavedData.rankOfCurrentLevel = 3;
			}
			SavedData.totalCoin += BONUS_COIN;

		} else {

			// Slower than bronze: no highlight, no bonus and no ranks revealed.
			StartCoroutine (IESetCurrentRankSprites (0));
		}

		// The record event is raised for a new record, and also whenever no record has been
		// submitted yet.
		if (isNewRecord == true || SavedData.submitedNewRecord == false) {
			PlayerHadNewRecordEventArgs eventArgs = new PlayerHadNewRecordEventArgs ();
			eventArgs.newRecord = _playingTime;
			EVENT.EventPlayerHadNewRecord (this, eventArgs);
		} 

		GameSparksController.SaveCurrentUserData ();
	}

	// Determine which rank images are going to display when we finish the level,
	// depending on the rank the characters have reached
	IEnumerator IESetCurrentRankSprites(int rank) {

		// Clears all three images and particles, then reveals them one at a time.
		_totalBonus = 0;
		for (int i = 0; i < 3; i++) {

			currentRankImages [i].SetActive (false);
			currentRankParticles [i].gameObject.SetActive (false);

		}

		bonusLabel.text = string.Empty;

		for (int i = 0; i < 3; i++) {
			// Each earned rank plays its particles and sound, adds 25 to the bonus label and waits
			// for its image tween before the next one starts. With rank 2 the label shows "+25"
			// and then "+50".
			if (i < rank) {

				currentRankImages [i].SetActive (true);
				currentRankParticles [i].gameObject.SetActive (true);

				currentRankParticles [i].Play (false);

				bool isWaiting = true;

                Singleton<SFXManager>.Instance.PlayRankBreakSFX();

				bonusWidget.SetActive (true);
				bonusWidget.GetComponent<UITweenController> ().PlayForwardManually (() => {
				});

				_totalBonus += BONUS_COIN;
				bonusLabel.text = "+" + _totalBonus.ToString();

				currentRankImages [i].GetComponent<UITweenController> ().PlayForwardManually (() => {
					isWaiting = false;
				});

				yield return new WaitUntil (() => {
					return !isWaiting;
				});


			} else {
				currentRankImages [i].SetActive (false);
				currentRankParticles [i].Clear (false);
			}

			for (int j = 0; j < currentRankParticles.Length; j++) {
				currentRankParticles[i].Clear(false);
			}
		}
	}

	// Get the current level data, do some preloader for the level.
	void PreLoadLevelData() {
		
		// Foreach world to find current level
		List<WorldEntity> worlds = LevelData.WORLDS;

		// Starts as an empty world, so a scene that matches no level leaves _currentLevel null and
		// returns early.
		WorldEntity worldContainsCurrentLevel = new WorldEntity ();

		int currentLevelIndex = -1;
		for (int i = 0; i < worlds.Count; i++) {
			
			// Levels are matched by scene name. The first world that contains the name wins.
			currentLevelIndex = worlds [i].levels.FindIndex (m => m.levelID == SceneManager.GetActiveScene ().name);

			if (currentLevelIndex != -1) {

				worldContainsCurrentLevel = worlds [i];

				_currentLevel = worlds [i].levels [currentLevelIndex];

				break;
			}
		}

		if (_currentLevel == null || worldContainsCurrentLevel == null) { return; }

		// Only levels within the same world are chained: the last entry of a world sets
		// _isLastLevel and no next ID.
		if (currentLevelIndex == worldContainsCurrentLevel.levels.Count - 1) {
			_isLastLevel = true;
		} else {
			_nextLevelID = worldContainsCurrentLevel.levels [currentLevelIndex + 1].levelID;
		}

	}

	// Show a full screen ad depending on how many levels were completed
	private void ShowingFullScreenAd () {

		// An even completion count shows the video ad. Any odd count reaches the interstitial
		// branch.
		if (SavedData.countCompletion % 2 == 0) {
			Singleton<AdsService>.Instance.ShowUnityVideoAd ();
		} else if (SavedData.countCompletion % 1 == 0) {
			Singleton<AdsService>.Instance.ShowAdmobInterstial ();
		}
	}

	// Some objects will disable when the game is pausing.
	private void HideObjectWhenPausing () {

		for (int i = 0; i < hidenObjects.Length; i++) {
			hidenObjects [i].SetActive (false);
		}
	}
	// Some objects will show up again when the play continue
	private void DisplayObjectsWhenPlaying () {

		for (int i = 0; i < hidenObjects.Length; i++) {
			hidenObjects [i].SetActive (true);
		}
	}

	// Load scene by name, wait for the current scene completed its job.
	IEnumerator IELoadLevelAsync(string levelName) {
		// Waits one frame before showing the loading panel and starting the load.
		yield return null;

		loadingPanel.SetActive (true);

		// Listeners hear about the new scene before the load begins.
		EVENT.EventSceneLoaded (levelName);

		AsyncOperation ao = SceneManager.LoadSceneAsync (levelName);
		ao.allowSceneActivation = true;

		while (!ao.isDone) {
			yield return null;
		}
	}



	// EVENT

	private void EVENT_OnKeyNumberChanged(object sender, KeyNumberChangedEventArgs e) {
		// Shows the keys collected out of the total. Example: 5 keys with 2 remaining gives "3/5".
		keyNumberLabel.text = (e.keyList.Count - e.remainNumber).ToString () + "/" + e.keyList.Count;
	}

	private void EVENT_OnCharacterStateChanged(object sender, CharacterStateChangedEventArgs e) {
		

		switch (e.characterState) {
		case CharacterState.ALIVE:
			
			break;
		case CharacterState.DEAD:
			
			break;
		// Only respawns are counted as deaths.
		case CharacterState.REPSAWN:
			_deathNumber ++;
			break;
		}
	}

	private void EVENT_OnLevelStateChanged(object sender, LevelStateChangedEventArgs e) {
		this.OnLevelStateChanged (e.levelState);
	}


	/// <summary>
	/// When some one send state changed signal. The player can change state of title and play action.
	/// </summary>
	/// <param name="levelState">The new level state</param>
	private void OnLevelStateChanged (LevelState levelState) {
		switch (levelState) {
		case LevelState.INITIALIZATION:
			playingUI.SetActive (false);
			pausingUI.SetActive (false);
			completedLevelUI.SetActive (false);
			break;
		case LevelState.PLAYING:
			playingUI.SetActive (true);
			pausingUI.SetActive (false);
			completedLevelUI.SetActive (false);
			DisplayObjectsWhenPlaying ();
			break;
		// PAUSING leaves playingUI as it is and slides the pause panel in from its tween start.
		case LevelState.PAUSING:
			pausingUI.SetActive (true);
			completedLevelUI.SetActive (false);
			currentTimeLabel.text = FormatTime(_playingTime);

			pausingUI.GetComponent<TweenPosition> ().ResetToBeginning ();
			pausingUI.GetComponent<TweenPosition> ().PlayForward ();
			HideObjectWhenPausing ();
			break;
		case LevelState.COMPLETED:
			playingUI.SetActive (false);
			pausingUI.SetActive (false);

			// IESaveFinalResult begins at once and runs up to its first yield before the panel is
			// activated.
			StartCoroutine(IESaveFinalResult());

			completedLevelUI.SetActive (true);
			break;
		case LevelState.ST_HALF_REPLAYING:

			playingUI.SetActive (false);
			pausingUI.SetActive (false);
			completedLevelUI.SetActive (false);

			ActiveFirstHalfReplayingEffect ();

			for (int i = 0; i < 3; i++) {
				
				currentRankImages [i].SetActive (false);
				currentRankParticles [i].gameObject.SetActive (false);

			}
			bonusLabel.text = string.Empty;
			break;
		// Level coins are dropped, so the label falls back to the saved total.
		case LevelState.ND_HALF_REPLAYING:
			GC.Collect ();

			_levelCoin = 0;
			totalCoinLabel.text = (SavedData.totalCoin + _levelCoin).ToString ();

			playingUI.SetActive (true);
			pausingUI.SetActive (false);
			completedLevelUI.SetActive (false);
			break;
		default:
			break;
		}
	}

	private void OnEnteredNextLevelDoor() {
		LevelStates.State = LevelState.COMPLETED;
		// Completion counts go up here, before the COMPLETED result screen saves anything.
		SavedData.countCompletion ++;
	}

	private void OnExitTheFinalDoor() {
		LevelStates.State = LevelState.COMPLETED;
		_isEnding = true;
		nextLevelLabel.text = "Go to end";
		SavedData.countCompletion ++;
	}


	private void EVENT_OnTakingCoin(int quantity) {
		_levelCoin += quantity;
		// The label shows the saved total plus coins not yet banked.
		totalCoinLabel.text = (SavedData.totalCoin + _levelCoin).ToString ();

		Singleton<SFXManager>.Instance.PlayCoinSFXClip ();
	}

	private void EVENT_OnCharacterHPChanged(int health, int maxHealth) {

		for (int i = 0; i < heartSprites.Length; i++) {
			// Hearts beyond maxHealth are hidden. Hearts below health are full and the rest are empty.
			if (i >= maxHealth) {
				heartSprites [i].gameObject.SetActive (false);
			} else {
				heartSprites [i].gameObject.SetActive (true);
				if (i < health) {
					heartSprites [i].spriteName = fullHearSprite;
				} else {
					heartSprites [i].spriteName = emptyHeartSprite;
				}
			}
		}
	}

	// SFX
	private void EVENT_OnActiveFlashBang() {
		// Game time freezes for the flash and resumes when its tween ends, using the TweenAlpha
		// duration as the length.
		Time.timeScale = 0f;
		flashBang.GetComponent<UITweenController>().PlayForwardManually(() => {
			Time.timeScale = 1f;
		}, flashBang.GetComponent<TweenAlpha>().duration, false);
	}

}
