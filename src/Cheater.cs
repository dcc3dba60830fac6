public static class Cheater
{
	public static bool godMode;
}
