/// <summary>
/// Radio.Message uses the member name as a clip path under MISSION.
/// </summary>
public enum eRadio
{
	bombDropped
}
