using UnityEngine;

public static class MUI_Screen
{
    // Screen height in pixels.
    public static int height
    {
        get { return Screen.height; }
    }
}
