/// <summary>
/// Eight members, valued 0 to 7 in the order they are declared.
/// </summary>
public enum eColorSetup
{
	color0,
	color1,
	color2,
	color3,
	color4,
	color5,
	decalFront,
	decalSide
}
