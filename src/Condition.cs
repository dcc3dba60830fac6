public enum Condition
{
	GreaterThan,
	LessThan
}
