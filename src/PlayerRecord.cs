/*
 * Fills one leaderboard row's four labels from the rank, name, time and passed-level values, and
 * tints all four with the inspector-set color when the row belongs to the current player.
 */
using UnityEngine;

public class PlayerRecord : MonoBehaviour
{
    public UILabel rankLabel;
    public UILabel nameLabel;
    public UILabel averageTimeLabel;
    public UILabel passedLevelLabel;
    public Color color;
    internal void Assign(short rank, string name, string time, short passed, bool isCurrentPlayer = false)
    {
        rankLabel.text = "" + rank;
        nameLabel.text = name;
        averageTimeLabel.text = time;
        passedLevelLabel.text = "" + passed;
        if (isCurrentPlayer)
        {
            rankLabel.color = color;
            nameLabel.color = color;
            averageTimeLabel.color = color;
            passedLevelLabel.color = color;
        }
        // This check runs after the name is assigned, so a null or empty name shows the fallback
        // text instead.
        if (string.IsNullOrEmpty(name))
        {
            nameLabel.text = "Noname";
        }
    }
}
