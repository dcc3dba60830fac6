public enum Buttons
{
	A,
	B,
	Left,
	Right,
	Down
}
