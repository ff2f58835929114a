// Stand-in for Unity's Mesh: vertex data and submesh triangles; bounds from the vertices.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		/// <summary>
		/// These are plain array fields, so editing an element changes the mesh, where Unity's
		/// properties return copies that must be assigned back.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public Rendering.IndexFormat indexFormat;
		readonly List<int[]> submeshes = new List<int[]> { new int[0] };
		Bounds meshBounds;

		public int subMeshCount
		{
			get { return submeshes.Count; }
			set
			{
				while (submeshes.Count < value) submeshes.Add(new int[0]);
				if (value < submeshes.Count) submeshes.RemoveRange(value, submeshes.Count - value);
			}
		}


		public int[] triangles
		{
			get { var all = new List<int>(); foreach (int[] s in submeshes) all.AddRange(s); return all.ToArray(); }
			set { submeshes.Clear(); submeshes.Add((int[])value.Clone()); RecalculateBounds(); }
		}

		/// <summary>
		/// Bounds are not recalculated here, unlike Unity's SetTriangles by default.
		/// </summary>
		public void SetTriangles(int[] tris, int submesh) { submeshes[submesh] = (int[])tris.Clone(); }
		public void SetTriangles(List<int> tris, int submesh) { SetTriangles(tris.ToArray(), submesh); }
		public int[] GetTriangles(int submesh) { return (int[])submeshes[submesh].Clone(); }

		public Bounds bounds { get { return meshBounds; } set { meshBounds = value; } }

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { meshBounds = new Bounds(); return; }
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			meshBounds = b;
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
			uv = new Vector2[0];
			uv2 = new Vector2[0];
			colors = new Color[0];
			submeshes.Clear();
			submeshes.Add(new int[0]);
			meshBounds = new Bounds();
		}
	}
}
