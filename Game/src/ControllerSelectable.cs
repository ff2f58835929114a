/*
 * Shows a controller glyph beside a UI object and turns a controller action press into a "Click"
 * message sent to that object. Enabling the component schedules a delayed icon refresh. Start
 * finds the nearest ControllerSelectionWindow up the hierarchy. Update then rebuilds the icon
 * whenever joystick UI input availability changes, and forwards presses only while that window has
 * focus. The static CreateActionIcon places the glyph against the object's bounds and can switch
 * to another side once if the glyph would leave the camera view.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerSelectable : MonoBehaviour
{
	/// <summary>
	/// Bound action for both the Click message and the glyph; none turns off both.
	/// </summary>
	public ControllerInput.eAction action = ControllerInput.eAction.none;

	public bool showActionIcon = true;
	public ControllerSelectable.eIconLocation iconLocation;
	/// <summary>
	/// Used in place of an iconLocation of Default.
	/// </summary>
	static protected eIconLocation defIconLocation = eIconLocation.TopLeft;

	/// <summary>
	/// Shared by every instance. Update accepts a press only when unscaled time has moved past this
	/// value, so within one frame only the first selectable to see a press sends Click.
	/// </summary>
	static public float lastActionClickTime;
	public GameObject customSelection;
	public GameObject[] excludeSubobjectsFromBounds;
	public GameObject[] includeObjectsInVisibilityBounds;
	/// <summary>
	/// Listed objects that are active in the hierarchy and have an enabled Collider block action
	/// presses.
	/// </summary>
	public GameObject[] disableSelectionIfColliderVisible;

	public bool disableSelection = false;

	static protected GameObject prefabIcon = null; // GlyphText_UI
	protected ControllerSelectionWindow parentWindow = null;
	protected GameObject iconSubobject = null;
	/// <summary>
	/// Countdown in Update calls before UpdateActionIcon runs; 0 means no refresh is pending.
	/// </summary>
	protected int delayedUpdateIcon = 0;
	/// <summary>
	/// Joystick input state recorded at the last icon refresh; Update compares it with the current
	/// state to detect a change.
	/// </summary>
	protected bool haveJoystickUI = false;

	public enum eIconLocation
	{
		Default = 0,
		Top,
		Right,
		Left,
		Bottom,
		TopLeft,
		TopRight,
		BottomRight,
		BottomLeft
	};

	void Awake()
	{
		// The custom selection object starts hidden.
		if (customSelection != null)
			customSelection.SetActive(false);
	}

	void Start()
	{
		// If no window is found, parentWindow stays null, so UpdateActionIcon returns early and
		// Update never forwards presses.
		UpdateParentWindow();
	}

	void OnEnable()
	{
		if (!ControllerInput.IsCreated())
		{
			// create if first enabled
			ControllerInput.ForceCreate();
			// Counting down from 5, the icon is built on the fifth Update after enabling.
			delayedUpdateIcon = 5; // need to delay update if creating on this instance
		}
		else
			delayedUpdateIcon = 1; // delayed because depends on parent being enabled
	}

	void Update()
	{
		// A pending countdown takes priority; change detection runs only after it reaches 0.
		if (delayedUpdateIcon > 0)
		{
			delayedUpdateIcon--;
			if (delayedUpdateIcon == 0)
			{
				UpdateActionIcon();
			}
		}
		else if (parentWindow != null && haveJoystickUI != ControllerInput.HaveUIInputFromJoystick())
		{
			UpdateActionIcon();
		}

		// A Click needs a bound action, a parent window that is the focus window, and no blocking
		// collider.
		if (action != ControllerInput.eAction.none && parentWindow != null && parentWindow.IsFocusWindow())
		{
			if (!IsDisabledIfColliderVisible())
			{
				if (Time.unscaledTime > lastActionClickTime)
				{
					if (ControllerInput.GetUIActionDown(action))
					{
						lastActionClickTime = Time.unscaledTime;
						// With default options, Unity's SendMessage logs an error if no component
						// on this GameObject has a Click method.
						gameObject.SendMessage("Click");
					}
				}
			}		
		}
	}

	public GameObject GetIconSubobject()
	{
		return iconSubobject;
	}

	/// <summary>
	/// Returns true as soon as a listed object is active in the hierarchy and has an enabled
	/// Collider. Null entries and inactive objects are skipped, and a null or empty array gives
	/// false.
	/// </summary>
	public bool IsDisabledIfColliderVisible()
	{
		if (disableSelectionIfColliderVisible != null)
		{
			for (int i = 0; i < disableSelectionIfColliderVisible.Length; i++)
			{
				if (disableSelectionIfColliderVisible[i] != null)
				{
					if (!disableSelectionIfColliderVisible[i].activeInHierarchy)
						continue;
					Collider collider = disableSelectionIfColliderVisible[i].GetComponent<Collider>();
					if ((collider != null) && (collider.enabled))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	protected void UpdateParentWindow()
	{
		parentWindow = null;
		// Starts at this object's own transform and walks toward the root, keeping the nearest
		// window found.
		for (Transform xform = gameObject.transform; xform != null; xform = xform.parent)
		{
			ControllerSelectionWindow window = xform.gameObject.GetComponent<ControllerSelectionWindow>();
			if (window != null)
			{
				parentWindow = window;
				break;
			}
		}
		if (parentWindow == null)
		{
			Debug.LogError("no parent window");
		}
	}

	protected void DestroyActionIcon()
	{
		if (iconSubobject != null)
		{
			Destroy(iconSubobject);
			// Destroy is deferred by Unity, so the reference is cleared now and the next refresh
			// creates a new icon.
			iconSubobject = null;
		}
	}

	/// <summary>
	/// Reuses currIcon when given, otherwise instantiates the prefab. Returns null when the action
	/// has no control text or font, or when the prefab has no TextMesh. addCornerOffset affects
	/// only the four corner placements and is scaled by glyph size.
	/// </summary>
	static public GameObject CreateActionIcon(GameObject onObject, ControllerInput.eAction action, ControllerSelectable.eIconLocation iconLocation, GameObject currIcon, bool checkIsOnScreen = true, float addCornerOffset = 0.0f)
	{
		Font font;
		string text;
		if (!ControllerInput.GetActionControlText(action, out font, out text) || font == null)
		{
			return null;
		}

		if (prefabIcon == null)
			prefabIcon = Resources.Load("INPUT/GlyphText_UI") as GameObject;

		GameObject inst;
		if (currIcon != null)
			inst = currIcon;
		else
			inst = GameObject.Instantiate(prefabIcon);
		TextMesh textMesh = inst.GetComponentInChildren<TextMesh>();
		if (textMesh == null)
		{
			Debug.LogError("error - no TextMesh");
			return null;
		}

		Renderer geoRenderer = textMesh.gameObject.GetComponent<Renderer>();
		textMesh.text = text;
		textMesh.font = font;
		geoRenderer.material = font.material;

		Bounds onObjectBounds = ControllerSelectionWindow.GetBounds(onObject, false);

		// set inst active so that font mesh updates and bounds calculates
		inst.SetActive(true);
		// Detached before rescaling so the glyph bounds measured next are not scaled by a previous
		// parent.
		inst.transform.parent = null;
		{
			inst.transform.localScale = prefabIcon.transform.localScale * MUI_data.scale; // reset scale to original prefab before calculating bounds, becuase children will be scaled after parenting
		}

		// World-space bounds taken before reparenting; only their size and extents are used below.
		Bounds glyphBounds = geoRenderer.bounds;
		inst.transform.parent = onObject.transform;

		Vector3 offset= Vector3.zero;
		ControllerSelectable.eIconLocation useIconLocation = iconLocation;
		if (useIconLocation == eIconLocation.Default)
			useIconLocation = defIconLocation;

		// Runs at most two passes. The first pass places the glyph on the requested side and, if
		// checkIsOnScreen is set, tests it against the camera view. When an edge overflows, the
		// side is switched and the second pass recomputes the position without checking again.
		for (int i = 0; i < 2; i++)
		{
			switch (useIconLocation)
			{
				case ControllerSelectable.eIconLocation.Top:
					offset.x = onObjectBounds.center.x;
					// Edge sides leave a gap of 20% of glyph size. For example, a glyph 1 unit
					// tall on an object whose top is at y=3 gets y=3.2.
					offset.y = onObjectBounds.max.y + (glyphBounds.size.y * 0.2f);
					break;
				case ControllerSelectable.eIconLocation.Right:
					offset.x = onObjectBounds.max.x + (glyphBounds.size.x * 0.2f);
					offset.y = onObjectBounds.center.y;
					break;
				case ControllerSelectable.eIconLocation.Left:
					offset.x = onObjectBounds.min.x - (glyphBounds.size.x * 0.2f);
					offset.y = onObjectBounds.center.y;
					break;
				case ControllerSelectable.eIconLocation.Bottom:
					offset.x = onObjectBounds.center.x;
					offset.y = onObjectBounds.min.y - (glyphBounds.size.y * 0.2f);
					break;
				case ControllerSelectable.eIconLocation.TopLeft:
					// Corner sides sit on the bounds corner itself; an addCornerOffset of 0
					// centers the glyph exactly on that corner.
					offset.x = onObjectBounds.min.x - (glyphBounds.size.x * addCornerOffset);
					offset.y = onObjectBounds.max.y + (glyphBounds.size.y * addCornerOffset);
					break;
				case ControllerSelectable.eIconLocation.TopRight:
					offset.x = onObjectBounds.max.x + (glyphBounds.size.x * addCornerOffset);
					offset.y = onObjectBounds.max.y + (glyphBounds.size.y * addCornerOffset);
					break;
				case ControllerSelectable.eIconLocation.BottomRight:
					offset.x = onObjectBounds.max.x + (glyphBounds.size.x * addCornerOffset);
					offset.y = onObjectBounds.min.y - (glyphBounds.size.y * addCornerOffset);
					break;
				case ControllerSelectable.eIconLocation.BottomLeft:
					offset.x = onObjectBounds.min.x - (glyphBounds.size.x * addCornerOffset);
					offset.y = onObjectBounds.min.y - (glyphBounds.size.y * addCornerOffset);
					break;


				default:
					break;
			}

			if (!checkIsOnScreen || i == 1)
				break;

			Camera camera = MUI_Input.GetCamera();
			Vector2 cameraSize = MUI_Scroll.GetFrustrumSizeAt(camera);
			// The view rectangle is centered on the camera's x and y; only x and y are tested.
			float screenMaxY = camera.transform.position.y + (cameraSize.y / 2);
			float screenMinY = camera.transform.position.y - (cameraSize.y / 2);
			float screenMinX = camera.transform.position.x - (cameraSize.x / 2);
			float screenMaxX = camera.transform.position.x + (cameraSize.x / 2);

			// Only the first overflowing edge, checked in the order left, right, bottom, top,
			// chooses the new side. A side with no entry for that edge is kept, so the second pass
			// lands on the same spot.
			if (offset.x - glyphBounds.extents.x < screenMinX)
			{
				switch (useIconLocation)
				{
					case ControllerSelectable.eIconLocation.Top:
						useIconLocation = eIconLocation.TopRight;
						break;
					case ControllerSelectable.eIconLocation.Left:
						useIconLocation = eIconLocation.Right;
						break;
					case ControllerSelectable.eIconLocation.Bottom:
						useIconLocation = eIconLocation.BottomRight;
						break;
					case ControllerSelectable.eIconLocation.TopLeft:
						useIconLocation = eIconLocation.TopRight;
						break;
					case ControllerSelectable.eIconLocation.BottomLeft:
						useIconLocation = eIconLocation.BottomRight;
						break;
					default:
						break;
				}
			}
			else if (offset.x + glyphBounds.extents.x > screenMaxX)
			{
				switch (useIconLocation)
				{
					case ControllerSelectable.eIconLocation.Top:
						useIconLocation = eIconLocation.TopLeft;
						break;
					case ControllerSelectable.eIconLocation.Right:
						useIconLocation = eIconLocation.Left;
						break;
					case ControllerSelectable.eIconLocation.Bottom:
						useIconLocation = eIconLocation.BottomLeft;
						break;
					case ControllerSelectable.eIconLocation.TopRight:
						useIconLocation = eIconLocation.TopLeft;
						break;
					case ControllerSelectable.eIconLocation.BottomRight:
						useIconLocation = eIconLocation.BottomLeft;
						break;
					default:
						break;
				}
			}
			else if (offset.y - glyphBounds.extents.y < screenMinY)
			{
				switch (useIconLocation)
				{
					case ControllerSelectable.eIconLocation.Right:
						useIconLocation = eIconLocation.TopRight;
						break;
					case ControllerSelectable.eIconLocation.Left:
						useIconLocation = eIconLocation.TopLeft;
						break;
					case ControllerSelectable.eIconLocation.Bottom:
						useIconLocation = eIconLocation.Top;
						break;
					case ControllerSelectable.eIconLocation.BottomRight:
						useIconLocation = eIconLocation.TopRight;
						break;
					case ControllerSelectable.eIconLocation.BottomLeft:
						useIconLocation = eIconLocation.TopLeft;
						break;
					default:
						break;
				}
			}
			else if (offset.y + glyphBounds.extents.y > screenMaxY)
			{
				switch (useIconLocation)
				{
					case ControllerSelectable.eIconLocation.Top:
						useIconLocation = eIconLocation.Bottom;
						break;
					case ControllerSelectable.eIconLocation.Right:
						useIconLocation = eIconLocation.BottomRight;
						break;
					case ControllerSelectable.eIconLocation.Left:
						useIconLocation = eIconLocation.BottomLeft;
						break;
					case ControllerSelectable.eIconLocation.TopLeft:
						useIconLocation = eIconLocation.BottomLeft;
						break;
					case ControllerSelectable.eIconLocation.TopRight:
						useIconLocation = eIconLocation.BottomRight;
						break;
					default:
						break;
				}
			}
			else
				break;
		}



		// The final z is 0.2 below onObject's z, while x and y come from the chosen side.
		offset.z = onObject.transform.position.z - 0.2f;
		inst.transform.position = offset;

		return inst;
	}

	protected void UpdateActionIcon()
	{
		// Start must have found a window before any icon is built.
		if (parentWindow == null)
		{
			return;
		}

		// Recorded before the early returns so Update does not keep retrying while the joystick
		// state is unchanged.
		haveJoystickUI = ControllerInput.HaveUIInputFromJoystick();
		if (!showActionIcon || action == ControllerInput.eAction.none)
		{
			DestroyActionIcon();
			return;
		}

		if (!haveJoystickUI)
		{
			DestroyActionIcon();
			return;
		}

		// On failure the old icon is destroyed so a stale glyph is not left showing.
		GameObject inst = CreateActionIcon(gameObject, action, iconLocation, iconSubobject);
		if (inst != null)
			iconSubobject = inst;
		else
			DestroyActionIcon();
	}
}
