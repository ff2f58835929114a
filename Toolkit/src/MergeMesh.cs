/*
 * Combines the meshes of this object's active descendants into one mesh on this object, with one
 * submesh per distinct material name. MergeMeshNow walks the hierarchy through AddTR, then makes
 * two passes over the collected objects. CountData sums vertices and per-material triangle indices
 * so the shared arrays can be sized. BuildMesh then fills those arrays, using indexV and indexT as
 * write cursors. Source renderers are disabled, and UpdateMesh writes the arrays into this
 * object's MeshFilter and MeshRenderer, adding either if absent.
 */
using UnityEngine;


public class MergeMesh : MonoBehaviour {

	/// <summary>
	/// Running vertex total: the merged array size after counting, and during building the offset
	/// added to each source triangle index.
	/// </summary>
	private int indexV;
	/// <summary>
	/// Per material slot, the triangle index count while counting, then the write position in
	/// triangles[k] while building.
	/// </summary>
	private int[] indexT;
	private int indexO;
	private int indexM;

	private Transform[] tr;
	private Material[] materials;
	private Mesh[] meshes;
	private Vector3[][] meshVertices;

	public bool vertexColors= true; 

	private Vector3[] vertices;
	private Vector3[] normals;
	private Vector4[] tangents;
	private Vector2[] uv;
	private Color[] colors;
	private Vector2[] uv2;
	private int[][] triangles;
	private Mesh mesh;

	public bool mergeOnStart;
	public bool createTangent;
	public bool useUV2;

	/// <summary>
	/// Shared by every instance; each UpdateMesh adds its vertex count and nothing here resets it.
	/// </summary>
	private static int verticesCnt = 0;

	void Start(){

			if (mergeOnStart)
				MergeMeshNow();

	}

	public void MergeMeshNow(){
		// Capacity is fixed at 1024 source objects and 256 materials, and AddTR fills these arrays
		// without growing them.
		tr = new Transform[256 * 4];
		meshes = new Mesh[256 * 4];
		meshVertices = new Vector3[256 * 4][];

		materials = new Material[256];
		indexM  = 0;
		indexO  = 0;

		foreach (Transform t in transform){
			AddTR(t);
		}

		indexV  = 0;
		indexT = new int[indexM];

		for (int i=0; i<indexO; i++){
			CountData(meshes[i], meshVertices[i], tr[i].GetComponent<Renderer> ());
		}

		vertices = new Vector3[indexV];
		normals = new Vector3[indexV];
		tangents = new Vector4[indexV];
		uv  = new Vector2[indexV];
		if (useUV2){
			uv2  = new Vector2[indexV];
		}
		if (vertexColors){
			colors  = new Color[indexV];
		}
		triangles = new int[indexM][];
		for (int i=0; i<indexM; i++){
			triangles[i] = new int[indexT[i]];
			// Counts turn back into cursors starting at zero, so BuildMesh fills each submesh from
			// its start.
			indexT[i] = 0;
		}

		indexV  = 0;

		for (int i=0; i<indexO; i++){
			BuildMesh(	tr[i], 	meshes[i], meshVertices[i]);
		}

		UpdateMesh();

	}

	public void AddTR(Transform t0){
		MeshFilter mf = t0.GetComponent<MeshFilter> ();
		// Inactive objects and objects named "x" are skipped together with their whole subtree. An
		// active object without a MeshFilter still has its children visited.
		if (mf!=null && t0.gameObject.activeSelf && t0.name != "x") {
			meshes[indexO] = mf.sharedMesh;
			meshVertices[indexO] = meshes[indexO].vertices;
			tr[indexO] = t0;
			indexO ++;
			Renderer r = t0.GetComponent<Renderer> ();
			for (int i=0; i<r.sharedMaterials.Length; i++){
				AddMaterial(r.sharedMaterials[i]);
			}
			r.enabled = false;
		}

		if (t0.gameObject.activeSelf && t0.name != "x") {
			foreach (Transform t in t0){
				AddTR(t);
			}
		}
	}

	public void CountData(Mesh m, Vector3[] mvertices, Renderer r){
		indexV  += mvertices.Length;
		for (int i=0; i<r.sharedMaterials.Length; i++){
			int k=GetMaterialIndex(r.sharedMaterials[i]);

			indexT[k] += m.GetTriangles(i).Length;
		}
	}

	public void AddMaterial(Material m){
		for (int i=0; i<indexM; i++){
			// Materials are matched by name, so two distinct materials sharing a name end up in
			// one submesh.
			if (materials[i].name == m.name){
				return;
			}
		}
		materials[indexM]=m;
		indexM ++;
	}

