using UnityEngine;

public static class MUI_data
{
    // UI scale set by MUI_setup_Scaler; 1 until it runs.
    public static float scale = 1.0f;

    // Set for languages that break lines and lists on ideographic punctuation.
    public static bool lineBreakCH = false;

    // Values used until the player changes them, in enum order.
    static float[] sliderDefaults = { 1, 1, 1, 1, 1 };
    static bool[] checkDefaults = { false, true, false };

    public static float GetFloat(eSlider s)
    {
        return PlayerPrefs.GetFloat("MUI_" + s, sliderDefaults[(int)s]);
    }

    public static void SetFloat(eSlider s, float v)
    {
        PlayerPrefs.SetFloat("MUI_" + s, v);
    }

    public static void Set(eSlider s, bool on)
    {
        SetFloat(s, on ? 1 : 0);
    }

    public static bool Get(eCheck c)
    {
        return PlayerPrefs.GetInt("MUI_" + c, checkDefaults[(int)c] ? 1 : 0) != 0;
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
