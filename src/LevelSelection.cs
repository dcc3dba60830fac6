/*
 * A level button. Assign stores the LevelEntity and shows either the locked look or the unlocked
 * look; the unlocked look enables the button and shows the best time and up to three gold coins
 * for the rank. ReSync refreshes the entity from SavedData and redraws it. Levels whose id
 * contains "boss" use their own door sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour {

	public UISprite levelSprite;
	public UILabel levelName;
	public UILabel recordLabel;
	public UISprite[] rankSprites;

	private string _levelID;

	private int _rank;

	private string lockSpriteName = "close_door";
	private string unlockedSpriteName = "open_door";
	private string lockSpriteBossName = "close_door_boss";
	private string unlockedSpriteBossName = "open_door_boss";

	private string goldCoinSprite = "coin_gold";
	private string emptyCoinSprite = "coin_gold_empty";

	private LevelEntity _entity;

	internal void Assign(LevelEntity lv)
	{
		levelName.text = lv.homeDisplayName;
		_levelID = lv.levelID;
		_entity = lv;

		if(lv.isUnlocked)
		{
			Unlock();
		}
		else
		{
			Lock();
		}
	}

	private void Unlock()
	{
		if (_entity.levelID.Contains("boss"))
		{
			levelSprite.spriteName = unlockedSpriteBossName;
		}
		else
		{
			levelSprite.spriteName = unlockedSpriteName;
		}
		recordLabel.enabled = true;
		GetComponent<UIButton>().enabled = true;
		recordLabel.text = FormatTime(_entity.record);
	
		// All coins are cleared first, and then slots 3-rank down to 0 turn gold, so a lower rank
		// shows more coins. Rank 1 fills indices 2, 1 and 0 (three coins), rank 3 fills only index
		// 0, and rank 0 fills none.
		for (int i = 0; i < 3; i++)
		{
			rankSprites[i].spriteName = emptyCoinSprite;
		}
		if(_entity.rank > 0)
		{
			for (int i = _entity.rank; i <= 3; i++)
			{
				rankSprites[3-i].spriteName = goldCoinSprite;
			}
		}
	}

	public void LoadLevel_Clicked()
	{
		// Loads the level by the id stored in Assign.
		Singleton<GUIStartScreen>.Instance.LoadLevel(_levelID);
	}

	public void ReSync()
	{
		List<string> levelsUnlocked = SavedData.levelsUnlocked;

		if (levelsUnlocked.Contains(_levelID))
		{
			// Writes into the same LevelEntity object that Assign received before redrawing it.
			_entity.isUnlocked = true;
			_entity.rank = SavedData.GetRankByLevelId(_entity.levelID);
			_entity.record = SavedData.GetTimeRecordByLevelId(_entity.levelID);
			Unlock();
		}
		else
		{
			Lock();
		}
	}

	private void Lock()
	{
		if (_entity.levelID.Contains("boss"))
		{
			levelSprite.spriteName = lockSpriteBossName;
		}
		else
		{
			levelSprite.spriteName = lockSpriteName;
		}
		recordLabel.enabled = false;
		GetComponent<UIButton>().enabled = false;

		for (int i = 0; i < 3; i++)
		{
			rankSprites[i].spriteName = emptyCoinSprite;
		}
	}

	/// <summary>
	/// Formats seconds as minutes:seconds:hundredths. For example, 75.25 gives minute 1.25 (floored
	/// to 1), second 15.25 (floored to 15) and fraction 7525 % 100 = 25, so the result is
	/// "01:15:25".
	/// </summary>
	private string FormatTime(float time)
	{
		float minute = time / 60;
		float second = time % 60;
		
		float fraction = (time * 100) % 100;
		
		return string.Format("{0:00}:{1:00}:{2:00}", System.Math.Floor(minute), System.Math.Floor(second), System.Math.Floor(fraction));
	}
}
