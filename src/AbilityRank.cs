public class AbilityRank
{
	public string title;
	public int price;
	public string description;
}
