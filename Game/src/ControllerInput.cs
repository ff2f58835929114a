/*
 * Exposes one Rewired player's input to the game through static methods on a singleton, creating
 * that singleton from a Resources prefab the first time most queries need it. Start waits two
 * frames, then fetches the Rewired player and the first ControlMapper in the scene, and translates
 * the mapper's texts and action names through Trl. Gameplay and UI getters read Rewired axes and
 * buttons and stamp the unscaled time of recent activity. Update compares those stamps with the
 * last MUI click time to decide whether UI input comes from a joystick. GetFlyVector switches
 * steering between joystick axes and the mouse position. Vibration requests all pass through
 * StartVibration, which checks the settings and the first joystick.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using Rewired.UI.ControlMapper;
using System;
using System.Reflection;

#pragma warning disable 0414

public class ControllerInput : MonoBehaviour {
	/// <summary>
	/// Members are passed to Rewired by their ToString name and used to build "tAI_" translation
	/// keys, so a member name must match the Rewired action name to have any effect.
	/// </summary>
	public enum eAction {
		none,
		FlyHorizontal,
		FlyVertical,
		Accelerate,
		_LookBack_unused,
		Aim,
		ShootPrimary,
		Shoot20mm,
		SwitchGunBomb,
		LaunchRocket,
		DropTorpedo,
		MissileView,
		PlanesList,
		NextPlane,
		Pause,
		Menu,
		SwitchBackCannons,
		UI_Selection_AxisX,
		UI_Selection_AxisY,
		UI_Selection_Up,
		UI_Selection_Down,
		UI_Selection_Left,
		UI_Selection_Right,
		UI_Action_OK,
		UI_Action_Cancel,
		UI_Action_Context1,
		UI_Action_Context2,
		UI_Action_Context3,
		UI_Action_Context4,
		UI_Action_Prev,
		UI_Action_Next,
		UI_BaseCamera_AxisX,
		UI_BaseCamera_AxisY,
		UI_BaseCamera_Zoom,
	};

	/// <summary>
	/// Vibration tuning handed to Rewired's SetVibration: level is the motor strength and time is
	/// the duration in seconds.
	/// </summary>
	static float hitVibrationLevel = 0.8f;
	static float hitVibrationTime = 0.2f;
	static float shoot20mmVibrationLevel = 0.5f;
	/// <summary>
	/// Motor indexes are clamped in StartVibration to the joystick's motor count minus one, so
	/// index 1 on a one-motor pad drives motor 0.
	/// </summary>
	static int shoot20mmVibrationMotorIndex = 1;
	static float shoot20mmVibrationTime = 0.1f;
	static float bombVibrationLevel = 1.0f;
	static int bombVibrationMotorIndex = 1;
	static float bombVibrationTime = 0.2f;
	static float rocketVibrationLevel = 1.0f;
	static int rocketVibrationMotorIndex = 1;
	static float rocketVibrationTime = 0.2f;
	static float torpedoVibrationLevel = 1.0f;
	static int torpedoVibrationMotorIndex = 1;
	static float torpedoVibrationTime = 0.2f;

	static int hitVibrationMotorIndex = 0;
	/// <summary>
	/// Rewired player index fetched in StartYielded; all queries read this single player.
	/// </summary>
	static int playerId = 0;

	/// <summary>
	/// When false, every query that checks it returns zero or false; SetEnabled toggles it.
	/// </summary>
	bool isEnabled = true;

	/// <summary>
	/// The first component to run Awake is registered; later copies never replace it.
	/// </summary>
	static ControllerInput instance;

	Rewired.Player rplayer = null;

	Rewired.UI.ControlMapper.ControlMapper controlMapper;
	/// <summary>
	/// Keeps the mapper's untranslated LanguageData so each relocalization copies from the original
	/// text rather than from an earlier translated copy.
	/// </summary>
	LanguageData langDataOrg = null;

	/// <summary>
	/// When true, GetFlyVector fills unmoved fly axes from the mouse position.
	/// </summary>
	bool useMouseInput;

	private void Awake(){
		if( instance==null ){
			instance=this;
		}
	}

	/// <summary>
	/// Clears the registration only for the registered object, so destroying a second copy leaves
	/// the active one in place.
	/// </summary>
	private void OnDestroy(){
		if( instance==this ){
			instance=null;
		}
	}
	
	/// <summary>
	/// Called by most public queries, so the first query creates the object; rplayer stays null
	/// until StartYielded finishes, so those queries return defaults during the first frames.
	/// </summary>
	static void CheckCreateFromPrefab(){
		if( instance==null ) {
			var prefab=Resources.Load("INPUT/ControllerInput");
			Instantiate(prefab);
		}
	}

	void Start(){
		ControllerGlyphs.Init();
		StartCoroutine(StartYielded());
	}
	
	IEnumerator StartYielded(){
		//	At first frame the Player is not yet created
		yield return null;
		yield return null;

		rplayer = ReInput.players.GetPlayer(playerId);

		// If the scene has no ControlMapper, controlMapper stays null, and localization,
		// GetActionControlText and OpenControlsSetup then return early.
		var mappers=FindObjectsOfType<ControlMapper>();
		if (mappers != null && mappers.Length > 0) {
			controlMapper = mappers[0];
		}

		UpdateLocalization();

		// A joystick present at startup counts as the current UI input source straight away.
		if (HaveAttachedJoystick()) {
			lastUIActionTime = Time.unscaledTime;
			uiInputFromJoystick = true;
			lastReadInputTime = Time.unscaledTime;
		}

		// Mouse steering is allowed only without an accelerometer or in the editor; otherwise
		// keyboard and mouse are removed from the player, so their maps no longer feed actions and
		// HaveAttachedMouse returns false.
		if (Platform.haveAccelerometer == false || Platform.editor) {
			useMouseInput=true;
		} else {
			useMouseInput=false;
			if (rplayer!=null) {
				rplayer.controllers.hasKeyboard=false;
				rplayer.controllers.hasMouse=false;
			}
		}

		yield break;
	}

	/// <summary>
	/// Unscaled time before which GetFlyVector will not try to restore mouse steering.
	/// </summary>
	float nextCheckRestoreMouseInput;

	/// <summary>
	/// lastUIActionTime is stamped by the UI getters and lastReadInputTime by the gameplay getters;
	/// both come from the player's actions, whichever controller fed them.
	/// </summary>
	float lastUIActionTime=0;
	float lastReadInputTime=0;
	bool uiInputFromJoystick=false;	//	priort to mouse

	/// <summary>
	/// With a joystick attached, the newer of the two stamps is compared with the last MUI click;
	/// for example, a read at 10.0 after a click at 9.5 makes UI input count as joystick input.
	/// </summary>
	void Update(){
		if (HaveAttachedJoystick ()) {
			if (Mathf.Max (lastUIActionTime, lastReadInputTime) > MUI_Input.lastMUIClickTimeUnscaled) {
				uiInputFromJoystick = true;
			} else {
				uiInputFromJoystick = false;
			}
		} else {
			uiInputFromJoystick = false;
		}
	}

	/// <summary>
	/// Each call starts from a fresh copy of the original asset, so switching languages never
	/// compounds translations and never writes into the asset.
	/// </summary>
	void UpdateLocalization(){
		if (controlMapper==null) {
			return;
		}
		if (langDataOrg==null) {
			langDataOrg=controlMapper.language;
		}

		LanguageData langDataCopy=Instantiate(langDataOrg);

		// Includes private instance fields; only fields of type string are considered.
		var fields = typeof(LanguageData).GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (var field in fields) {
			if (field.FieldType == typeof(System.String)) {
				// Every string field of LanguageData can be overridden by key
				// "tRI<FieldName>". Fields without a key keep the asset's text.
				var name="tRI" + field.Name;
				if (Trl.Has (name)) {
					field.SetValue (langDataCopy, Trl.Get(name));
				}
			}
		}
		controlMapper.language = langDataCopy;

        //	update InputAction.(negative)descriptiveName
        FieldInfo fi_descriptiveName = typeof(InputAction).GetField("_descriptiveName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        FieldInfo fi_positiveDescriptiveName = typeof(InputAction).GetField("_positiveDescriptiveName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        FieldInfo fi_negativeDescriptiveName = typeof(InputAction).GetField("_negativeDescriptiveName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        // These are private fields of Rewired's InputAction; if any one is not found by name,
        // action names stay untranslated while the LanguageData text above is still applied.
        if (fi_descriptiveName != null && fi_positiveDescriptiveName != null && fi_negativeDescriptiveName != null)
        {
            // Members with no Rewired action of that name return null and are skipped.
            foreach (eAction actionId in Enum.GetValues(typeof(eAction)))
            {
                InputAction action = ReInput.mapping.GetAction(actionId.ToString());
                if (action != null)
                {
                    // For example, Accelerate reads the key "tAI_Accelerate"; unlike the
                    // LanguageData copy, these writes change Rewired's shared action objects in
                    // place.
                    string name = "tAI_" + actionId.ToString();
                    if (Trl.Has(name))
                    {
                        fi_descriptiveName.SetValue(action, Trl.Get(name));
                    }

                    // Axis half names are translated only when the action already has one;
                    // FlyHorizontal would read "tAI_FlyHorizontal_Pos" and
                    // "tAI_FlyHorizontal_Neg".
                    if (action.positiveDescriptiveName.Length > 0)
                    {
                        name = "tAI_" + actionId.ToString() + "_Pos";
                        if (Trl.Has(name))
                        {
                            fi_positiveDescriptiveName.SetValue(action, Trl.Get(name));
                        }
                    }
                    if (action.negativeDescriptiveName.Length > 0)
                    {
                        name = "tAI_" + actionId.ToString() + "_Neg";
                        if (Trl.Has(name))
                        {
                            fi_negativeDescriptiveName.SetValue(action, Trl.Get(name));
                        }
                    }
                }
            }
        }
	}

	/// <summary>
	/// Does not create the object; true only once StartYielded has fetched the player.
	/// </summary>
	public static bool IsCreated(){
		if (instance != null && instance.rplayer != null) {
			return true;
		}
		return false;
	}

	public static void SetEnabled(bool enabled) {
		CheckCreateFromPrefab();
		if( instance==null ) {
			return;
		}
		instance.isEnabled = enabled;
	}

	public static void ForceCreate() {
		CheckCreateFromPrefab();
	}

	/// <summary>
	/// Does nothing before the object exists, since Start calls UpdateLocalization itself later.
	/// </summary>
	public static void OnChangedLanguage() {
		if (instance != null) {
			instance.UpdateLocalization ();
		}
	}
	
	public static bool HaveAttachedMouse()
	{
		CheckCreateFromPrefab();
		if( instance==null )
			return false;
		if( instance.isEnabled==false )
			return false;
		if( instance.rplayer==null )
			return false;
		if( instance.rplayer.controllers.hasMouse==false )
			return false;
		return true;
	}

	/// <summary>
	/// A mouse map for either fly axis is enough.
	/// </summary>
	public static bool HaveAttachedMouseWithMappedFlySteering()
	{
		CheckCreateFromPrefab();
		if( instance==null )
			return false;
		if( instance.isEnabled==false )
			return false;
		if( instance.rplayer==null )
			return false;
		if( instance.rplayer.controllers.hasMouse==false )
			return false;
		if( instance.rplayer.controllers.maps.GetFirstAxisMapWithAction(ControllerType.Mouse, eAction.FlyHorizontal.ToString(), true ) != null
		 || instance.rplayer.controllers.maps.GetFirstAxisMapWithAction(ControllerType.Mouse, eAction.FlyVertical.ToString(), true ) != null )
			return true;
		return false;
	}

	/// <summary>
	/// Neither creates the object nor checks isEnabled; the value is refreshed each Update.
	/// </summary>
	public static bool HaveUIInputFromJoystick()
	{
		if (instance == null )
			return false;
		return instance.uiInputFromJoystick;
	}

	public static float GetLastInputTimeUnscaled()
	{
		if (instance == null )
			return 0;
		return instance.lastReadInputTime;
	}

	/// <summary>
	/// Unlike the mouse check, this does not create the object, because Update and StartYielded
	/// call it on the instance itself.
	/// </summary>
	public static bool HaveAttachedJoystick()
	{
		if( instance==null )
			return false;
		if( instance.isEnabled==false )
			return false;
		if( instance.rplayer==null )
			return false;
		if( instance.rplayer.controllers.joystickCount==0 )
			return false;
		return true;
	}

	public static bool HaveAttachedJoystickWithMappedFlySteering()
	{
		if( HaveAttachedJoystick()==false )
			return false;
		if( instance.rplayer.controllers.maps.GetFirstAxisMapWithAction(ControllerType.Joystick, eAction.FlyHorizontal.ToString(), true ) != null
		 || instance.rplayer.controllers.maps.GetFirstAxisMapWithAction(ControllerType.Joystick, eAction.FlyVertical.ToString(), true ) != null )
			return true;
		return false;
	}

	/// <summary>
	/// Only the first joystick is checked, matching the one StartVibration drives.
	/// </summary>
	public static bool HaveAttachedJoystickSupportingVibration()
	{
		if( HaveAttachedJoystick()==false )
			return false;
		if( instance.rplayer.controllers.Joysticks[0].supportsVibration==false )
			return false;
		return true;
	}

	/// <summary>
	/// Finds one bound element for the action and returns either a glyph from ControllerGlyphs or a
	/// translated element name.
	/// </summary>
	public static bool GetActionControlText(eAction action, out Font glyphFont, out string text)
	{
		glyphFont=null;
		text=string.Empty;

		CheckCreateFromPrefab();
		if (instance == null
			|| !instance.isEnabled
			|| instance.controlMapper == null) {
			return false;
		}

		// priority is joystick > mouse > keyboard
		ActionElementMap elemFound=null;
		// Priorities: joystick 2, mouse 1, keyboard and other types 0; keyboard or mouse maps get
		// -2 when that controller is removed, which never beats the starting -1, so they are
		// ignored. On equal priority the earliest element is kept; an action bound on keyboard and
		// joystick shows the joystick binding.
		int elemTypePriority=-1;
		foreach (var elem in instance.rplayer.controllers.maps.ElementMapsWithAction(action.ToString(), true)) {
			int curTypePriority;
			switch( elem.controllerMap.controllerType ) {
			case ControllerType.Keyboard:	curTypePriority=instance.rplayer.controllers.hasKeyboard ? 0 : -2;	break;
			case ControllerType.Mouse:		curTypePriority=instance.rplayer.controllers.hasMouse ? 1 : -2;		break;
			case ControllerType.Joystick:	curTypePriority=2;													break;
			default:						curTypePriority=0;													break;
			}
			if (curTypePriority > elemTypePriority) {
				elemTypePriority = curTypePriority;
				elemFound=elem;
			}
		}
		if (elemFound == null) {
			return false;
		}

		if (ControllerGlyphs.GetGlyph(elemFound, out glyphFont, out text)) {
			return true;
		}

		// With no glyph and no element name there is nothing to show.
		if (elemFound.elementIdentifierName.Length == 0) {
			return false;
		}

		text=TranslateControlKeyName(elemFound.elementIdentifierName);
		return true;
	}

	/// <summary>
	/// Splits on '+', translates each piece with key "tKeyName_" plus the piece without spaces,
	/// keeps a piece's leading and trailing space, and rejoins with '+'. "Left Shift + A" reads
	/// keys tKeyName_LeftShift and tKeyName_A.
	/// </summary>
	public static string TranslateControlKeyName( string keyname ) {
		if (keyname.Length == 0) {
			return keyname;
		}
		string st;
		string[] sarr=keyname.Split(new char[]{'+'});
		int sarrLen=sarr.Length;
		// A trailing '+' is the plus key itself: "Ctrl++" splits into "Ctrl", "", ""; the second
		// piece becomes "+" and the count drops to 2, giving "Ctrl" and "+". A lone "+" likewise
		// becomes the single piece "+".
		if (sarrLen > 1 && sarr[sarrLen-1] == string.Empty) {
			sarr[sarrLen-2] += "+";
			sarrLen--;
		}
		st=string.Empty;
		for (int si=0; si < sarrLen; si++) {
			if (st.Length > 0) {
				st += "+";
			}
			var name="tKeyName_" + sarr[si].Replace(" ", string.Empty);
			// Empty pieces and pieces with no translation are copied unchanged.
			if (sarr[si].Length > 0 && Trl.Has(name)) {
				string s=Trl.Get(name);
				if (sarr[si][0] == ' ') {
					s=" " + s;
				}
				if (sarr[si][sarr[si].Length - 1] == ' ') {
					s += " ";
				}
				st += s;
			} else {
				st += sarr[si];
			}
		}
		return st;
	}

	/// <summary>
	/// Returns false without opening when the object is disabled or no ControlMapper was found.
	/// </summary>
	public static bool OpenControlsSetup(Action callbackAfterClosed) {
		CheckCreateFromPrefab();
		if (instance == null
			|| !instance.isEnabled
			|| instance.controlMapper == null) {
			return false;
		}

		// The hidden keyboard and mouse pages are not turned back on here, so they stay hidden for
		// later openings too.
		if (Platform.mobile || Platform.console) {
			// we don't want show keyboard or mouse on console devices on pause, only in editor
			if( Platform.editor==false ) {
				instance.controlMapper.showKeyboard = false;
				instance.controlMapper.showMouse = false;
			}
		}

		instance.callbackAfterClosed=callbackAfterClosed;
		// The handler is attached before Open so the close event is not missed.
		instance.controlMapper.onScreenClosed += instance.onControlMapperScreenClosed;
		instance.controlMapper.Open();
		
		return true;
	}

	protected Action callbackAfterClosed=null;
	/// <summary>
	/// Detaches itself so the callback fires once per Open, then clears the callback so it cannot
	/// run again.
	/// </summary>
	protected void onControlMapperScreenClosed() {
		instance.controlMapper.onScreenClosed -= onControlMapperScreenClosed;
		
		if (callbackAfterClosed != null) {
			callbackAfterClosed ();
			callbackAfterClosed=null;
		}
	}

	/// <summary>
	/// Mission start hooks set the steering mode; mouse steering follows the same accelerometer and
	/// editor rule as StartYielded.
	/// </summary>
	public static void OnStartMissionWithJoystickFlyInput(){
		if (instance!=null) {
			instance.useMouseInput=false;
		}
	}

	public static void OnStartMissionWithMouseFlyInput(){
		if (instance!=null) {
			if (Platform.haveAccelerometer == false || Platform.editor) {
				instance.useMouseInput=true;
			} else {
				instance.useMouseInput=false;
			}
		}
	}

	public static void OnStartMissionWithVJFlyInput(){
		if (instance!=null) {
			instance.useMouseInput=false;
		}
	}

	public static void OnStartMissionWithAccelerometerFlyInput(){
		if (instance!=null) {
			instance.useMouseInput=false;
		}
	}

	/// <summary>
	/// Reads both fly axes, lets a moving joystick take over from the mouse, periodically restores
	/// mouse steering, then fills unmoved axes from the mouse position.
	/// </summary>
	public static Vector2 GetFlyVector()
	{
		CheckCreateFromPrefab();
		if( instance==null || instance.isEnabled==false || instance.rplayer==null ) {
			return new Vector2(0,0);
		}
		
		float x=instance.rplayer.GetAxis(eAction.FlyHorizontal.ToString());

		float y=instance.rplayer.GetAxis(eAction.FlyVertical.ToString());


		// A non-zero fly axis coming from a joystick turns mouse steering off and delays the
		// restore check by one second.
		if (instance.useMouseInput) {
			if (x != 0 && instance.rplayer.IsCurrentInputSource(eAction.FlyHorizontal.ToString(), ControllerType.Joystick)
				|| y != 0 && instance.rplayer.IsCurrentInputSource(eAction.FlyVertical.ToString(), ControllerType.Joystick)) {
				instance.useMouseInput = false;
				instance.nextCheckRestoreMouseInput = Time.unscaledTime+1;
			}
		}

		// After that delay the check repeats every 0.1 s and restores the mouse only when no
		// joystick with mapped fly steering is attached.
		if (instance.nextCheckRestoreMouseInput < Time.unscaledTime) {
			instance.nextCheckRestoreMouseInput = Time.unscaledTime+0.1f;
			if (Platform.haveAccelerometer == false || Platform.editor) {
				if( HaveAttachedJoystickWithMappedFlySteering() == false ) {
					instance.useMouseInput=true;
				}
			}
		}

		if (instance.useMouseInput) {
			bool hx = instance.rplayer.controllers.maps.GetFirstAxisMapWithAction (ControllerType.Mouse, eAction.FlyHorizontal.ToString (), true) != null;
			bool hy = instance.rplayer.controllers.maps.GetFirstAxisMapWithAction (ControllerType.Mouse, eAction.FlyVertical.ToString (), true) != null;
			float aspect = Screen.width * 1.0f / Screen.height;
			// Maps the mouse to screen-height units centred on the screen: y runs from -1 at the
			// bottom to 1 at the top. At 1920x1080, aspect is about 1.778, and a mouse at (1440,
			// 540) gives x about 0.889 and y 0; x reaches 1 at half the screen height right of
			// centre.
			Vector3 v = Input.mousePosition * 2.0f / Screen.height + new Vector3 (-aspect, -1, 0);
			// The mouse fills an axis only if the mouse has a map for it and the Rewired axis
			// reads exactly zero, so real axis input always wins.
			if (hx && x == 0) {
				x = Mathf.Clamp (v.x, -1, 1);
			}
			if (hy && y == 0) {
				y = Mathf.Clamp (v.y, -1, 1);
			}
		}

		// A dead zone of 0.1 keeps small drift from counting as recent activity.
		if (Mathf.Abs (x) > 0.1f || Mathf.Abs (y) > 0.1f) {
			instance.lastReadInputTime = Time.unscaledTime;
		}
		
		return new Vector2(x, y);
	}

	/// <summary>
	/// True on every frame the button is held.
	/// </summary>
	public static bool GetActionHold( eAction action )
	{
		CheckCreateFromPrefab();
		if( instance==null || instance.isEnabled==false || instance.rplayer==null ) {
			return false;
		}
		
		if( instance.rplayer.GetButton(action.ToString()) ) {
			instance.lastReadInputTime = Time.unscaledTime;
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only on the frame Rewired reports the press.
	/// </summary>
	public static bool GetActionDown( eAction action )
	{
		CheckCreateFromPrefab();
		if( instance==null || instance.isEnabled==false || instance.rplayer==null ) {
			return false;
		}
		
		if( instance.rplayer.GetButtonDown(action.ToString()) ) {
			instance.lastReadInputTime = Time.unscaledTime;
			return true;
		}
		return false;
	}

	/// <summary>
	/// The held getters repeat each frame for continuous actions; the ones from SwitchGunBomb on
	/// use press events.
	/// </summary>
	public static bool GetAccelerate()
	{
		return GetActionHold(eAction.Accelerate);
	}

	public static bool GetAim()
	{
		return GetActionHold(eAction.Aim);
	}

	public static bool GetShootPrimary()
	{
		return GetActionHold(eAction.ShootPrimary);
	}

	public static bool GetShoot20mm()
	{
		return GetActionHold(eAction.Shoot20mm);
	}

	public static bool GetSwitchGunBomb()
	{
		return GetActionDown(eAction.SwitchGunBomb);
	}

	public static bool GetLaunchRocket()
	{
		return GetActionDown(eAction.LaunchRocket);
	}

	public static bool GetDropTorpedo()
	{
		return GetActionDown(eAction.DropTorpedo);
	}

	public static bool GetMissileView()
	{
		return GetActionDown(eAction.MissileView);
	}

	public static bool GetPlanesList()
	{
		return GetActionDown(eAction.PlanesList);
	}

	public static bool GetNextPlane()
	{
		return GetActionDown(eAction.NextPlane);
	}

	public static bool GetPause()
	{
		return GetActionDown(eAction.Pause);
	}

	public static bool GetMenu()
	{
		return GetActionDown(eAction.Menu);
	}

	public static bool GetSwitchBackCannons()
	{
		return GetActionDown(eAction.SwitchBackCannons);
	}

	/// <summary>
	/// Checks the vibration setting, a positive level and a joystick that supports vibration, in
	/// that order, before driving the first joystick; other motors are left running.
	/// </summary>
	protected static void StartVibration( int motorIndex, float level, float time )
	{
		if (MUI_data.Get(eCheck.vibration) == false) {
			return;
		}
		if( level <= 0 )
			return;
		if( HaveAttachedJoystickSupportingVibration()==false )
			return;
		motorIndex=Mathf.Min(motorIndex, instance.rplayer.controllers.Joysticks[0].vibrationMotorCount-1);
		instance.rplayer.SetVibration(motorIndex, level, time, false);
	}

	public static void OnPlaneHit()
	{
		StartVibration(hitVibrationMotorIndex, hitVibrationLevel, hitVibrationTime);
	}

	public static void OnPlaneShoot()
	{
	}

	public static void OnPlaneShoot20mm()
	{
		StartVibration(shoot20mmVibrationMotorIndex, shoot20mmVibrationLevel, shoot20mmVibrationTime);
	}

	public static void OnPlaneDropBomb()
	{
		StartVibration(bombVibrationMotorIndex, bombVibrationLevel, bombVibrationTime);
	}

	public static void OnPlaneLaunchRocket()
	{
		StartVibration(rocketVibrationMotorIndex, rocketVibrationLevel, rocketVibrationTime);
	}

	public static void OnPlaneDropTorpedo()
	{
		StartVibration(torpedoVibrationMotorIndex, torpedoVibrationLevel, torpedoVibrationTime);
	}

	////////////////////////////////////
	// UI
	////////////////////////////////////

	public static Vector2 GetUISelectionVector()
	{
		// The UI selection stamp uses a dead zone of 0.2, wider than the 0.1 used for the camera
		// and fly axes.
		CheckCreateFromPrefab();
		if( instance==null || instance.isEnabled==false || instance.rplayer==null )
			return new Vector2(0,0);
		
		float x=instance.rplayer.GetAxis(eAction.UI_Selection_AxisX.ToString());
		float y=instance.rplayer.GetAxis(eAction.UI_Selection_AxisY.ToString());
		if (Mathf.Abs(x) > 0.2f || Mathf.Abs(y) > 0.2f) {
			instance.lastUIActionTime=Time.unscaledTime;
		}
		return new Vector2(x, y);
	}

	public static Vector2 GetUIBaseCameraVector()
	{
		CheckCreateFromPrefab();
		if( instance==null || instance.isEnabled==false || instance.rplayer==null )
			return new Vector2(0,0);
		
		float x=instance.rplayer.GetAxis(eAction.UI_BaseCamera_AxisX.ToString());
		float y=instance.rplayer.GetAxis(eAction.UI_BaseCamera_AxisY.ToString());
		if (Mathf.Abs(x) > 0.1f || Mathf.Abs(y) > 0.1f) {
			instance.lastUIActionTime=Time.unscaledTime;
		}
		return new Vector2(x, y);
	}

	/// <summary>
	/// GetActionDown already created and checked the object and stamped lastReadInputTime, so
	/// instance is set whenever this branch runs.
	/// </summary>
	public static bool GetUIActionDown( eAction action )
	{
		if( GetActionDown(action) ) {
			instance.lastUIActionTime=Time.unscaledTime ;
			return true;
		}
		return false;
	}

	public static bool GetUIActionHold( eAction action )
	{
		if( GetActionHold(action) ) {
			instance.lastUIActionTime=Time.unscaledTime;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each direction has a press getter and a held getter; the held ones allow repeated movement
	/// while the input stays down.
	/// </summary>
	public static bool GetUISelectionUp()
	{
		return GetUIActionDown(eAction.UI_Selection_Up);
	}

	public static bool GetUISelectionHoldUp() {
		return GetUIActionHold(eAction.UI_Selection_Up);
	}

	public static bool GetUISelectionDown()
	{
		return GetUIActionDown(eAction.UI_Selection_Down);
	}

	public static bool GetUISelectionHoldDown() {
		return GetUIActionHold(eAction.UI_Selection_Down);
	}

	public static bool GetUISelectionLeft()
	{
		return GetUIActionDown(eAction.UI_Selection_Left);
	}

	public static bool GetUISelectionHoldLeft() {
		return GetUIActionHold(eAction.UI_Selection_Left);
	}

	public static bool GetUISelectionRight()
	{
		return GetUIActionDown(eAction.UI_Selection_Right);
	}

	public static bool GetUISelectionHoldRight() {
		return GetUIActionHold(eAction.UI_Selection_Right);
	}

	public static bool GetUIActionOK()
	{
		return GetUIActionDown(eAction.UI_Action_OK);
	}

	public static bool GetUIActionCancel()
	{
		return GetUIActionDown(eAction.UI_Action_Cancel);
	}

	public static bool GetUIActionContext1()
	{
		return GetUIActionDown(eAction.UI_Action_Context1);
	}

	public static bool GetUIActionContext2()
	{
		return GetUIActionDown(eAction.UI_Action_Context2);
	}

	public static bool GetUIActionContext3()
	{
		return GetUIActionDown(eAction.UI_Action_Context3);
	}

	public static bool GetUIActionContext4()
	{
		return GetUIActionDown(eAction.UI_Action_Context4);
	}

	public static bool GetUIActionPrev()
	{
		return GetUIActionDown(eAction.UI_Action_Prev);
	}

	public static bool GetUIActionNext()
	{
		return GetUIActionDown(eAction.UI_Action_Next);
	}

	/// <summary>
	/// Zoom is read as held, so it stays true for as long as the input is down.
	/// </summary>
	public static bool GetUIBaseCameraZoom() {
		return GetUIActionHold(eAction.UI_BaseCamera_Zoom);
	}

}
