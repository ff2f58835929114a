/// <summary>
/// Saved sliders: the order indexes sliderDefaults, and the names form the PlayerPrefs keys.
/// </summary>
public enum eSlider
{
    volumeInterface,
    buttonAlpha,
    fsaa,
    music,
    sound,
}
