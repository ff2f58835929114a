// Stand-in for Unity's Material: a colour, a texture and named values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			values = new Dictionary<string, object>(source.values);
			name = source.name;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string prop, Color c) { values[prop] = c; }
		public Color GetColor(string prop) { return values.TryGetValue(prop, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string prop, float f) { values[prop] = f; }
		public float GetFloat(string prop) { return values.TryGetValue(prop, out object v) ? (float)v : 0f; }
		/// <summary>
		/// Even under "_MainTex" this leaves mainTexture unchanged, unlike Unity, whose mainTexture
		/// is that property by default.
		/// </summary>
		public void SetTexture(string prop, Texture t) { values[prop] = t; }
	}
}
