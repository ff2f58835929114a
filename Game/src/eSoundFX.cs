/// <summary>
/// SoundManager loads the clip named after the member from Resources/SOUNDS.
/// </summary>
public enum eSoundFX
{
	bomb_spawn
}
