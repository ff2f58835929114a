public enum eRadio
{
	bombDropped
}
