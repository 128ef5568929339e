/*
 * Renders looping rain by building one random mesh of drop quads in Start and sharing it between
 * two child objects stacked one area height apart, with the upper one turned 180 degrees about Y.
 * Update slides both children by rain_falling_speed each frame. Any child that leaves the two-tile
 * span jumps by twice the area height, so the pair keeps covering it. Size, count and sin_scale
 * are read only when the mesh is built.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class RainBox : MonoBehaviour {
	private Transform cached_transform;
	public Material _rain_material;
	private Transform[] lst_mesh_transform = new Transform[2];
	private MeshFilter[] lst_mesh_filter = new MeshFilter[2];

	public Vector2 _rain_area_size = Vector2.one;
	public Vector2 _rain_size = Vector2.one;
	public int _rain_count = 30;

	public float rain_falling_speed = 10f;
	public float sin_scale = 1f;

	// Use this for initialization
	public void Start () {
		cached_transform = transform;

		if (_rain_material != null) {
			// create mesh
			Mesh s_mesh = CreateRainMesh (_rain_count, _rain_size, _rain_area_size);

			// create 2 mesh object
			for(int i=0;i<2;i++){
				GameObject go = new GameObject ("Rain_Drop");
				go.layer = gameObject.layer;

				lst_mesh_transform [i] = go.transform;
				lst_mesh_transform [i].parent = cached_transform;
				// Child 0 sits at the parent and child 1 one area height above, so together they
				// cover twice the area height.
				lst_mesh_transform [i].localPosition = Vector3.up * (_rain_area_size.y * i);
				// Child 1 is turned 180 degrees about Y, so it shows the same shared drops
				// mirrored in x and z.
				lst_mesh_transform [i].localRotation = Quaternion.AngleAxis (180*i, Vector3.up);
				lst_mesh_filter [i] = go.AddComponent<MeshFilter> ();
				lst_mesh_filter [i].sharedMesh = s_mesh;
				MeshRenderer renderer = go.AddComponent<MeshRenderer> ();
				renderer.shadowCastingMode = ShadowCastingMode.Off;
				renderer.receiveShadows = false;
				renderer.sharedMaterial = _rain_material;
			}
		}
	}

	void Update () {
		// Both array slots stay null if Start skipped mesh creation because _rain_material was
		// null, so empty slots are skipped.
		foreach (var mesh in lst_mesh_transform) {
			if (mesh == null) continue;
			mesh.position -= Vector3.up * Time.deltaTime * rain_falling_speed;

			// A child wholly below the parent moves to the top of the span; with height 10 and the
			// parent at y 0, a child reaching y -10.1 goes to 9.9.
			if (mesh.position.y + _rain_area_size.y < cached_transform.position.y) {
				mesh.position += Vector3.up * _rain_area_size.y * 2;
			} else if (rain_falling_speed < 0) {
				// When rising, a child whose bottom passes the parent height plus one area height
				// wraps back down by twice the area height.
				if (mesh.position.y + _rain_area_size.y > (cached_transform.position.y + _rain_area_size.y * 2)) {
					mesh.position -= Vector3.up * _rain_area_size.y * 2;
				}
			}
		}
	}
	
	private Mesh CreateRainMesh(int point_cnt, Vector2 rain_scale, Vector2 area_size){
		int vertices_cnt = point_cnt * 4;
		int triangle_cnt = point_cnt * 6;
		Vector3[] vertices = new Vector3[vertices_cnt];
		Vector2[] uv = new Vector2[vertices_cnt];
		Vector2[] uv2 = new Vector2[vertices_cnt];
		
		int i = 0;
		
		// vertices, uv, uv2 generation
		for (i=0; i<vertices_cnt; i+=4) {
			float x = Random.Range(-area_size.x, area_size.x);
			float z = Random.Range(-area_size.x, area_size.x);
			float y = Random.Range(0, area_size.y);
			float sin_strength = Random.Range(-1f, 1f);

			// uv2 carries each drop's sway strength and start height, the same on all four
			// corners, so every vertex of a drop reads identical per-drop values.
			uv2[i] = new Vector2(sin_strength*sin_scale, y);
			uv2[i+1] = new Vector2(sin_strength*sin_scale, y);
			uv2[i+2] = new Vector2(sin_strength*sin_scale, y);
			uv2[i+3] = new Vector2(sin_strength*sin_scale, y);

			uv[i] = new Vector2(0, 0);
			uv[i+1] = new Vector2(0, 1);
			uv[i+2] = new Vector2(1, 0);
			uv[i+3] = new Vector2(1, 1);

			vertices[i] = new Vector3(x, y, z);
			vertices[i+1] = new Vector3(x, y+rain_scale.y, z);
			vertices[i+2] = new Vector3(x+rain_scale.x, y, z);
			vertices[i+3] = new Vector3(x+rain_scale.x, y+rain_scale.y, z);
		}
		
		// triangle generation
		i = 0;
		int[] triangles = new int[triangle_cnt];
		// Each drop's quad is split into triangles 0,1,3 and 0,3,2 relative to its first vertex;
		// the second drop gets 4,5,7,4,7,6.
		for (int n = 0; n < triangle_cnt; n += 6) {
			triangles[n    ] = i;
			triangles[n + 1] = i+1;
			triangles[n + 2] = i+3;
			triangles[n + 3] = i;
			triangles[n + 4] = i+3;
			triangles[n + 5] = i+2;
			
			i+=4;
		}


		// create mesh
		Mesh mesh = new Mesh ();
		mesh.name = "RainMesh";
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.uv2 = uv2;
		mesh.triangles = triangles;
		mesh.RecalculateBounds ();

		return mesh;
	}
}
