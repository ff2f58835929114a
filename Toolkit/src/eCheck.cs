/// <summary>
/// Saved switches: the order indexes checkDefaults, and the names form the PlayerPrefs keys.
/// </summary>
public enum eCheck
{
    graphics,
    vibration,
    JoystickReverseYAxis,
}
