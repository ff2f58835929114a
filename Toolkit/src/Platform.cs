using UnityEngine;

public class Platform : Object
{
    protected static int androidVersionCached = -1;

    static public bool editor
    {
        get
        {
#if UNITY_EDITOR
            return true;
#else
            return false;
#endif
        }
    }

    static public bool amazonAppstore
    {
        get
        {
#if AMAZON_APPSTORE && UNITY_ANDROID
            return true;
#else
            return false;
#endif
        }
    }

    static public bool amazonUnderground
    {
        get
        {
#if AMAZON_UNDERGROUND
            return true;
#else
            return false;
#endif
        }
    }

    static public bool amazon
    {
        get
        {
            return amazonAppstore || amazonUnderground;
        }
    }

    static public bool android
    {
        get
        {
#if UNITY_ANDROID
            return true;
#else
            return false;
#endif
        }
    }

    static public bool google
    {
        get
        {
            return (!amazon);
        }
    }

    static public bool winStore
    {
        get
        {
#if UNITY_WSA && !UNITY_WSA_10_0
            return true;
#else
            return false;
#endif
        }
    }

    static public bool winPhone
    {
        get
        {
#if UNITY_WP8 || UNITY_WSA_10_0
            return true;
#else
            return false;
#endif
        }
    }

    static public bool winStandalone
    {
        get
        {
#if UNITY_EDITOR_WIN || UNITY_STANDALONE_WIN
            return true;
#else
            return false;
#endif
        }
    }

    static public bool iOS
    {
        get
        {
#if UNITY_IOS
            return true;
#else
            return false;
#endif
        }
    }


    static public bool nintendoSwitch
    {
        get
        {
#if UNITY_SWITCH
            return true;
#else
            return false;
#endif
        }
    }

    static public bool macOsStandalone
    {
        get
        {
#if UNITY_EDITOR_OSX || UNITY_STANDALONE_OSX
            return true;
#else
            return false;
#endif
        }
    }

    static public bool linuxStandalone
    {
        get
        {
#if UNITY_EDITOR_LINUX || UNITY_STANDALONE_LINUX
            return true;
#else
            return false;
#endif
        }
    }

    static public bool steam
    {
        get
        {
#if STEAM
            return true;
#else
            return false;
#endif
        }
    }

    static public bool webGL
    {
        get
        {
#if UNITY_WEBGL
            return true;
#else
            return false;
#endif
        }
    }

    static public bool facebook
    {
        get
        {
#if FB
            return true;
#else
            return false;
#endif
        }
    }

    static public bool mobile
    {
        get
        {
            return android || iOS || winPhone;
        }
    }

    static public bool console
    {
        get
        {
            return nintendoSwitch;
        }
    }

    static public bool haveAccelerometer
    {
        get
        {
            return mobile || nintendoSwitch;
        }
    }

    static public bool haveTouch
    {
        get
        {
            return mobile || nintendoSwitch;
        }
    }

    static public bool keyboardAvailable
    {
        get
        {
            return winStandalone || macOsStandalone || linuxStandalone || webGL;
        }
    }

    static public bool mouseAvailable
    {
        get
        {
            return Input.mousePresent;
        }
    }

    static public bool paidGame
    {
        get
        {
#if PAID_GAME
            return true;
#else
            return false;
#endif
        }
    }

    static public bool useIAP
    {
        get
        {
#if IAP
            return true;
#else
            return false;
#endif
        }
    }

    static public bool noAds
    {
        get
        {
#if NO_ADS
            return true;
#else
            return false;
#endif
        }
    }

    static public bool testVersionWithoutSaves
    {
        get
        {
#if TEST_NO_SAVES
            return true;
#else
            return false;
#endif
        }
    }

    static public int GetAndroidVersion()
    {
        if (androidVersionCached != -1)
            return androidVersionCached;

        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            int ret = version.GetStatic<int>("SDK_INT");
            androidVersionCached = ret;
            return ret;
        }
    }

    static public string str0xA0
    {
        get
        {
            return "\xA0";
        }
    }

    static public string GetPlatformID()
    {
        if (amazonAppstore)
            return "AMAZON_STORE";

        if (amazonUnderground)
            return "AMAZON_UNDERGROUND";

        if (facebook)
            return "FACEBOOK";

        if (google)
            return "GOOGLE";

        if (winStore)
            return "WINSTORE";   // Windows Store & Xbox Live

        if (winPhone)
            return "WINPHONE";  // Windows Phone Store

        if (iOS)
            return "IOS";

        if (winStandalone)
            return !steam ? "WIN" : "STEAM_WIN";

        if (macOsStandalone)
            return !steam ? "MAC_APPSTORE" : "STEAM_MAC";

        if (linuxStandalone)
            return !steam ? "LINUX" : "STEAM_LINUX";

        if (nintendoSwitch)
            return "SWITCH";

        return "UNKNOWN";
    }
}
