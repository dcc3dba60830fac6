/// <summary>
/// A level. levelID is the name of its scene; the rank times are in seconds.
/// </summary>
public class LevelEntity
{
	public string levelID;
	public string gameDisplayName;
	public string homeDisplayName;
	public float goldRank;
	public float silverRank;
	public float bronzeRank;

	public bool isUnlocked;
	public int rank;
	public float record;

	public LevelEntity(string levelID, string gameDisplayName, string homeDisplayName, float goldRank, float silverRank, float bronzeRank)
	{
		this.levelID = levelID;
		this.gameDisplayName = gameDisplayName;
		this.homeDisplayName = homeDisplayName;
		this.goldRank = goldRank;
		this.silverRank = silverRank;
		this.bronzeRank = bronzeRank;
	}
}
