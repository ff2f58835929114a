using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A window of objects picked with the controller: its selectable objects (see IsSelectableObject)
/// whose nearest window it is. The window enabled last has the focus; it moves the selection with
/// the UI selection actions and clicks the selected object with its click action. While a
/// controller drives the UI, the focus window's selected object shows its customSelection and, if
/// set, the click action's icon.
/// </summary>
public class ControllerSelectionWindow : MonoBehaviour
{
	public GameObject defaultFirstSelected;

	static List<ControllerSelectionWindow> windows = new List<ControllerSelectionWindow>();

	ControllerInput.eAction clickAction = ControllerInput.eAction.UI_Action_OK;
	bool showActionIconOnSelection;
	GameObject selected;
	GameObject oneTimeFirstSelected;
	GameObject marked;
	GameObject actionIcon;

	public void OnEnable()
	{
		windows.Remove(this);
		windows.Add(this);
		selected = oneTimeFirstSelected != null ? oneTimeFirstSelected : defaultFirstSelected;
		oneTimeFirstSelected = null;
	}

	public void OnDisable()
	{
		windows.Remove(this);
		Mark(null);
	}

	public void SetUIClickAction(ControllerInput.eAction action)
	{
		clickAction = action;
	}

	public void SetShowActionIconOnSelection(bool show)
	{
		showActionIconOnSelection = show;
	}

	public bool IsFocusWindow()
	{
		return windows.Count > 0 && windows[windows.Count - 1] == this;
	}

	public GameObject GetSelectedObject()
	{
		return selected;
	}

	public void SelectObject(GameObject o)
	{
		selected = o;
	}

	public void OneTimeChangeDefaultFirstSelected(GameObject o)
	{
		oneTimeFirstSelected = o;
	}

	/// <summary>
	/// Picks the object nearest in direction dir from the selected one, sideways offset counting
	/// double. With nothing selected it takes defaultFirstSelected, else the first selectable.
	/// </summary>
	public void SelectNextObjectInDirection(Vector2 dir)
	{
		List<GameObject> objects = GetSelectableObjects();
		if (selected == null || !IsSelectableObject(selected)) {
			if (defaultFirstSelected != null && IsSelectableObject(defaultFirstSelected))
				selected = defaultFirstSelected;
			else if (objects.Count > 0)
				selected = objects[0];
			return;
		}

		Vector3 from = GetBounds(selected, false).center;
		GameObject best = null;
		float bestScore = float.MaxValue;
		foreach (GameObject o in objects) {
			Vector3 d = GetBounds(o, false).center - from;
			float along = d.x * dir.x + d.y * dir.y;
			float side = Mathf.Abs(d.x * dir.y - d.y * dir.x);
			if (o == selected || along <= 0.001f || along + side * 2 >= bestScore)
				continue;
			bestScore = along + side * 2;
			best = o;
		}
		if (best != null)
			selected = best;
	}

	List<GameObject> GetSelectableObjects()
	{
		List<GameObject> objects = new List<GameObject>();
		foreach (Collider c in GetComponentsInChildren<Collider>()) {
			if (IsSelectableObject(c.gameObject) && c.GetComponentInParent<ControllerSelectionWindow>() == this && !objects.Contains(c.gameObject))
				objects.Add(c.gameObject);
		}
		return objects;
	}

	public void Update()
	{
		if (IsFocusWindow()) {
			if (ControllerInput.GetUISelectionUp())
				SelectNextObjectInDirection(Vector2.up);
			else if (ControllerInput.GetUISelectionDown())
				SelectNextObjectInDirection(-Vector2.up);
			else if (ControllerInput.GetUISelectionLeft())
				SelectNextObjectInDirection(-Vector2.right);
			else if (ControllerInput.GetUISelectionRight())
				SelectNextObjectInDirection(Vector2.right);

			// Shares ControllerSelectable's guard, so one press clicks at most once per frame.
			if (selected != null && IsSelectableObject(selected) && Time.unscaledTime > ControllerSelectable.lastActionClickTime &&
					ControllerInput.GetUIActionDown(clickAction)) {
				ControllerSelectable.lastActionClickTime = Time.unscaledTime;
				selected.SendMessage("Click");
			}
		}

		Mark(IsFocusWindow() && ControllerInput.HaveUIInputFromJoystick() ? selected : null);
	}

	void Mark(GameObject o)
	{
		if (o == marked)
			return;
		SetMark(marked, false);
		marked = o;
		SetMark(marked, true);
	}

	void SetMark(GameObject o, bool on)
	{
		if (!on && actionIcon != null) {
			Destroy(actionIcon);
			actionIcon = null;
		}
		if (o == null)
			return;

		ControllerSelectable s = o.GetComponent<ControllerSelectable>();
		if (s != null && s.customSelection != null)
			s.customSelection.SetActive(on);
		if (on && showActionIconOnSelection)
			actionIcon = ControllerSelectable.CreateActionIcon(o, clickAction, ControllerSelectable.eIconLocation.Default, null);
	}

	/// <summary>
	/// Blocks the click actions of windows and selectables for the rest of this frame.
	/// </summary>
	public static void IgnoreActionClickInThisFrame()
	{
		ControllerSelectable.lastActionClickTime = Time.unscaledTime;
	}

	/// <summary>
	/// Active, with an enabled Collider (it takes clicks), and not a ControllerSelectable with
	/// disableSelection or a visible blocking collider.
	/// </summary>
	public static bool IsSelectableObject(GameObject o)
	{
		if (!o.activeInHierarchy)
			return false;
		Collider c = o.GetComponent<Collider>();
		if (c == null || !c.enabled)
			return false;
		ControllerSelectable s = o.GetComponent<ControllerSelectable>();
		return s == null || (!s.disableSelection && !s.IsDisabledIfColliderVisible());
	}

	/// <summary>
	/// World bounds of the object's renderers and its children's, without the action icons and the
	/// ControllerSelectable's excludeSubobjectsFromBounds; with visibility, its
	/// includeObjectsInVisibilityBounds are added. No renderer gives a point at its position.
	/// </summary>
	public static Bounds GetBounds(GameObject o, bool visibility)
	{
		ControllerSelectable s = o.GetComponent<ControllerSelectable>();
		List<Renderer> renderers = new List<Renderer>(o.GetComponentsInChildren<Renderer>());
		if (visibility && s != null && s.includeObjectsInVisibilityBounds != null)
			foreach (GameObject g in s.includeObjectsInVisibilityBounds)
				if (g != null)
					renderers.AddRange(g.GetComponentsInChildren<Renderer>());

		Bounds b = new Bounds(o.transform.position, Vector3.zero);
		bool any = false;
		foreach (Renderer r in renderers) {
			if (IsExcludedFromBounds(r.transform, s))
				continue;
			if (any)
				b.Encapsulate(r.bounds);
			else
				b = r.bounds;
			any = true;
		}
		return b;
	}

	static bool IsExcludedFromBounds(Transform t, ControllerSelectable s)
	{
		foreach (ControllerSelectionWindow w in windows)
			if (w.actionIcon != null && t.IsChildOf(w.actionIcon.transform))
				return true;
		if (s == null)
			return false;
		if (s.GetIconSubobject() != null && t.IsChildOf(s.GetIconSubobject().transform))
			return true;
		if (s.excludeSubobjectsFromBounds != null)
			foreach (GameObject g in s.excludeSubobjectsFromBounds)
				if (g != null && t.IsChildOf(g.transform))
					return true;
		return false;
	}
}
