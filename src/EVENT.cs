using System;

/// <summary>
/// The game's events. Doors, keys, coins and traps raise theirs through the EventX raisers.
/// </summary>
public static class EVENT
{
	public static event EventHandler<CharacterStateChangedEventArgs> OnCharacterStateChanged;
	public static event EventHandler<LevelStateChangedEventArgs> OnLevelStateChanged;
	public static event EventHandler<KeyNumberChangedEventArgs> OnKeyNumberChanged;
	public static event EventHandler<PlayerHadNewRecordEventArgs> OnPlayerHadNewRecord;
	public static event Action OnEnteredNextLevelDoor;
	public static event Action OnExitTheFinalDoor;
	public static event Action<int> OnTakingCoin;
	public static event Action<int, int> OnCharacterHPChanged;
	public static event Action OnActiveFlashBang;
	public static event Action<bool> OnBoughtAnItem;
	public static event Action OnCharacterJumpDown;
	public static event Action OnInitializedMaps;
	public static event Action<string> OnSceneLoaded;
	public static event Action OnFinishedTutorial;
	public static event Action<string> OnUnlockAchivement;

	public static void EventCharacterStateChanged(object sender, CharacterStateChangedEventArgs e) { OnCharacterStateChanged?.Invoke(sender, e); }

	public static void EventLevelStateChanged(object sender, LevelStateChangedEventArgs e) { OnLevelStateChanged?.Invoke(sender, e); }

	public static void EventKeyNumberChanged(object sender, KeyNumberChangedEventArgs e) { OnKeyNumberChanged?.Invoke(sender, e); }

	public static void EventPlayerHadNewRecord(object sender, PlayerHadNewRecordEventArgs e) { OnPlayerHadNewRecord?.Invoke(sender, e); }

	public static void EventEnteredNextLevelDoor() { OnEnteredNextLevelDoor?.Invoke(); }

	public static void EventExitTheFinalDoor() { OnExitTheFinalDoor?.Invoke(); }

	public static void EventTakingCoin(int quantity) { OnTakingCoin?.Invoke(quantity); }

	public static void EventCharacterHPChanged(int health, int maxHealth) { OnCharacterHPChanged?.Invoke(health, maxHealth); }

	public static void EventActiveFlashBang() { OnActiveFlashBang?.Invoke(); }

	public static void EventBoughtAnItem(bool isBought) { OnBoughtAnItem?.Invoke(isBought); }

	public static void EventCharacterJumpDown() { OnCharacterJumpDown?.Invoke(); }

	public static void EventInitializedMaps() { OnInitializedMaps?.Invoke(); }

	public static void EventSceneLoaded(string sceneName) { OnSceneLoaded?.Invoke(sceneName); }

	public static void EventFinishedTutorial() { OnFinishedTutorial?.Invoke(); }

	public static void EventUnlockAchivement(string id) { OnUnlockAchivement?.Invoke(id); }
}
