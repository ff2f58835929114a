// Stand-in for Unity's Renderer: materials and bounds; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool ownMaterials;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}

		// The first use of material(s) gives this renderer its own copies, as Unity does.
		public Material[] materials
		{
			get
			{
				if (!ownMaterials)
				{
					ownMaterials = true;
					// The copies keep their source's name, where Unity names each copy with "
					// (Instance)" appended.
					sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray();
				}
				return sharedMaterials;
			}
		}

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { sharedMaterial = value; ownMaterials = true; }
		}

		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				if (mf != null && mf.sharedMesh != null && mf.sharedMesh.vertices.Length > 0)
					return ToWorld(mf.sharedMesh.bounds);
				TextMesh tm = GetComponent<TextMesh>();
				if (tm != null) return ToWorld(tm.LocalBounds());
				return new Bounds(transform.position, Vector3.zero);
			}
		}

		Bounds ToWorld(Bounds local)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			var b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				Vector3 e = local.extents;
				b.Encapsulate(m.MultiplyPoint3x4(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			}
			return b;
		}
	}
}
