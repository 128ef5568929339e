/*
 * Holds scene lighting settings and pushes them to global shader state. Start caches the property
 * IDs and then calls Apply. Apply registers this object as Instance, copies the shadow angle to
 * fcShadow, and sets the IBL cubemaps, LUT keywords, exposure vector and footstep prefabs. An
 * optional coroutine pulses exposure, Update feeds the player hero position as a point light, and
 * SetPostImageProcess toggles bloom on a camera.
 */
using UnityEngine;
using System.Collections;

public class fcIBL : MonoBehaviour {
	
	/// <summary>
	/// Points at the most recent instance whose Apply ran while it was enabled and active.
	/// </summary>
	static private fcIBL _instance;
	public static fcIBL Instance { get{ return _instance;}}
	
	int _name_id_DiffCubeIBL;
	int _name_id_SpecCubeIBL;
	int _name_id_distortion_texture;
	int _name_id_ExposureIBL;
	int _name_id_ExposureLM;
	int _name_id_AdditionalLP;
	int _name_id_PointLightPosition;
	int _name_id_PointLightBright;
	
	public Texture2D	_distortion_texture;
	public Texture2D	_lut_base;
	public Cubemap 		_diffuse_cube;
	public Cubemap 		_specular_cube;
	public float 		_additional_light_probe;
	public string		_str_footprint;
	public string		_str_footeffect;
	GameObject			_go_footprint;
	GameObject			_go_footeffect;
	public GameObject 	p_go_footprint
	{
		get{return _go_footprint;}
	}
	public GameObject 	p_go_footeffect
	{
		get{return _go_footeffect;}
	}
	
	
	public float 		_intensity_master = 1.0f;
	public float 		_intensity_diff = 1.0f;
	public float 		_intensity_spec = 1.0f;
	public float 		_exposure = 1.0f;
	public float 		_intensity_light_map = 1.0f;
	public float 		_intensity_light_probe = 1.0f;
	public float 		_point_light_attenuation = 0.5f;
	public float 		_point_light_bright = 1.0f;
	
	public bool 		_active_exposure;
	public Vector2 		_delay_exposure;
	public AnimationCurve _curve_exposure;
	
	float				_hdr_scale = 6.0f;
	/// <summary>
	/// Exponent 1/2.2, applied to the intensities before they are sent.
	/// </summary>
	float 				_to_SRGB = (1.0f/2.2f);
	Vector4 			_exposures = Vector4.one;
	
	public Quaternion	_shadow_angle = Quaternion.identity;
	
	public bool 		_use_bloom;
	public float		_threshhold = 0.25f;
	public float 		_intensity = 0.75f;
	public float 		_blur_size = 1.0f;
	
	public bool			_use_vignette;
	public float		_vignette_power = 1.0f;
	
	/// <summary>
	/// Unity calls OnEnable before Start, so on the first enable the ID fields are still 0; Start
	/// calls Apply again once they hold real IDs.
	/// </summary>
	public void OnEnable()
	{
		Apply();		
	}
	
	public void Apply()
	{
		if(enabled && gameObject.activeInHierarchy)
		{
			_instance = this;
			fcShadow._shadow_angle = _shadow_angle;
			
			if(_diffuse_cube)
			{
				Shader.SetGlobalTexture(_name_id_DiffCubeIBL,_diffuse_cube);
			}
			else
			{
				// A missing cubemap is replaced by a black one rather than being left unset.
				Shader.SetGlobalTexture(_name_id_DiffCubeIBL,p_black_cube);
			}
			
			if(_specular_cube)
			{
				Shader.SetGlobalTexture(_name_id_SpecCubeIBL,_specular_cube);
			}
			else
			{
				Shader.SetGlobalTexture(_name_id_SpecCubeIBL,p_black_cube);
			}
			
			if(_distortion_texture)
			{
				Shader.SetGlobalTexture(_name_id_distortion_texture,_distortion_texture);
			}
			
			SetBaseTextureLUT(_lut_base);
			
			// Example: master 1 and diffuse 0.5 give 0.5^(1/2.2) ≈ 0.73, and times the HDR scale
			// of 6 that is about 4.38.
			_exposures.x = Mathf.Pow(_intensity_master*_intensity_diff,_to_SRGB)*_hdr_scale;
			_exposures.y = Mathf.Pow(_intensity_master*_intensity_spec,_to_SRGB);
			_exposures.z = Mathf.Pow(_intensity_light_probe,_to_SRGB);
			_exposures.w = Mathf.Pow(_exposure,_to_SRGB);
			
			Shader.SetGlobalVector(_name_id_ExposureIBL,_exposures);
			Shader.SetGlobalFloat(_name_id_ExposureLM,_intensity_light_map);
			Shader.SetGlobalFloat(_name_id_AdditionalLP,_additional_light_probe);
			
			SetFootStep(_str_footprint,_str_footeffect);
		}
	}
	
