/// <summary>
/// One row of a leaderboard.
/// </summary>
public class RecordEntity
{
    public string userId;
    public short rank;
    public string displayName;
    public float averageTime;
    public short levelsPassedNumber;
}
