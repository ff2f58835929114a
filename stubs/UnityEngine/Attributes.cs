// Stand-in for Unity's script attributes (editor hints; they change nothing at run time).
using System;

namespace UnityEngine
{
	/// <summary>
	/// The given types are ignored in this stub, so AddComponent adds no required component, unlike
	/// Unity, which also adds the components named here when this one is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class Header : Attribute { public Header(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class Tooltip : Attribute { public Tooltip(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class Range : Attribute { public Range(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class TextArea : Attribute { public TextArea() { } public TextArea(int min, int max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class Multiline : Attribute { public Multiline() { } public Multiline(int lines) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
