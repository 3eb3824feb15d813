/// <summary>
/// Swipe directions; saved as int and read back with EnumUnit.getOperaType.
/// </summary>
public enum OperaType
{
	up,
	down,
	left,
	right
}