	public int GetMaterialIndex(Material m){
		for (int i=0; i<indexM; i++){
			if (materials[i].name == m.name){
				return i;
			}
		}
		// Falls back to slot 0, so the triangles land in the first submesh.
		Debug.LogError("Material index not found");
		return 0;
	}

	private void BuildMesh(	Transform t, Mesh m,
							Vector3[] mvertices){

		// Maps the child's local space into this object's local space, so the merged mesh lines up
		// when drawn under this transform.
		Matrix4x4 childToLocal = transform.worldToLocalMatrix * t.localToWorldMatrix;
		int reverse = 0;
		// An object named "-" gets its triangle winding flipped below.
		if (t.name == "-")
			reverse=1;
		// Rotation built from the matrix's forward and up columns, so normals and tangents are
		// turned without being scaled.
		Quaternion rotation = Quaternion.LookRotation(childToLocal.GetColumn(2), childToLocal.GetColumn(1));

		Vector3[] mnormals = m.normals;
		Vector4[] mtangents = m.tangents;
		Vector2[] muv  = m.uv;
		Vector2[] muv2 = m.uv2;
		Color[] mcolors = m.colors;
		int i;

		for (i=0; i<mvertices.Length; i++){
			vertices[i+indexV] = childToLocal.MultiplyPoint3x4(mvertices[i]);
			uv[i+indexV]=muv[i];

			if (useUV2){

				if (muv2!=null && muv2.Length > 0){
					uv2[i+indexV]=muv2[i];
				}
			}
			if (vertexColors){

				if (mcolors!=null && mcolors.Length > 0){
					colors[i+indexV]=mcolors[i];
				}else{
					colors[i+indexV]=Color.white;
				}
			}

			normals[i+indexV] = rotation*mnormals[i];

			if (mtangents.Length>0){
				Vector3 tangent = rotation*mtangents[i];
				tangents[i+indexV] = new Vector4(tangent.x, tangent.y, tangent.z, mtangents[i].w);

			}else{

				tangents[i+indexV] = new Vector4(1, 0, 0, 1);
			}
		}

		Renderer r= t.GetComponent<Renderer> ();
		for (int n=0; n<r.sharedMaterials.Length; n++){
			int k=GetMaterialIndex(r.sharedMaterials[n]);

			int[] mtriangles = m.GetTriangles(n);

			for (int j=0; j<mtriangles.Length; j++){
				// With reverse 1, a triangle (a,b,c) is stored as (a,c,b). Index 1 goes to slot 2
				// and index 2 to slot 1, while index 0 stays.
				if (j%3==1){
				
					triangles[k][j + reverse + indexT[k]] =  mtriangles[j]+ indexV;
				}else if (j%3==2){
					triangles[k][j - reverse + indexT[k]] =  mtriangles[j]+ indexV;
				}else{
					
					triangles[k][j + indexT[k]] =  mtriangles[j]+ indexV;
				}
			}
			indexT[k]+= mtriangles.Length;
		}

		indexV  += mvertices.Length;
		r.enabled = false; 
	}


	public void UpdateMesh(){

		MeshRenderer R = GetComponent<MeshRenderer>();
		if (!R){
			R = gameObject.AddComponent<MeshRenderer>();
		}
		
		MeshFilter F= GetComponent<MeshFilter>();
		if (F==null){
			F= gameObject.AddComponent<MeshFilter>();
		}


		Material[] usedMaterials = new Material[indexM];
		for (int i=0; i<indexM; i++){
			usedMaterials[i] = materials[i];
		}
		R.sharedMaterials=usedMaterials;
		
		mesh= F.mesh;
		if (!mesh)
		{
			mesh = new Mesh();
		}

		mesh.Clear();

		
		verticesCnt+=vertices.Length;
		// 16-bit indices reach only 65535, so a merge of 70000 vertices uses UInt32.
		mesh.indexFormat = vertices.Length > ushort.MaxValue ? UnityEngine.Rendering.IndexFormat.UInt32 : UnityEngine.Rendering.IndexFormat.UInt16;
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		if (useUV2){
			mesh.uv2=uv2;
		}
		if (vertexColors){
			mesh.colors = colors;
		}

		mesh.subMeshCount = indexM;

		for (int i=0; i<indexM; i++){
			mesh.SetTriangles(triangles[i],i);
		}

		mesh.tangents = tangents;

		mesh.RecalculateBounds();
		
	}
}
