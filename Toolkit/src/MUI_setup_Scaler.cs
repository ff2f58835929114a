/*
 * Shrinks this object on physically tall screens. It estimates the screen height in millimetres
 * from MUI_Screen.height and Screen.dpi. At 90 mm or more it multiplies the original scale by 90
 * over that height and also stores the factor in MUI_data.scale. Scaling runs in Awake, or in
 * Start when updateOnAwake is off. testResolutions lists sizes, densities and screenshot names for
 * testing.
 */
using UnityEngine;

public class MUI_setup_Scaler : MonoBehaviour
{
    public bool updateOnAwake = true;

    private const float maxScreenHeightInMM = 90;   // 9 cm

    public class TestResolutionConfig
    {
        public int width = 0;
        public int height = 0;
        public int dpi = 0;
        public bool PC = false;
        public string screenshotName = string.Empty;

        public TestResolutionConfig() { }
        public TestResolutionConfig(int _width, int _height, int _dpi, bool _PC, string _screenshotName)
        {
            width = _width;
            height = _height;
            dpi = _dpi;
            PC = _PC;
            screenshotName = _screenshotName;
        }
    }

    // https://developer.apple.com/app-store/review/screenshots/
    // https://support.google.com/googleplay/android-developer/answer/1078870?hl=en

    public static TestResolutionConfig[] testResolutions = new TestResolutionConfig[]
    {
        new TestResolutionConfig(2208, 1242, 401, false, "iOS_5.5-Inch"),
        new TestResolutionConfig(2688, 1242, 458, false, "iOS_6.5-Inch"),
        new TestResolutionConfig(2732, 2048, 264, false, "iOS_12.9-Inch"),
        new TestResolutionConfig(2560, 1440, 577, false, "Android_GalaxyS7"),
        new TestResolutionConfig(1920, 1200, 323, false, "Android_Nexus7tablet"),
        new TestResolutionConfig(2560, 1600, 300, false, "Android_Nexus10tablet"),
        new TestResolutionConfig(1920, 1200, 234, false, "Amazon_KindleFire"),
        new TestResolutionConfig(1920, 1080, 0, true, "PC_FullHD"),
        new TestResolutionConfig(3840, 2160, 0, true, "PC_4K"),
        new TestResolutionConfig(2560, 1600, 0, true, "OSX"),
    };
    public static int currTestResolutionsIndex = -1;
    public static bool currTestMobileDpi = false;

    private Vector3 myScale;

    void Awake()
    {
        // A zero myScale means the original scale isn't captured yet. Capturing it once stops
        // later calls from compounding the factor.
        if (myScale == Vector3.zero)
        {
            myScale = transform.localScale;

            if (updateOnAwake)
                UpdateScale();
        }
    }

    void OnEnable()
    {
    }

    void Start()
    {
        if (!updateOnAwake)
            UpdateScale();
    }

    public void UpdateScale()
    {
        if (myScale == Vector3.zero)
            myScale = transform.localScale;

        // Clamped to 40..150 mm: 1080 px at 96 dpi gives 285.75, which clamps to 150, so the scale
        // becomes 0.6.
        float heightInMM = Mathf.Clamp(25.4f * MUI_Screen.height / Screen.dpi, 40, 150);

        // Below 90 mm the transform and MUI_data.scale are left unchanged.
        if (heightInMM >= maxScreenHeightInMM)
        {
            float scale = maxScreenHeightInMM / heightInMM;

            MUI_data.scale = scale;

            transform.localScale = scale * myScale;
        }
    }
}
