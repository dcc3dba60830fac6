/*
 * A roulette reward slot. Start writes the coin amount into a hidden label. Open swaps in the open
 * sprite, reveals the label and plays the tween; Close restores the sprite and hides the label.
 */
using UnityEngine;

public class RoulleteReward : MonoBehaviour {

	public UILabel rewardLabel;
	public UITweenController tweenController;

	public int coinReward;

	public string openSprite;
	public string closeSprite;

	// Use this for initialization
	void Start () {

		rewardLabel.text = " +" + coinReward + " coins";
		rewardLabel.enabled = false;
	}
	
	internal void Open()
	{
		GetComponent<UISprite>().spriteName = openSprite;
		rewardLabel.enabled = true;
		tweenController.PlayForwardManually(delegate{}, 0f, true);
	}

	internal void Close()
	{
		GetComponent<UISprite>().spriteName = closeSprite;
		rewardLabel.enabled = false;
	}
}
