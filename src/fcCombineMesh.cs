/*
 * Start chooses its sources from this object's children or from every object carrying
 * _combine_tag. StartCombineMesh sorts them into lists by lightmap index. For each non-empty list
 * it builds a new object beside this one, and CreateCombineInstance expresses every source mesh in
 * that object's local space. CreateCombineInstance also bakes the source renderer's lightmap scale
 * and offset into uv2, which lets the merged renderer use an identity scale and offset.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Merges non-static, readable child or tagged meshes into one mesh per lightmap index (0 to 2),
/// then deactivates this object so the merged copies render in place of the merged meshes; the
/// meshes left unmerged are moved out of it first and keep rendering.
/// </summary>
public class fcCombineMesh : MonoBehaviour
{
	public string _combine_tag;
	public Material _common_material;
	public bool _need_sort;

	/// <summary>
	/// Positions are rotated 45 degrees about world Y before sorting, so the sort key is depth
	/// along a direction 45 degrees off world z.
	/// </summary>
	static Quaternion _quat_cam = Quaternion.AngleAxis(45.0f, Vector3.up);
	public class TempCombineInfo
	{
		public Vector3 _position;
		public MeshFilter _mesh_filter;
		public TempCombineInfo(Vector3 pos,MeshFilter mf)
		{
			_position = pos;
			_mesh_filter = mf;
		}
	}
	/// <summary>
	/// Orders entries by ascending rotated z. List.Sort is not stable, so entries with equal keys
	/// come out in no fixed order.
	/// </summary>
	static int CompareTransform(TempCombineInfo t1, TempCombineInfo t2)
	{
		    return t1._position.z.CompareTo(t2._position.z);
	}

	void Start () 
	{
		// Without a material nothing is merged and this object stays active.
		if(_common_material == null)
			return ;

		if(string.IsNullOrEmpty(_combine_tag))
		{
			StartCombineMesh(GetComponentsInChildren<MeshFilter>());
		}
		else
		{
			GameObject [] go = GameObject.FindGameObjectsWithTag(_combine_tag);
			List<MeshFilter> lst_mesh_filters = new List<MeshFilter>();
			foreach(GameObject g in go)
			{
				MeshFilter mf = g.GetComponent<MeshFilter>();
				if(mf != null)
				{
					lst_mesh_filters.Add(mf);
				}
			}
			StartCombineMesh(lst_mesh_filters.ToArray());
		}
	}

	void StartCombineMesh(MeshFilter [] child_meshFilters)
	{
		// An empty source array returns here, before this object is deactivated.
		if(child_meshFilters.Length <= 0)
			return ;

		// lightmapIndex 기준으로 분리

		List<MeshFilter> []lightmap_meshes = new List<MeshFilter>[3];
		lightmap_meshes[0] = new List<MeshFilter>();
		lightmap_meshes[1] = new List<MeshFilter>();
		lightmap_meshes[2] = new List<MeshFilter>();

		for(int i = 0; i < child_meshFilters.Length; ++i)
		{
			if(child_meshFilters[i].gameObject.isStatic == true)
				continue;
			if(child_meshFilters[i].mesh.isReadable == false)
				continue;
			// Every source that reaches this line is assumed to have a Renderer.
			Renderer r = child_meshFilters[i].GetComponent<Renderer>();

			if(r.lightmapIndex == 0)
			{
				lightmap_meshes[0].Add(child_meshFilters[i]);
			}
			else if(r.lightmapIndex == 1)
			{
				lightmap_meshes[1].Add(child_meshFilters[i]);
			}
			else if(r.lightmapIndex == 2)
			{
				lightmap_meshes[2].Add(child_meshFilters[i]);
			}
			else
			{
				// 그 외 lightmapIndex 는 합치지 않음
			}
		}

		foreach(List<MeshFilter> lst_meshes in lightmap_meshes)
		{
			if(lst_meshes.Count<= 0)
				continue;

			GameObject child_object = new GameObject("CombineMesh"+_combine_tag);
			// The position is set before parenting, and assigning the parent keeps that world
			// position.
			child_object.transform.position = lst_meshes[0].transform.position;
			child_object.transform.parent = transform.parent;

			// Multiplying this world-to-local matrix by each source's local-to-world matrix leaves
			// the merged vertices where the sources were in the world.
			Matrix4x4 myTransform = child_object.transform.worldToLocalMatrix;

			CombineInstance [] combine = new CombineInstance[lst_meshes.Count];

			if(_need_sort)
			{
				List<TempCombineInfo> lst_temp = new List<TempCombineInfo>();
				for(int i = 0; i < lst_meshes.Count; ++i)
				{
					// Example: (0,0,1) rotates to z ≈ 0.707 and (1,0,0) to z ≈ -0.707, so (1,0,0)
					// sorts first.
					lst_temp.Add(new TempCombineInfo(_quat_cam*lst_meshes[i].transform.position,lst_meshes[i]));
				}
				lst_temp.Sort(CompareTransform);
				
				for(int i = 0; i < lst_temp.Count; ++i)
				{
					CreateCombineInstance(ref combine[i],lst_temp[i]._mesh_filter,ref myTransform);
				}
			}
			else
			{
				for(int i = 0; i < lst_meshes.Count; ++i)
				{
					CreateCombineInstance(ref combine[i],lst_meshes[i],ref myTransform);
				}
			}

			MeshRenderer my_renderer = child_object.AddComponent<MeshRenderer>();
			my_renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			my_renderer.receiveShadows = false;
			my_renderer.sharedMaterial = _common_material;
			// The whole group shares one lightmap index, so the first entry's index stands for all
			// of them.
			my_renderer.lightmapIndex = lst_meshes[0].GetComponent<Renderer>().lightmapIndex;
			// Identity, because each source's scale and offset is already baked into its uv2.
			my_renderer.lightmapScaleOffset = new Vector4(1,1,0,0);

			MeshFilter my_filter = child_object.AddComponent<MeshFilter>();
			my_filter.mesh = new Mesh();
			my_filter.mesh.CombineMeshes(combine);

			// Only merged sources are hidden here; the loop below relies on the unmerged ones
			// still being enabled.
			foreach(MeshFilter merged in lst_meshes)
				merged.GetComponent<Renderer>().enabled = false;
		}

		// Meshes left unmerged (static, non-readable, other lightmap index) still have their
		// renderer on: those under this object are moved to its parent, so that deactivating it
		// below does not hide them.
		foreach(MeshFilter mf in child_meshFilters)
		{
			Renderer r = mf.GetComponent<Renderer>();
			if(r != null && r.enabled && mf.transform.IsChildOf(transform))
				mf.transform.parent = transform.parent;
		}

		//combine child's renderer disable
		transform.gameObject.SetActive(false);
	}

	void CreateCombineInstance(ref CombineInstance combine, MeshFilter mf, ref Matrix4x4 world2local)
	{
		combine.mesh = mf.mesh;
		// Maps the source's local vertices into the merged object's local space.
		combine.transform = world2local * mf.transform.localToWorldMatrix;

		// Meshes without a second UV set skip the lightmap remap.
		if(mf.mesh.uv2.Length > 0)
		{
			Vector2 [] uv2 = mf.mesh.uv2;
			Vector4 scale_offset = mf.GetComponent<Renderer>().lightmapScaleOffset;
			Vector2 scale = new Vector2(scale_offset.x,scale_offset.y);
			Vector2 offset = new Vector2(scale_offset.z,scale_offset.w);

			for(int i = 0; i < uv2.Length; ++i)
			{
				// Example: scale (0.5,0.5) and offset (0.25,0) turn uv2 (1,1) into (0.75,0.5).
				uv2[i] = offset+new Vector2(scale.x*uv2[i].x,scale.y*uv2[i].y);
			}
			// combine.mesh is the same mesh as mf.mesh, so the remapped uv2 is written onto that
			// mesh.
			combine.mesh.uv2 = uv2;
		}
	}
}
