/*
 * Drives the home base scene. Awake builds the base location for the player's nation and starts in
 * the outside overview, and Overview and Hangar switch the color setup, hue and camera target
 * between the two views. Update adapts the menu to a connected controller: it hides window
 * selectors when no window is open and routes controller buttons to Prev, Next, Settings and
 * menu-button clicks. Static counters let other windows nest requests to hide booster and utility
 * buttons and track open base windows, and a coroutine runs the two-step save deletion.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BaseMenu : MonoBehaviour 
{
	public Transform[] basePos;
	public Transform outside;
	public MissionGenerator missionGenerator;
    public GameObject[] hideBoostersButtons;
    public GameObject[] hideUtilsButtons;
    public GameObject windowHangar;
    public GameObject hangarCloseButton;
    public GameObject planesCloseButton;
    public GameObject windowPlaneUpgrade;
    public GameObject menuButtonPlanes;
    public GameObject menuButtonHangar;
    public GameObject menuButtonBriefing;
    public GameObject buttonPremiumStorePromo;
    public GameObject menuButtonsSelector1;
    public GameObject menuButtonsSelector2;
    public MUI_click_ShowHideObjects allWIndowsHide;
    public ControllerSelectionWindow controllerWindowMenuButtons;
    public ControllerSelectionWindow controllerWindowInterior;
    public ControllerSelectionWindow controllerWindowHangar;
    public ControllerSelectable controllerButtonPrevWnd;
    public ControllerSelectable controllerButtonNextWnd;
    public ControllerSelectable controllerButtonSettings;

    public static BaseMenu instance;
    public static bool hangarView = false;
    /// <summary>
    /// Tint used for the selectors and the last bomb button while controller UI is active.
    /// </summary>
    public static Color selectorColorWithController = new Color(0, 0.78125f, 0, 1);

    /// <summary>
    /// Static, so once the store has been opened the promo button stays hidden in later loads of
    /// this scene.
    /// </summary>
    private static bool premiumStoreOpened = false;
	private GameObject location;
	private int areaType;
    private int hideBoostersButtonsCounter = 0;
    private int hideUtilsButtonsCounter = 0;
    private int openedBaseWindowsCounter = 0;
    /// <summary>
    /// Time of the last menu-button move that clicked nothing; for 2 seconds afterwards, Update
    /// lets OK confirm that button.
    /// </summary>
    private float lastMenuButtonsSelectionChangedTime;
    private bool haveJoystickUI;

    public void Awake() {
        BriefingGenerator.Init();

		instance = this;
		Mission.on = false;

        menuButtonsSelector1.SetActive(false);
        menuButtonsSelector2.SetActive(false);

        PlayerPrefs.SetInt("LastBaseNation", Player.GetNation());

		areaType = missionGenerator.GetBaseAreaType();
		// Not parented yet; Start attaches it under outside after four frames.
		location = Instantiate(BaseLocation.GetBaseLocationPrefab());
        Overview();
	}

    protected void UpdateControlsForAttachedJoystick() {
        controllerButtonPrevWnd.gameObject.SetActive(haveJoystickUI);
        controllerButtonNextWnd.gameObject.SetActive(haveJoystickUI);

        menuButtonsSelector1.GetComponent<Renderer>().material.color = haveJoystickUI ? selectorColorWithController : Color.white;
        menuButtonsSelector2.GetComponent<Renderer>().material.color = haveJoystickUI ? selectorColorWithController : Color.white;

        if (PlayerPlanes.instance) { 
            PlayerPlanes.instance.bombButtons[PlayerPlanes.instance.bombButtons.Length-1].GetComponent<Renderer>().material.color = haveJoystickUI ? selectorColorWithController : Color.white;
        }
    }

	public IEnumerator Start () {
        haveJoystickUI = ControllerInput.HaveUIInputFromJoystick();
        UpdateControlsForAttachedJoystick();
        controllerWindowInterior.SetUIClickAction(ControllerInput.eAction.UI_Action_Context1);
        controllerWindowInterior.SetShowActionIconOnSelection(true);

        yield return null;
		yield return null;
		yield return null;
		yield return null;
		location.transform.parent = outside;
		
		// Raises the count to at least one; BombBay.LoadBombs loads the bay empty in missions
		// while the count is below one.
		if (Player.finishedMissions < 1) {
			Player.finishedMissions = 1;
		}

        // The promo shows only if the store has not been opened this session, an IAP manager
        // exists, and it reports an active promotion.
        if (buttonPremiumStorePromo != null && !premiumStoreOpened && IAPManager.Instance() != null && IAPManager.Instance().GetActiveIAPPromotion())
        {
            buttonPremiumStorePromo.SetActive(true);
        }
    }

    private void Update()
    {
        bool currentHaveJoystickUI = ControllerInput.HaveUIInputFromJoystick();
        if (currentHaveJoystickUI != haveJoystickUI) {
            haveJoystickUI = currentHaveJoystickUI;
            UpdateControlsForAttachedJoystick();
        }
        
        // Selectors mark the open window; when no object in allWIndowsHide.objectToHide is active,
        // both are hidden.
        if ((menuButtonsSelector1.activeSelf || menuButtonsSelector2.activeSelf)) {
            bool anyWindowVisible = false;
            for (int i = 0; i < allWIndowsHide.objectToHide.Length; ++i) {
                if (allWIndowsHide.objectToHide[i].activeSelf) {
                    anyWindowVisible = true;
                    break;
                }
            }

            if (!anyWindowVisible) {
                menuButtonsSelector1.SetActive(false);
                menuButtonsSelector2.SetActive(false);
            }
        }

        // The prev and next window buttons appear only with controller UI and when none of the
        // hangar, upgrade, color list or pilot-assign screens is showing; SetActive runs only when
        // this changes.
        bool tryToShowControllerWindowButtonsCover = haveJoystickUI && !windowHangar.activeSelf && !windowPlaneUpgrade.activeSelf &&
            !(ColorsList.instance != null && ColorsList.instance.gameObject.activeInHierarchy) &&
            !(MenuPilots.instance != null && MenuPilots.instance.gameObject.activeInHierarchy && MenuPilots.instance.IsAssignMode());
        if (tryToShowControllerWindowButtonsCover != controllerButtonPrevWnd.gameObject.activeSelf) {
            controllerButtonPrevWnd.gameObject.SetActive(tryToShowControllerWindowButtonsCover);
            controllerButtonNextWnd.gameObject.SetActive(tryToShowControllerWindowButtonsCover);
        }

        // Shortcuts are handled here only while the menu-button window is not the focused one;
        // each button must be active, not report IsDisabledIfColliderVisible, and have a bound
        // action pressed this frame.
        if (haveJoystickUI && controllerWindowMenuButtons != null && !controllerWindowMenuButtons.IsFocusWindow()) {
            if (controllerButtonPrevWnd.gameObject.activeInHierarchy &&
                    !controllerButtonPrevWnd.IsDisabledIfColliderVisible() &&
                    controllerButtonPrevWnd.action != ControllerInput.eAction.none &&
                    ControllerInput.GetUIActionDown(controllerButtonPrevWnd.action)) {
                controllerButtonPrevWnd.gameObject.SendMessage("Click");
            }

            if (controllerButtonNextWnd.gameObject.activeInHierarchy &&
                    !controllerButtonNextWnd.IsDisabledIfColliderVisible() &&
                    controllerButtonNextWnd.action != ControllerInput.eAction.none &&
                    ControllerInput.GetUIActionDown(controllerButtonNextWnd.action)) {
                controllerButtonNextWnd.gameObject.SendMessage("Click");
            }

            if (controllerButtonSettings.gameObject.activeInHierarchy &&
                    !controllerButtonSettings.IsDisabledIfColliderVisible() &&
                    controllerButtonSettings.action != ControllerInput.eAction.none &&
                    ControllerInput.GetUIActionDown(controllerButtonSettings.action)) {
                controllerButtonSettings.gameObject.SendMessage("Click");
            }

            // OK clicks the selected menu button when the interior window has focus, or when the
            // selection moved under 2 seconds ago with no window open;
            // IgnoreActionClickInThisFrame is called before the Click is sent.
            if (controllerWindowMenuButtons.GetSelectedObject() != null && ControllerInput.GetUIActionOK()) {
                if (controllerWindowInterior.IsFocusWindow() ||
                        (Time.unscaledTime - lastMenuButtonsSelectionChangedTime < 2.0f &&
                        !menuButtonsSelector1.activeInHierarchy &&
                        !menuButtonsSelector2.activeInHierarchy)) {
                    ControllerSelectionWindow.IgnoreActionClickInThisFrame();
                    controllerWindowMenuButtons.GetSelectedObject().SendMessage("Click");
                }
            }
        }
    }

    /// <summary>
    /// Outside view: area-based color setup and hue, camera at basePos[0] zoomed to 150, and the
    /// outside zoom limits restored to 70–200.
    /// </summary>
    public void Overview() {
		ColorSetup.Set(MissionGenerator.GetColorSetup(areaType));
		Shader.SetGlobalColor("_HueColor", MissionGenerator.townHue[areaType]);
		
		BaseCamera.LookAtPlane(basePos[0], 150f);
		BaseCamera.zoomMax = 200;
		BaseCamera.zoomMin = 70;
		
		hangarView = false;
    }

	/// <summary>
	/// Hangar view: neutral color setup 0, white hue with zero alpha, and the camera at basePos[1]
	/// zoomed to 10, which is below BaseCamera.switchZoom's initial 17, so the inside view is used.
	/// </summary>
	public void Hangar() {
		ColorSetup.Set(0);
		Shader.SetGlobalColor("_HueColor", new Color(1f, 1f, 1f, 0f));

		BaseCamera.LookAtPlane(basePos[1], 10f);

        hangarView = true;

        // Recomputes the inside limits from the current plane; BaseCamera.UpdateViewParams changes
        // nothing while its inside object is still inactive.
        BaseCamera.UpdateViewParams();
    }

    private void OnDeleteSave()
    {
        StartCoroutine(ShowDeleteMessage());
    }

    public void OnOpenedPremiumStore()
    {
        // The flag is set only when a promo button is assigned.
        if (buttonPremiumStorePromo != null) {
            premiumStoreOpened = true;
            buttonPremiumStorePromo.SetActive(false);
        }
    }

    /// <summary>
    /// Shows two yes/no prompts with a one-second pause between them; a No at either one ends the
    /// coroutine with nothing deleted. After both, the screen fades for one second, the save is
    /// deleted and the "menu" scene loads.
    /// </summary>
    private IEnumerator ShowDeleteMessage()
    {
        MessageBox.ShowYesNo(Trl.Get(Platform.useIAP ? "tDeleteCurrentNationSaveWarningInfo1" : "tDeleteCurrentNationSaveWarningInfo1_noIAP"));
        while (MessageBox.IsOpen())
        {
            yield return null;
        }

        if (!MessageBox.yes)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.0f);

        MessageBox.ShowYesNo(Trl.Get("tDeleteCurrentNationSaveWarningInfo2"));
        while (MessageBox.IsOpen())
        {
            yield return null;
        }

        if (!MessageBox.yes)
        {
            yield break;
        }

        Fade.Out(1f);
        yield return new WaitForSeconds(1f);

        Player.DeleteSave();
        SceneManager.LoadScene("menu");

        yield break;
    }

    /// <summary>
    /// In the overview branch, instance must exist because areaType is read from it.
    /// </summary>
    public static void RestoreColorSet()
	{
		if (hangarView)
			ColorSetup.Set (0);
		else
			ColorSetup.Set (MissionGenerator.GetColorSetup (instance.areaType));
	}

    /// <summary>
    /// Hide requests nest: the buttons are hidden on the first request (0→1) and shown again only
    /// when the last release brings the count back to 0. Null entries are skipped, and nothing
    /// happens without an instance.
    /// </summary>
    public static void IncreaseHideBoostersButtons()
    {
        if (instance) {
            instance.hideBoostersButtonsCounter++;
            if (instance.hideBoostersButtonsCounter == 1) {
                for (int i = 0; i < instance.hideBoostersButtons.Length; ++i) {
                    if (instance.hideBoostersButtons[i]) {
                        instance.hideBoostersButtons[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A release with the count already at 0 only logs an error and leaves everything unchanged.
    /// </summary>
    public static void DecreaseHideBoostersButtons()
    {
        if (instance) {
            if (instance.hideBoostersButtonsCounter > 0) {
                instance.hideBoostersButtonsCounter--;
                if (instance.hideBoostersButtonsCounter == 0) {
                    for (int i = 0; i < instance.hideBoostersButtons.Length; ++i) {
                        if (instance.hideBoostersButtons[i]) {
                            instance.hideBoostersButtons[i].SetActive(true);
                        }
                    }
                }
            } else {
                Debug.LogError("wrong counter");
            }
        }
    }

    /// <summary>
    /// Uses the same nesting scheme as the booster buttons, for the utility buttons.
    /// </summary>
    public static void IncreaseHideUtilsButtons()
    {
        if (instance) {
            instance.hideUtilsButtonsCounter++;
            if (instance.hideUtilsButtonsCounter == 1) {
                for (int i = 0; i < instance.hideUtilsButtons.Length; ++i) {
                    if (instance.hideUtilsButtons[i]) {
                        instance.hideUtilsButtons[i].SetActive(false);
                    }
                }
            }
        }
    }

    public static void DecreaseHideUtilsButtons()
    {
        if (instance) {
            if (instance.hideUtilsButtonsCounter > 0) {
                instance.hideUtilsButtonsCounter--;
                if (instance.hideUtilsButtonsCounter == 0) {
                    for (int i = 0; i < instance.hideUtilsButtons.Length; ++i) {
                        if (instance.hideUtilsButtons[i]) {
                            instance.hideUtilsButtons[i].SetActive(true);
                        }
                    }
                }
            } else {
                Debug.LogError("wrong counter");
            }
        }
    }

    /// <summary>
    /// Plain count of open base windows with no side effects; unlike the hide counters, the
    /// decrease stops silently at 0.
    /// </summary>
    public static void IncreaseOpenedBaseWindows()
    {
        if (instance) {
            instance.openedBaseWindowsCounter++;
        }
    }

    public static void DecreaseOpenedBaseWindows()
    {
        if (instance && instance.openedBaseWindowsCounter > 0) {
            instance.openedBaseWindowsCounter--;
        }
    }

    public static bool IsOpenedAnyBaseWindow()
    {
        if (instance && instance.openedBaseWindowsCounter > 0) {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Condition callbacks write their answer into result.ret instead of returning it.
    /// </summary>
    public void Condition_IsTutorialFinished(ShowWhenScriptConditionResult result) {
        result.ret = Tutorial.IsFinished();
    }

    public void Condition_CanShowButtonEditorUnlocked(ShowWhenScriptConditionResult result) {
        result.ret = Premium.GetColorEditorLevel() >= 1 ? true : false;
    }

    public void OnMenuButtonSelectionPrev() {
        OnMenuButtonSelection(-1);
    }

    public void OnMenuButtonSelectionNext() {
        OnMenuButtonSelection(1);
    }

    /// <summary>
    /// Moves the selection one step left (-1) or right (+1). If it changed while a window is open
    /// (a selector is visible) and no Message is showing, the new button is clicked at once, which
    /// switches windows; otherwise the time is stored so that OK in Update can confirm within 2
    /// seconds.
    /// </summary>
    private void OnMenuButtonSelection(int dir) {
        if (controllerWindowMenuButtons == null) {
            return;
        }

        GameObject oldSelectedObject = controllerWindowMenuButtons.GetSelectedObject();
        controllerWindowMenuButtons.SelectNextObjectInDirection(new Vector2(dir, 0.0f));
        if (controllerWindowMenuButtons.GetSelectedObject() != oldSelectedObject &&
                !Message.IsVisible() &&
                (menuButtonsSelector1.activeInHierarchy || menuButtonsSelector2.activeInHierarchy)) {
            controllerWindowMenuButtons.GetSelectedObject().SendMessage("Click");
        } else {
            lastMenuButtonsSelectionChangedTime = Time.unscaledTime;
        }
    }
}
