// Stand-in for Unity's MeshFilter: mesh gives this filter its own copy on first use (a new mesh when it has none), as Unity does.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool ownMesh;

		public Mesh mesh
		{
			get
			{
				if (!ownMesh || sharedMesh == null)
				{
					ownMesh = true;
					sharedMesh = sharedMesh == null ? new Mesh() : (Mesh)Instantiate(sharedMesh);
				}
				return sharedMesh;
			}
			set { sharedMesh = value; ownMesh = true; }
		}
	}
}
