/*
 * Passes a URL to Application.OpenURL, unless it is empty or the build is both a Linux standalone
 * and a Steam build.
 */
using UnityEngine;

public class OpenUrl
{
    public static void Open(string url)
    {
        Open(url, string.Empty);
    }

    public static void Open(string url, string steamBundleID)
    {
        if (url == string.Empty)
            return;

        if (Platform.linuxStandalone && Platform.steam)
        {
        }
        else
        {
            Application.OpenURL(url);
        }
    }
}
