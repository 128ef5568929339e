/*
 * Builds a decal mesh by casting a ray down from above the object, collecting mesh colliders near
 * the hit point and clipping their triangles to a box around that point. The clipped triangles
 * from every collider are merged into one world-space Mesh with projected UVs. The vertices may be
 * pushed out along their normals. The mesh is then assigned to the MeshFilter, and the transform
 * is unparented and reset to identity. Awake deactivates the object, so Start only builds once
 * other code activates it. After that, Update counts the lifetime down and fades the alpha that
 * OnWillRenderObject writes into the material.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
public class fcDecalMesh : MonoBehaviour {
	
	// public
	public	Vector3		_decal_size = Vector3.one;
	/// <summary>
	/// Distance each vertex is pushed along its recalculated normal after the build; zero or less
	/// skips the push.
	/// </summary>
	public	float		_vertex_offset = 0.1f;
	/// <summary>
	/// Seconds before fading starts; Update keeps decreasing it below zero while the alpha falls.
	/// </summary>
	public	float		_life_time = 1.0f;
	
	// private
	Transform		_transform;
	MeshRenderer	_mesh_renderer;
	MeshFilter		_mesh_filter;
	
	/// <summary>
	/// Cached property ID for "_Color", used both to read the start color and to write the faded
	/// one.
	/// </summary>
	int		_color_name_id;
	Color	_color;
	/// <summary>
	/// Generated mesh owned by this component and destroyed in OnDestroy.
	/// </summary>
	Mesh	_decal_mesh;

	void Awake() {
		// Hiding the object at once means Start and Update wait until something activates it.
		this.gameObject.SetActive(false);
	}

	void Start() {
		CreateDecalMesh();
	}

	void OnDestroy() {
		// The generated Mesh is a separate object that destroying the GameObject does not free, so
		// it is destroyed here.
		if(_decal_mesh != null) {
			GameObject.Destroy(_decal_mesh);
		}
	}
	
	void Update() {
		_life_time -= Time.deltaTime;
		// Once the lifetime runs out, alpha drops by 0.5 per second: with _life_time 1 and a start
		// alpha of 1, the object is destroyed about 3 seconds after it starts updating.
		if(_life_time < 0.0f) {
			_color.a -= Time.deltaTime * (1.0f / 2.0f);
			if(_color.a <= 0.0f) {
				GameObject.Destroy(this.gameObject);
			}
		}
	}
	
	void OnWillRenderObject() {
		// Reads through this renderer's own material instance, so fading one decal leaves others
		// that share the source material unchanged.
		_mesh_renderer.material.SetColor(_color_name_id, _color);
	}

	public void CreateDecalMesh() {
		_transform = transform;
		
		_color_name_id = Shader.PropertyToID("_Color");
		
		_mesh_filter = this.gameObject.GetComponent<MeshFilter>();
		_mesh_renderer = this.gameObject.GetComponent<MeshRenderer>();
		
		RaycastHit hit;
		Vector3 origin = _transform.position;
		// Starting the ray _decal_size.y above the object lets it hit a surface at or slightly
		// above the object's own position.
		origin.y += _decal_size.y;
		// The ray runs along -up for unlimited distance and only considers layers in
		// p_mask_pick_decal; a miss destroys the object in the else branch.
		if(Physics.Raycast(origin, -_transform.up, out hit, float.PositiveInfinity, fcSingleton<fcLayer>.Instance.p_mask_pick_decal)) {
			// The sphere radius is the larger horizontal half-size, for example size (1, 0.5, 2)
			// gives radius 2, so it covers the box's x and z extent around the hit point.
			float decal_radius = Mathf.Max(_decal_size.x, _decal_size.z);
			Collider[] contact = Physics.OverlapSphere(hit.point, decal_radius, fcSingleton<fcLayer>.Instance.p_mask_decal);
			if(contact == null) {
				GameObject.Destroy(this.gameObject);
				return;
			}
			
			// Shared output lists that every collider's clipped triangles are appended to;
			// MakeDecalMesh shifts each collider's indices past the ones already added.
			List<Vector3> decal_vertexes = new List<Vector3>();
			List<Vector2> decal_uv = new List<Vector2>();
			List<int> decal_triangles = new List<int>();
			for(int i=0; i<contact.Length; i++) {
				// The box is centred on the hit point, with forward as its depth axis and right as
				// its width axis.
				MakeDecalMesh(hit.point, _transform.forward, _transform.right, contact[i].gameObject, _decal_size, ref decal_vertexes, ref decal_uv, ref decal_triangles);
			}
			
			Mesh decal_mesh = new Mesh();
			_decal_mesh = decal_mesh;
			// Vertices arrive in world space because MakeDecalMesh transforms each collider vertex
			// by its localToWorldMatrix.
			decal_mesh.vertices = decal_vertexes.ToArray();
			decal_mesh.uv = decal_uv.ToArray();
			decal_mesh.triangles = decal_triangles.ToArray();
			// Normals are recalculated from the clipped triangles so the offset step below has a
			// direction for every vertex.
			decal_mesh.RecalculateNormals();

			if(_vertex_offset > 0.0f) {
				// Mesh.vertices returns a copy, so the copy is offset and written back, lifting
				// the decal off the surface it was cut from.
				Vector3[] offset_vertexes = decal_mesh.vertices;
				Offset(offset_vertexes, decal_mesh.normals, _vertex_offset);
				decal_mesh.vertices = offset_vertexes;
			}
			
			_mesh_filter.mesh = decal_mesh;
			// Because the vertices are already in world space, the transform is detached and set
			// to identity so they render exactly where they were computed.
			_transform.parent = null;
			_transform.localPosition = Vector3.zero;
			_transform.localRotation = Quaternion.identity;
			_transform.localScale = Vector3.one;
			
			// The fade starts from the material's own colour rather than a fixed value.
			_color = _mesh_renderer.material.GetColor(_color_name_id);
		}
		else {
			GameObject.Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Clips one object's MeshCollider mesh to the decal box and appends the result to the shared
	/// lists; objects without a MeshCollider or without a shared mesh add nothing.
	/// </summary>
	static void MakeDecalMesh(Vector3 Point, Vector3 Normal, Vector3 Tangent, GameObject obj, Vector3 decalSize,
								ref List<Vector3> decal_vertexes, ref List<Vector2> decal_uv, ref List<int> decal_triangles) {
		MeshCollider _col = obj.GetComponent<MeshCollider>();
		if (_col == null || _col.sharedMesh == null) {
			return;
		}
		// Works on an instantiated copy of the collider mesh, which is destroyed at the end of
		// this method.
		Mesh srcMesh = (Mesh)Mesh.Instantiate(_col.sharedMesh);
		// Despite its name this is the local-to-world matrix, so the vertices below end up in the
		// same world space as the planes.
		Matrix4x4 worldToLocalMatrix = obj.transform.localToWorldMatrix;
		// OrthoNormalize normalizes Normal and makes Tangent perpendicular to it; Binormal then
		// completes an orthonormal frame.
		Vector3.OrthoNormalize (ref Normal, ref Tangent);
		Vector3 Binormal = Vector3.Cross (Normal, Tangent);
		
		// Each plane is (n, d), and a point p is kept when n·p + d >= 0. This plane keeps T·(p−P)
		// >= −x and the next keeps T·(p−P) <= x. Example: T=(1,0,0), P=(2,0,0), x=1 keeps 1 <= p.x
		// <= 3. The binormal and normal pairs bound y and z the same way.
		Vector4 decalPlaneTangent = new Vector4(Tangent.x, Tangent.y, Tangent.z, decalSize.x - Vector3.Dot(Tangent, Point));
		Vector4 decalPlaneBackTangent = new Vector4(-Tangent.x, -Tangent.y, -Tangent.z, decalSize.x + Vector3.Dot(Tangent, Point));
		Vector4 decalPlaneBinormal = new Vector4(Binormal.x, Binormal.y, Binormal.z, decalSize.y - Vector3.Dot(Binormal, Point));
		Vector4 decalPlaneBackBinormal = new Vector4(-Binormal.x, -Binormal.y, -Binormal.z, decalSize.y + Vector3.Dot(Binormal, Point));
		Vector4 decalPlaneNormal = new Vector4(-Normal.x, -Normal.y, -Normal.z, decalSize.z + Vector3.Dot(Normal, Point));
		Vector4 decalPlaneBackNormal = new Vector4(Normal.x, Normal.y, Normal.z, decalSize.z - Vector3.Dot(Normal, Point));

		List<Vector4> decalPlanes = new List<Vector4>();
		decalPlanes.Add(decalPlaneTangent);
		decalPlanes.Add(decalPlaneBackTangent);
		decalPlanes.Add(decalPlaneBinormal);
		decalPlanes.Add(decalPlaneBackBinormal);
		decalPlanes.Add(decalPlaneNormal);
		decalPlanes.Add(decalPlaneBackNormal);
		
		// Triangle
		List<int> srcMeshTriangles = new List<int>();
		// Triangles index into the vertex and UV lists, so the collider mesh needs one UV per
		// vertex.
		srcMeshTriangles.AddRange(srcMesh.triangles);
		
		// FIXED 1: srcVertexをlocalToWorldした値に変えてdecalPlane(1～6)との内積を行うように変更

		// Vertex
		List<Vector3> srcMeshVertices = new List<Vector3>();
		Vector3[] srcVertices = srcMesh.vertices;
		for (int i = 0; i < srcVertices.Length; i++) {
			// Each vertex is moved into world space before any plane test.
			srcMeshVertices.Add(worldToLocalMatrix.MultiplyPoint(srcVertices[i]));
		}
		
		List<Vector2> srcMeshUVs = new List<Vector2>();
		srcMeshUVs.AddRange(srcMesh.uv);
		
		// Each pass clips the current triangle list against one plane and outputs an unindexed
		// list, three new vertices per triangle. That output becomes the input for the next plane.
		foreach (Vector4 decalPlane in decalPlanes) {
			List<int> destTriangles = new List<int>();
			List<Vector3> destVertices = new List<Vector3>();
			List<Vector2> destUVs = new List<Vector2>();

			for (int i = 0; i < srcMeshTriangles.Count; i += 3) {
				Vector4 v0 = srcMeshVertices[srcMeshTriangles[i + 0]];
				Vector4 v1 = srcMeshVertices[srcMeshTriangles[i + 1]];
				Vector4 v2 = srcMeshVertices[srcMeshTriangles[i + 2]];
				// Setting w to 1 makes Vector4.Dot yield n·p + d, the signed plane value of the
				// vertex.
				v0.w = v1.w = v2.w = 1.0f;
				
				Vector2 uv0 = srcMeshUVs[srcMeshTriangles[i + 0]];
				Vector2 uv1 = srcMeshUVs[srcMeshTriangles[i + 1]];
				Vector2 uv2 = srcMeshUVs[srcMeshTriangles[i + 2]];
				
				float dot0 = Vector4.Dot(decalPlane, v0);
				float dot1 = Vector4.Dot(decalPlane, v1);
				float dot2 = Vector4.Dot(decalPlane, v2);
				
				// All three vertices negative means the triangle is outside and is dropped; all
				// non-negative means it is copied unchanged.
				if (dot0 < 0.0f && dot1 < 0.0f && dot2 < 0.0f) {
					// all behind
					continue;
				}
				else if (dot0 >= 0.0f && dot1 >= 0.0f && dot2 >= 0.0f) {
					// all in front
					destTriangles.Add(destTriangles.Count);
					destTriangles.Add(destTriangles.Count);
					destTriangles.Add(destTriangles.Count);
					destVertices.Add(v0);
					destVertices.Add(v1);
					destVertices.Add(v2);
					destUVs.Add(uv0);
					destUVs.Add(uv1);
					destUVs.Add(uv2);
				}
				else if ( (dot0 <  0.0f && dot1 >= 0.0f && dot2 >= 0.0f) || 
						  (dot0 >= 0.0f && dot1 <  0.0f && dot2 <  0.0f)) {
					// 01自分　2他
					
					Vector4 v3 = new Vector4();
					// This branch handles vertex 0 lying alone on one side of the plane; v3 and v4
					// are the crossing points on edges 0-1 and 0-2.
					Vector4 v4 = new Vector4();
					v3.w = v4.w = 1.0f;
					
					Vector2 uv3 = new Vector2();
					Vector2 uv4 = new Vector2();
					
					// t is where the plane value along the edge reaches zero: dot0=-1 and dot1=3
					// give t1=0.25, and -1 + 0.25*4 = 0. The two signs always differ here, so the
					// denominator is never zero.
					float t1 = -dot0 / (dot1 - dot0);
					float t2 = -dot0 / (dot2 - dot0);
					
					v3.x = v0.x + (v1.x - v0.x) * t1;
					v3.y = v0.y + (v1.y - v0.y) * t1;
					v3.z = v0.z + (v1.z - v0.z) * t1;
					v4.x = v0.x + (v2.x - v0.x) * t2;
					v4.y = v0.y + (v2.y - v0.y) * t2;
					v4.z = v0.z + (v2.z - v0.z) * t2;
					
					uv3 = uv0 + (uv1 - uv0) * t1;
					uv4 = uv0 + (uv2 - uv0) * t2;
					
					// With vertex 0 outside, the kept part is the quad v3-v1-v2-v4, split into two
					// triangles; otherwise only the corner v0-v3-v4 remains.
					if (dot0 < 0.0f) {
						
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v3);
						destVertices.Add(v1);
						destVertices.Add(v2);
						destUVs.Add(uv3);
						destUVs.Add(uv1);
						destUVs.Add(uv2);
						
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v3);
						destVertices.Add(v2);
						destVertices.Add(v4);
						destUVs.Add(uv3);
						destUVs.Add(uv2);
						destUVs.Add(uv4);
						
					}
					else {
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v0);
						destVertices.Add(v3);
						destVertices.Add(v4);
						destUVs.Add(uv0);
						destUVs.Add(uv3);
						destUVs.Add(uv4);
					}
					
				}
				else if ( (dot0 >= 0.0f && dot1 <  0.0f && dot2 >= 0.0f) ||
						  (dot0 <  0.0f && dot1 >= 0.0f && dot2 <  0.0f)) {
					// 12自分　0他
					
					Vector4 v3 = new Vector4();
					// Same scheme with vertex 1 alone: v3 lies on edge 1-0 and v4 on edge 1-2.
					Vector4 v4 = new Vector4();
					v3.w = v4.w = 1.0f;
					
					Vector2 uv3 = new Vector2();
					Vector2 uv4 = new Vector2();
					
					float t1 = -dot1 / (dot0 - dot1);
					float t2 = -dot1 / (dot2 - dot1);
					
					v3.x = v1.x + (v0.x - v1.x) * t1;
					v3.y = v1.y + (v0.y - v1.y) * t1;
					v3.z = v1.z + (v0.z - v1.z) * t1;
					v4.x = v1.x + (v2.x - v1.x) * t2;
					v4.y = v1.y + (v2.y - v1.y) * t2;
					v4.z = v1.z + (v2.z - v1.z) * t2;
					
					uv3 = uv1 + (uv0 - uv1) * t1;
					uv4 = uv1 + (uv2 - uv1) * t2;
					
					// With vertex 1 outside, quad v0-v3-v4-v2 is kept as two triangles; otherwise
					// the corner v1-v4-v3 keeps the source winding order 1-2-0.
					if (dot0 >= 0.0f) {
						
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v0);
						destVertices.Add(v3);
						destVertices.Add(v2);
						destUVs.Add(uv0);
						destUVs.Add(uv3);
						destUVs.Add(uv2);
						
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v2);
						destVertices.Add(v3);
						destVertices.Add(v4);
						destUVs.Add(uv2);
						destUVs.Add(uv3);
						destUVs.Add(uv4);
						
					}
					else {
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v1);
						destVertices.Add(v4);
						destVertices.Add(v3);
						destUVs.Add(uv1);
						destUVs.Add(uv4);
						destUVs.Add(uv3);
					}
					
				}
				else if ( (dot0 >= 0.0f && dot1 >= 0.0f && dot2 <  0.0f) ||
						  (dot0 <  0.0f && dot1 <  0.0f && dot2 >= 0.0f)) {
					// 20自分　1他
					
					Vector4 v3 = new Vector4();
					// Same scheme with vertex 2 alone: v3 lies on edge 2-1 and v4 on edge 2-0.
					Vector4 v4 = new Vector4();
					v3.w = v4.w = 1.0f;
					
					Vector2 uv3 = new Vector2();
					Vector2 uv4 = new Vector2();
					
					float t1 = -dot2 / (dot1 - dot2);
					float t2 = -dot2 / (dot0 - dot2);
					
					v3.x = v2.x + (v1.x - v2.x) * t1;
					v3.y = v2.y + (v1.y - v2.y) * t1;
					v3.z = v2.z + (v1.z - v2.z) * t1;
					v4.x = v2.x + (v0.x - v2.x) * t2;
					v4.y = v2.y + (v0.y - v2.y) * t2;
					v4.z = v2.z + (v0.z - v2.z) * t2;
					
					uv3 = uv2 + (uv1 - uv2) * t1;
					uv4 = uv2 + (uv0 - uv2) * t2;
					
					// With vertex 2 outside, quad v0-v1-v3-v4 is kept as two triangles; otherwise
					// only the corner v2-v4-v3 remains.
					if (dot0 >= 0.0f) {
						
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v0);
						destVertices.Add(v1);
						destVertices.Add(v3);
						destUVs.Add(uv0);
						destUVs.Add(uv1);
						destUVs.Add(uv3);
						
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v0);
						destVertices.Add(v3);
						destVertices.Add(v4);
						destUVs.Add(uv0);
						destUVs.Add(uv3);
						destUVs.Add(uv4);
						
					}
					else {
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destTriangles.Add(destTriangles.Count);
						destVertices.Add(v2);
						destVertices.Add(v4);
						destVertices.Add(v3);
						destUVs.Add(uv2);
						destUVs.Add(uv4);
						destUVs.Add(uv3);
					}
					
				}
			
			}

			// add last filter into srcMesh
			srcMeshTriangles = destTriangles;
			// After all six passes, only geometry inside the box remains.
			srcMeshVertices = destVertices;
			srcMeshUVs = destUVs;
		}
		
		// uvを射影して求めた方が正確かもしれない
		GenerateProjectiveUV(decalSize, Point, Tangent, Normal, Binormal, srcMeshVertices, srcMeshUVs);
		
		if (srcMeshTriangles.Count > 0) {
			decal_vertexes.AddRange(srcMeshVertices);
			decal_uv.AddRange(srcMeshUVs);
			// Every clipped triangle has its own three vertices, so the index count before
			// appending equals the vertex count, and adding it moves this object's indices past
			// earlier ones.
			int prev_count = decal_triangles.Count;
			for (int i=0; i<srcMeshTriangles.Count; i++) {
				decal_triangles.Add(srcMeshTriangles[i] + prev_count);
			}
		}
	
		// destroy builded Mesh
		if (!Application.isPlaying) {
			GameObject.DestroyImmediate(srcMesh);
		} else {
			GameObject.Destroy(srcMesh);
		}
	}
	
	
	/// <summary>
	/// Maps each vertex to UVs across the box: u from its offset along −Tangent over the width 2x,
	/// v from its offset along Normal over the depth 2z. Example: x=1 and an offset of 0.5 along
	/// −Tangent give u = 0.5*0.5 + 0.5 = 0.75, while the box centre gives 0.5.
	/// </summary>
	static void GenerateProjectiveUV(Vector3 decalSize, Vector3 Point, Vector3 Tangent, Vector3 Normal, Vector3 Binormal, List<Vector3> vertexes, List<Vector2> uv) {
		
		//left, right ... -Tangent
		float inv_width = 1.0f / (decalSize.x * 2);
		
		//top, down ... Normal
		float inv_height = 1.0f / (decalSize.z * 2);
		
		for (int i=0; i<uv.Count; i++) {
			float u = Vector3.Dot(-Tangent, vertexes[i] - Point) * inv_width + 0.5f;
			float v = Vector3.Dot(Normal, vertexes[i] - Point) * inv_height + 0.5f;
			uv[i] = new Vector2(u,v);
		}
	}
	
	/// <summary>
	/// Sets each tangent to the normalized cross of −Binormal and that vertex's normal, with w
	/// fixed at −1.
	/// </summary>
	static void GenerateProjectiveTangents(List<Vector4> tangents, List<Vector3> normals, Vector3 Binormal) {
		for (int i=0; i<tangents.Count; i++) {
			Vector3 t = Vector3.Cross(-Binormal, normals[i]).normalized;
			tangents[i] = new Vector4(t.x, t.y, t.z, -1);
		}
	}
	
	/// <summary>
	/// Rescales UVs so their bounding box becomes 0..1 on both axes; an empty list is left as is.
	/// </summary>
	static void GenerateNormalizedUV(List<Vector2> uv) {
		if (uv.Count < 1) {
			return;
		}
		
		Vector2 min = uv[0];
		Vector2 max = uv[0];
		foreach (Vector2 _uv in uv) {
			if (_uv.x < min.x) { min.x = _uv.x; }
			if (_uv.y < min.y) { min.y = _uv.y; }
			if (_uv.x > max.x) { max.x = _uv.x; }
			if (_uv.y > max.y) { max.y = _uv.y; }
		}
		
		Matrix4x4 trans = Matrix4x4.TRS(- new Vector3(min.x, min.y), Quaternion.identity, Vector3.one);

		Matrix4x4 scale = Matrix4x4.Scale(new Vector3 ( 1.0f/(max.x - min.x), 1.0f/(max.y - min.y), 1.0f));
		
		// scale * trans applies the translation first. For u in 0.2..0.6, 0.4 becomes (0.4 − 0.2)
		// / 0.4 = 0.5.
		Matrix4x4 mat =  scale * trans;
		
		for (int i=0; i<uv.Count; i++) {
			uv[i] = mat.MultiplyPoint3x4(uv[i]);
		}
	}
	
	/// <summary>
	/// List overload of the offset step; CreateDecalMesh uses the array overload below on the
	/// mesh's vertex copy.
	/// </summary>
	static void Offset(List<Vector3> vertexes, List<Vector3> normals, float offset) {
		for (int i=0; i<vertexes.Count; i++) {
			vertexes[i] = vertexes[i] + normals[i] * offset;
		}
	}

	static void Offset(Vector3[] vertexes, Vector3[] normals, float offset) {
		for (int i=0; i<vertexes.Length; i++) {
			vertexes[i] = vertexes[i] + normals[i] * offset;
		}
	}
}
