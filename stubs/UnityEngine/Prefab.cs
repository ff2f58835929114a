// Engine stand-in helper: Instantiate's cloning, and prefabs read from Resources in a plain JSON form:
// {"name":..., "active":true, "components":[{"type":"Class","fields":{...}}], "children":[...]}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	internal static class Prefab
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static Object Clone(Object original, Transform parent, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			var map = new Dictionary<object, object>();
			GameObject root = Build(source, map);
			root.name = source.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, false);
			place?.Invoke(root.transform);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			var before = Engine.ActiveStates(root);
			root.SetActiveRaw(source.activeSelf);
			Engine.ApplyActivation(before);
			return (Object)map[original];
		}

		static Object CloneAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			for (Type t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields)) f.SetValue(copy, CopyValue(f.GetValue(original), null));
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject Build(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, false) { tag = source.tag };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponentInternal(c.GetType(), false);
			foreach (Transform child in source.transform)
			{
				GameObject g = Build(child.gameObject, map);
				g.transform.SetParent(go.transform, false);
				g.SetActiveRaw(child.gameObject.activeSelf);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			// Every non-readonly field is copied, private and [NonSerialized] ones too, where
			// Unity's Instantiate copies only serialized fields and leaves the rest at their
			// initial values.
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			// A struct comes back as it is, so an object reference inside a serialized struct
			// still points at the original, where Unity remaps it to the clone.
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			if (v is Object o) return map != null && map.TryGetValue(o, out object mapped) ? mapped : o;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (v.GetType().IsSerializable && !(v is IEnumerable))
			{
				object copy = Activator.CreateInstance(v.GetType(), true);
				for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			return v;
		}

		public static GameObject FromJson(string json)
		{
			return Read(JsonNode.Parse(json));
		}

		static GameObject Read(JsonNode node)
		{
			var go = new GameObject((string)node["name"] ?? "Prefab", true);
			go.SetActiveRaw(node["active"] == null || (bool)node["active"]);
			foreach (JsonNode cn in (JsonArray)node["components"] ?? new JsonArray())
			{
				Type type = FindType((string)cn["type"]);
				if (type == null) { Debug.LogError("Prefab: unknown component type " + cn["type"]); continue; }
				Component c = type == typeof(Transform) ? go.transform : go.AddComponentInternal(type, false);
				foreach (var field in (JsonObject)cn["fields"] ?? new JsonObject())
				{
					FieldInfo f = FindField(type, field.Key);
					if (f == null) { Debug.LogError("Prefab: " + type.Name + " has no field " + field.Key); continue; }
					f.SetValue(c, Convert(field.Value, f.FieldType));
				}
			}
			foreach (JsonNode child in (JsonArray)node["children"] ?? new JsonArray())
				Read(child).transform.SetParent(go.transform, false);
			return go;
		}

		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Fields);
				if (f != null) return f;
			}
			return null;
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type found)) return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in all)
					if ((t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) return types[name] = t;
			}
			return null;
		}

		// An enum by its member's name, any other value as an object of its fields.
		static object Convert(JsonNode v, Type type)
		{
			if (type.IsEnum) return Enum.Parse(type, (string)v);
			object value = Activator.CreateInstance(type);
			foreach (var field in (JsonObject)v)
			{
				FieldInfo f = FindField(type, field.Key);
				if (f != null) f.SetValue(value, Convert(field.Value, f.FieldType));
			}
			return value;
		}
	}
}