	public void SetBaseTextureLUT(Texture2D base_tex)
	{
		// Below shader LOD 300, or with no texture, the LUT path is turned off by keyword.
		if(Shader.globalMaximumLOD < 300 || base_tex == null)
		{
			Shader.EnableKeyword(string.Empty);
			Shader.EnableKeyword("DISABLE_LUT_TEXTURE");
			Shader.DisableKeyword("ENABLE_LUT_TEXTURE");
			Shader.DisableKeyword("BLAND_LUT_TEXTURE");
		}		
		else
		{
			Shader.SetGlobalTexture("_LUT_Tex",base_tex);
			Shader.EnableKeyword(string.Empty);
			Shader.EnableKeyword("ENABLE_LUT_TEXTURE");
			Shader.DisableKeyword("BLAND_LUT_TEXTURE");
			Shader.DisableKeyword("DISABLE_LUT_TEXTURE");
		}
	}
	
	public void SetFootStep(string foot_print,string foot_effect)
	{
		// Empty names clear the cached prefabs instead of loading.
		_go_footprint = string.IsNullOrEmpty(foot_print) ? null : fcSingleton<fcResourceManager>.Instance.LoadPrefab(foot_print);
		_go_footeffect = string.IsNullOrEmpty(foot_effect) ? null :  fcSingleton<fcResourceManager>.Instance.LoadPrefab(foot_effect);
	}
	
	void Start()
	{
		_name_id_DiffCubeIBL = Shader.PropertyToID("_DiffCubeIBL");
		_name_id_SpecCubeIBL = Shader.PropertyToID("_SpecCubeIBL");
		_name_id_distortion_texture = Shader.PropertyToID("_distortion_texture");
		_name_id_ExposureIBL = Shader.PropertyToID("_ExposureIBL");
		_name_id_ExposureLM = Shader.PropertyToID("_ExposureLM");
		_name_id_AdditionalLP = Shader.PropertyToID("_AdditionalLP");
		_name_id_PointLightPosition = Shader.PropertyToID("_PointLightPosition");
		_name_id_PointLightBright = Shader.PropertyToID("_PointLightBright");
		
		Apply();
		
		if(_specular_cube)
		{
			_specular_cube.Apply(true);
		}
		
		if(_active_exposure)
			StartCoroutine("UpdateExposure");
	}
	
	IEnumerator UpdateExposure()
	{
		if(_curve_exposure == null)
			yield return 0;
		
		float play_time = 0.0f;
		Vector4 exposures = _exposures;
		// The first wait uses the upper delay; later waits pick a random delay between x and y.
		yield return new WaitForSeconds(_delay_exposure.y);
		
		while(true)
		{
			play_time += Time.deltaTime;
			
			// Adds the curve to the base w component. Once play_time passes 1, the base vector is
			// restored and the cycle starts over.
			exposures.w = _exposures.w + _curve_exposure.Evaluate(play_time);
			Shader.SetGlobalVector(_name_id_ExposureIBL,exposures);
			
			if(play_time > 1.0f)
			{		
				play_time = 0.0f;
				Shader.SetGlobalVector(_name_id_ExposureIBL,_exposures);
				yield return new WaitForSeconds(Random.Range(_delay_exposure.x,_delay_exposure.y));
			}
			else
			{
				yield return new WaitForSeconds(0.0f);
			}
		}
	}
	
	public void OnDestroy()
	{
		_black_cube = null;
		_diffuse_cube = null;
		_specular_cube = null;
	}
	
	public void StopUpdateExposure()
	{
		StopCoroutine("UpdateExposure");
	}
	
	Cubemap _black_cube;
	Cubemap p_black_cube
	{
		get 
		{
			if(_black_cube == null)
			{
				// Built lazily once, as a 4x4 black cubemap with mipmaps.
				_black_cube = new Cubemap(4,TextureFormat.ARGB32,true);
				for(int fi = 0;fi<6;++fi)
				{
					for(int x = 0;x<4;++x)
						for(int y = 0;y<4;++y)
							_black_cube.SetPixel((CubemapFace)fi,x,y,Color.black);
				}
				_black_cube.Apply(true);
			}
			return _black_cube;
		}
	}
	
	public void Update()
	{
		if(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero == null)
			return;
		
		if(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject == null)
			return;
		
		Vector3 pos = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.m_GameObject.transform.position;
		// The light sits 1 unit above the hero, and w carries the attenuation.
		Shader.SetGlobalVector(_name_id_PointLightPosition,new Vector4(pos.x,pos.y+1.0f,pos.z,_point_light_attenuation));
		Shader.SetGlobalFloat(_name_id_PointLightBright,_point_light_bright);
		
	}
	
	public static void SetPostImageProcess(GameObject cam,bool enable_process = true)
	{
		if(Instance != null && cam != null && SystemInfo.supportsImageEffects)
		{
			Camera c = cam.GetComponent<Camera>();
			fcFastBloom bloom = cam.GetComponent<fcFastBloom>();
			
			if(Instance._use_bloom)
			{
				if(bloom == null)
				{
					bloom = cam.AddComponent<fcFastBloom>();
				}
			}
			
			if(bloom != null)
			{
				// A bloom component is added only when _use_bloom is on, but an existing one is
				// toggled either way and runs only at High quality.
				bloom.enabled = enable_process && Instance._use_bloom && fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.High;
			}
		}
	}
}
