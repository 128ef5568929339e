/*
 * Builds a ribbon mesh that follows a target transform. SetTrail must run before emitting, because
 * adding samples reads the target. Each emitting frame, ActiveTrail inserts the target's position
 * and forward direction at the front of _lst_trails. UpdateTrail drops samples older than
 * _life_time from the back and rebuilds the mesh with two vertices per sample. After
 * EmitTrail(false), samples stop being added and the coroutine runs until the remaining ones
 * expire.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (MeshFilter))]
public class fcTrail : MonoBehaviour
{
	public int _max_trail = 50;
	public bool _emit_overwrite;
	public bool _use_tail_blend = true;
	public AnimationCurve _height_curve;
	public Gradient _trail_color;
	
	public bool _use_smooth;
	public bool _use_follow;
	public Vector3 _vec_follow_dir;
	public float _random_scale;
	/// <summary>
	/// Reciprocal of _life_time, used to turn a sample's age into a 0 to 1 fraction.
	/// </summary>
	private float _per_life_time;
	private float _cur_distance;
	private Vector3 _insert_position;
	
	private TrailInfo _temp_trail;
	private Matrix4x4 _local_space_transform;
	private Transform _Transform;
	
	private Transform _taget;
	
	private Mesh _Mesh;
	private Vector3[] _vertices;
	private Color[] _colors;
	private Vector2[] _uv;
	private MeshRenderer _Mesh_renderer;
	private Material _trail_material;
	
	public float _life_time = 0.5f;
	public float _min_distance = 0.2f;
	private List<TrailInfo> _lst_trails = new List<TrailInfo> ();
	
	/// <summary>
	/// Stays -1 until SetTrail assigns an index.
	/// </summary>
	private int _trail_index = -1;
	public int p_trail_index {
		get { return _trail_index; } 
	}
	
	/// <summary>
	/// Parents this object to the target's root at zero offset. Mesh vertices are built in this
	/// object's local space.
	/// </summary>
	public void SetTrail(int index, Transform taget)
	{
		_Transform = this.transform;
		_Transform.parent = taget.root;
		_Transform.localPosition = Vector3.zero;
		_Transform.localRotation = Quaternion.identity;
		_taget = taget;
		_trail_index = index;
	}
	
	void Awake()
	{
		MeshFilter mesh_filter = (MeshFilter)GetComponent (typeof (MeshFilter));
		_Mesh = mesh_filter.mesh;
		
		_Mesh_renderer = (MeshRenderer)GetComponent (typeof (MeshRenderer));
		_trail_material = _Mesh_renderer.material;
	}
	
	public void EmitTrail (bool is_emit, float trail_life = 0.0f)
	{
		// Passing false only stops new samples; life time and the running coroutine are left as
		// they are.
		_emit_overwrite = is_emit;
		
		if ( !_emit_overwrite )
			return;
		
		AddTrail (Time.time);

		_emit_overwrite = true;
		
		_life_time = trail_life;
		
		_per_life_time = 1.0f / _life_time;
		
		// Stopping by name first keeps a single ActiveTrail running. The string form is needed
		// because StopCoroutine by name only stops coroutines started by name.
		StopCoroutine ("ActiveTrail");
		StartCoroutine ("ActiveTrail");
	}
	
	IEnumerator ActiveTrail ()
	{
		// Keeps running after emission stops until every sample has aged out, so the ribbon fades
		// instead of vanishing.
		while (_emit_overwrite || _lst_trails.Count > 0)
		{
			if (_emit_overwrite && _max_trail > _lst_trails.Count)
				AddTrail (Time.time);
			
			UpdateTrail (Time.time, Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}   
	}
	
	public void ClearTrail ()
	{
		StopCoroutine ("ActiveTrail");
		
		if (_Mesh != null) 
		{
			_Mesh.Clear ();
			_lst_trails.Clear ();
		}
	}
	
	public void SetTrailColor(Color color)
	{
		_trail_material.SetColor("_Color", color);
	}
	
	void AddTrail (float current_time)
	{
		_insert_position = _taget.position;
		
		// Skips the sample when the squared distance between the tips (point + dir) of the newest
		// and the new sample is at most _min_distance. For example, with 0.2, tips 0.4 apart give
		// 0.16 and are skipped. The value compared is squared while _min_distance is not.
		// _cur_distance is only updated when the list is not empty.
		if (_lst_trails.Count > 0 && ((_cur_distance = ((_lst_trails [0].point + _lst_trails [0].dir) - (_insert_position + _taget.forward)).sqrMagnitude) <= _min_distance)) 
		{
			return;
		}
		
		TrailInfo trail = new TrailInfo (_insert_position, _taget.forward, current_time);
		
		if (_random_scale > 0)
			trail.point += Random.insideUnitSphere * _random_scale;
		
		// Smoothing needs two earlier samples. Its step count is the distance ratio, for example
		// 1.0 / 0.2 = 5.
		if (_use_smooth && _lst_trails.Count >= 2 && _cur_distance > _min_distance) 
		{
			AddSmoothTrail (trail, _cur_distance / _min_distance);
		} 
		else 
		{	
			// The newest sample goes to index 0, so the list runs from newest to oldest.
			_lst_trails.Insert (0, trail);
		} 
	}
	
	/// <summary>
	/// Fills the gap between the last two samples and the new one. Points and tip points are
	/// interpolated with Interpolate.CatmullRom3 at i out of smooth_step. Times are interpolated
	/// linearly between the newest stored time and the new time. With _min_distance 0.2 and
	/// smooth_step 5, i steps 0.2, 0.4 and so on while below 4.8, giving about 23 samples. The last
	/// one inserted, nearest the new point, ends at index 0.
	/// </summary>
	void AddSmoothTrail (TrailInfo trail, float smooth_step)
	{
		float last_time = _lst_trails [0].time; 
		float step_value = _min_distance;
		float time_lerp = 1.0f / smooth_step;
		
		Vector3 point_inv_0 = _lst_trails [0].point;
		Vector3 point_inv_1 = _lst_trails [1].point;
		
		Vector3 dir_inv_0 = _lst_trails [0].dir + point_inv_0;
		Vector3 dir_inv_1 = _lst_trails [1].dir + point_inv_1;
		
		for (float i = step_value; i < smooth_step - step_value; i += step_value) 
		{
			TrailInfo insert_trail = new TrailInfo ();
			
			insert_trail.point = Interpolate.CatmullRom3 (point_inv_1, point_inv_0, trail.point, i, smooth_step);
			
			// The direction is the interpolated tip minus the interpolated point, normalized to
			// unit length.
			insert_trail.dir = Vector3.Normalize (Interpolate.CatmullRom3 (dir_inv_1, dir_inv_0, trail.point + trail.dir, i, smooth_step) - insert_trail.point);
			
			insert_trail.time = Mathf.Lerp (last_time, trail.time, i * time_lerp);
			
			_lst_trails.Insert (0, insert_trail);
		}
	}
	
	void UpdateTrail (float current_time, float deltaTime)
	{
		// The oldest sample is at the end, so expired samples are removed from the back until one
		// is young enough.
		while (_lst_trails.Count > 0 && current_time > _lst_trails [_lst_trails.Count - 1].time + _life_time) 
		{
			_lst_trails.RemoveAt (_lst_trails.Count - 1);
		}
		
		if (_use_follow)
		{
			// TrailInfo is a class, so changing trail.point changes the stored sample itself.
			for (int i = 0; i < _lst_trails.Count; i++) 
			{
				TrailInfo trail = _lst_trails [i];
				trail.point += _vec_follow_dir * deltaTime;
			}
		}
		
		if (_lst_trails.Count > 0) 
		{  
			_Mesh_renderer.enabled = true;
			_Mesh.Clear ();
			
			int vert_count = _lst_trails.Count;
			// Two vertices per sample, one on the path and one offset along its direction.
			_vertices = new Vector3[(vert_count) * 2];
			_colors = new Color[(vert_count) * 2];
			_uv = new Vector2[(vert_count) * 2];
			
			// Samples are stored in world space and converted to this object's local space, since
			// the mesh is drawn with this transform.
			_local_space_transform = _Transform.worldToLocalMatrix;
			
			for (int i = 0; i < vert_count; i++) 
			{
				_temp_trail = _lst_trails [i];
				
				// Age as a fraction of life: with _life_time 0.5, a sample 0.2 s old gives 0.2 × 2
				// = 0.4. Older samples clamp to 1.
				float lifeTime = Mathf.Clamp01 ((current_time - _temp_trail.time) * _per_life_time);
				
				_vertices [i * 2] = _local_space_transform.MultiplyPoint (_temp_trail.point);
				// The ribbon width at each sample comes from the height curve at that sample's
				// age.
				_vertices [i * 2 + 1] = _local_space_transform.MultiplyPoint (_temp_trail.point + _temp_trail.dir * _height_curve.Evaluate (lifeTime));
				_uv [i * 2] = new Vector2 (lifeTime, 0.0f);
				_uv [i * 2 + 1] = new Vector2 (lifeTime, 1f);
				_colors [i * 2] = _colors [i * 2 + 1] = _trail_color.Evaluate (lifeTime);
			}
			
			if (_use_tail_blend) 
			{			
				// Scales each pair's color by (n − i) / n, alpha included, so the newest pair
				// keeps full color and the oldest gets 1/n. With n = 4 the factors are 1, 0.75,
				// 0.5 and 0.25.
				float tail_blend_value = 1.0f / vert_count;
				
				for (int i = 0; i < vert_count; i++) 
				{
					Color color;
					_colors [i * 2] = color = _colors [i * 2 + 1] = _colors [i * 2 + 1] * ((vert_count - i) * tail_blend_value);
				}
			}
			
			// While emitting, the front pair is pinned to the target's current pose, with the
			// first height key and the gradient's first color key. This keeps the ribbon attached
			// between samples.
			if (_emit_overwrite)
			{
				_vertices [0] = _local_space_transform.MultiplyPoint (_taget.position);
				_vertices [1] = _local_space_transform.MultiplyPoint (_taget.position + _taget.forward * _height_curve.keys [0].value);
				_uv [0] = _uv [1] = Vector2.zero;
				_uv [1].y = 1.0f;
				_colors [0] = _colors [1] = _trail_color.colorKeys[0].color;
			}
			
			// The loop fills (n − 1) × 6 entries, so the last six stay zero and form empty
			// triangles at vertex 0.
			int[] triangles = new int[vert_count * 6];
			
			// Each pair of neighbouring samples forms a quad from two triangles over vertices 2i
			// to 2i+3.
			for (int i = 0; i < vert_count - 1; i++) 
			{
				triangles [i * 6] = i * 2;
				triangles [i * 6 + 1] = i * 2 + 1;
				triangles [i * 6 + 2] = i * 2 + 2;
				
				triangles [i * 6 + 3] = i * 2 + 2;
				triangles [i * 6 + 4] = i * 2 + 1;
				triangles [i * 6 + 5] = i * 2 + 3;
			} 
			
			// Vertices are assigned before triangles, because the mesh rejects triangle indices
			// beyond its current vertex count.
			_Mesh.vertices = _vertices;
			_Mesh.colors = _colors;
			_Mesh.uv = _uv;
			_Mesh.triangles = triangles;
		}
		else
		{        
			// Hides the renderer once no samples are left.
			_Mesh_renderer.enabled = false;
		}    
	}
	
	/// <summary>
	/// A reference type, which the follow loop in UpdateTrail relies on to move stored samples in
	/// place.
	/// </summary>
	class TrailInfo
	{
		public Vector3 point;
		public Vector3 dir;
		public float time;

		public TrailInfo ()
		{
		}
		
		public TrailInfo (Vector3 pos, Vector3 d, float t)
		{
			this.point = pos;
			this.dir = d;
			this.time = t;
		}
	}   
}
