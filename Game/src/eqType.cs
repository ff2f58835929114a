/// <summary>
/// Three members, valued 0 to 2 in the order they are declared.
/// </summary>
public enum eqType
{
	truck,
	tank,
	aa
}
