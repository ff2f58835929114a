/// <summary>
/// Saved as an int; NewGame seats the default crew as inPlane.
/// </summary>
public enum ePilotState
{
	inBase,
	inPlane,
	wounded
}
