// Stand-in for the JSONObject library (namespace JSON): a JSON object over System.Text.Json.Nodes.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace JSON
{
	public class JSONObject
	{
		public enum Type { OBJECT }

		JsonObject obj;

		/// <summary>
		/// t is ignored and the result is always an empty object, unlike the library, which builds
		/// the type it is given.
		/// </summary>
		public JSONObject(Type t)
		{
			obj = new JsonObject();
		}

		public JSONObject(string str)
		{
			obj = JsonNode.Parse(str).AsObject();
		}

		public static implicit operator bool(JSONObject o) { return (object)o != null; }

		public bool HasField(string name) { return obj.ContainsKey(name); }
		public void RemoveField(string name) { obj.Remove(name); }

		/// <summary>
		/// A name that is already present throws here, as JsonObject.Add does, while the library's
		/// AddField appends a second field of that name.
		/// </summary>
		public void AddField(string name, float val) { obj.Add(name, val); }
		public void AddField(string name, int val) { obj.Add(name, val); }
		public void AddField(string name, string val) { obj.Add(name, val); }
		public void SetField(string name, float val) { obj[name] = val; }
		public void SetField(string name, int val) { obj[name] = val; }
		public void SetField(string name, string val) { obj[name] = val; }

		public bool GetField(ref float field, string name)
		{
			double d;
			if (!GetNumber(name, out d))
				return false;
			field = (float)d;
			return true;
		}

		// A number with a fraction is cut to its whole part.
		public bool GetField(ref int field, string name)
		{
			double d;
			if (!GetNumber(name, out d))
				return false;
			field = (int)d;
			return true;
		}

		bool GetNumber(string name, out double d)
		{
			d = 0;
			JsonNode n = obj[name];
			if (n == null || n.GetValueKind() != JsonValueKind.Number)
				return false;
			d = double.Parse(n.ToJsonString(), CultureInfo.InvariantCulture);
			return true;
		}

		public bool GetField(ref string field, string name)
		{
			JsonNode n = obj[name];
			if (n == null || n.GetValueKind() != JsonValueKind.String)
				return false;
			field = n.GetValue<string>();
			return true;
		}

		public string Print() { return obj.ToJsonString(); }
	}
}
