public enum Directions
{
	Right = 1,
	Left = -1
}
