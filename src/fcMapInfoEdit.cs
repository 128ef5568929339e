/*
 * Groups map-wide settings for editing: camera, image lighting and obstacle effect objects, light
 * probes, lightmap textures, a navigation name, ambient color and fog settings. Linear fog
 * defaults to a range of 0 to 300.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcMapInfoEdit : MonoBehaviour
{
	public GameObject _camera;
	public GameObject _ibl;
	public LightProbes _light_probes;
	public GameObject _obstacle_effect;
    public string _file_path = string.Empty;
	public List<Texture2D> _light_map_list = new List<Texture2D> ();
	public string _navi_name = string.Empty;
	public Color _ambient_color = Color.white;
	public bool _use_fog = false;
	public Color _fog_color = Color.gray;
	public FogMode _fog_mode = FogMode.Linear;
	public float _fog_density = 0.01f;
	public float _fog_linear_start = 0f;
	public float _fog_linear_end = 300f;	
}
