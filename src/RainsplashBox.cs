/*
 * Adds a mesh and renderer to this object in Start when a splash material is set, drawing many
 * small flat quads at the object's local height zero. Each quad is centred at a random x within
 * plus or minus the area x and a random z within plus or minus the area y. Its half-width is drawn
 * between the splash size's x and y.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class RainsplashBox : MonoBehaviour {
	public Material _splash_material;
	
	public Vector2 _splash_area_size = Vector2.one;
	public Vector2 _splash_size = Vector2.one;
	public int _splash_count = 30;
	
	// Use this for initialization
	public void Start () {
		if (_splash_material != null) {
			MeshFilter mesh = gameObject.AddComponent<MeshFilter>();
			mesh.mesh = CreateRainSplashMesh(_splash_count, _splash_size, _splash_area_size);

			MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();
			renderer.shadowCastingMode = ShadowCastingMode.Off;
			renderer.receiveShadows = false;
			renderer.sharedMaterial = _splash_material;
		}
	}

	private Mesh CreateRainSplashMesh(int point_cnt, Vector2 scale_range, Vector2 area_size){
		int vertices_cnt = point_cnt * 4;
		int triangle_cnt = point_cnt * 6;
		Vector3[] vertices = new Vector3[vertices_cnt];
		Vector2[] uv = new Vector2[vertices_cnt];
		Vector2[] uv2 = new Vector2[vertices_cnt];
		
		int i = 0;
		float uv2_y = (1f/6f);
		
		// vertices, uv, uv2 generation
		for (i=0; i<vertices_cnt; i+=4) {
			float x = Random.Range(-area_size.x, area_size.x);
			float z = Random.Range(-area_size.y, area_size.y);
			float r = Random.Range(scale_range.x, scale_range.y);
			// uv2 holds a random x per splash and the fixed y of one sixth, equal on all four
			// corners.
			float rand_uv2_x = Random.value;
			
			uv2[i] = new Vector2(rand_uv2_x, uv2_y);
			uv2[i+1] = new Vector2(rand_uv2_x, uv2_y);
			uv2[i+2] = new Vector2(rand_uv2_x, uv2_y);
			uv2[i+3] = new Vector2(rand_uv2_x, uv2_y);
			
			uv[i] = new Vector2(0, 0);
			uv[i+1] = new Vector2(0, 1);
			uv[i+2] = new Vector2(1, 0);
			uv[i+3] = new Vector2(1, 1);
			
			vertices[i] = new Vector3(x-r, 0, z-r);
			vertices[i+1] = new Vector3(x-r, 0, z+r);
			vertices[i+2] = new Vector3(x+r, 0, z-r);
			vertices[i+3] = new Vector3(x+r, 0, z+r);
		}
		
		// triangle generation
		i = 0;
		int[] triangles = new int[triangle_cnt];
		for (int n = 0; n < triangle_cnt; n += 6) {
			// Corners run (x-r,z-r), (x-r,z+r), (x+r,z-r), (x+r,z+r), so triangles 0,1,3 and 0,3,2
			// wind clockwise seen from above; splash two uses 4,5,7,4,7,6.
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
		mesh.name = "RainSplash";
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.uv2 = uv2;
		mesh.triangles = triangles;
		mesh.RecalculateBounds ();
		
		return mesh;
	}
}
