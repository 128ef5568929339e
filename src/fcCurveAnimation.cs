/*
 * Plays a list of curve tracks against a normalized time that is delayed by _delay_time and
 * divided by the time scale. OnEnable, Play and Play_Invert call Reset, which restores the
 * transform captured in Awake, hides the renderer and reinitializes each track. LateUpdate shows
 * the renderer once the delay has passed and then drives UpdateAnimation. Position, rotation and
 * texture-offset tracks add per-frame deltas, scale tracks multiply the captured scale, and color
 * tracks overwrite the chosen channels.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class fcCurveAnimation : MonoBehaviour
{
	[Serializable]
	public class fcCurveInfo
	{
		public enum CurveType
		{
			NONE,
			POSITION,
			ROTATION,
			SCALE,
			COLOR,
			TEXTUREUV,
		}
		public AnimationCurve	_animation_curve = new AnimationCurve();
		public CurveType		_curve_type = CurveType.POSITION;
		/// <summary>
		/// COLOR tracks read all four flags as r,g,b,a, and TEXTUREUV tracks read only the first
		/// two.
		/// </summary>
		public bool[]			_apply_option = new bool[4];	// x,y,z,local
		public float			_value = 1.0f;
		public Color			_color = Color.white;
		private float[]			_apply_value;
		private float[]			_prev_value;
		private float			_current_value = 0.0f;
		private float			_last_value = 0.0f;
		/// <summary>
		/// Must run before GetValue, which reads the arrays built here. COLOR and NONE tracks get
		/// no arrays.
		/// </summary>
		public void Reset()
		{
			_last_value = 0.0f;
			_current_value = 0.0f;
			if(_curve_type == CurveType.POSITION || _curve_type == CurveType.ROTATION || _curve_type == CurveType.SCALE)
			{
				_prev_value = new float[4];
				_apply_value = new float[4];
				_apply_value[0] = _apply_option[0]?1.0f:0.0f;
				_apply_value[1] = _apply_option[1]?1.0f:0.0f;
				_apply_value[2] = _apply_option[2]?1.0f:0.0f;
				_apply_value[3] = _apply_option[3]?1.0f:0.0f;
			}
			else if(_curve_type == CurveType.TEXTUREUV)
			{
				_prev_value = new float[2];
				_apply_value = new float[2];
				_apply_value[0] = _apply_option[0]?1.0f:0.0f;
				_apply_value[1] = _apply_option[1]?1.0f:0.0f;
			}
		}
		public float GetSprite_U(float curve)
		{
			return curve*_apply_value[0];
		}
		public float GetSprite_V(float curve)
		{
			return curve*_value;
		}
		/// <summary>
		/// Returns the change since the previous call, not the absolute value. Example: with _value
		/// 2 and the flag on, curve 0.3 then 0.5 returns 0.6 then 0.4, and their sum 1.0 equals the
		/// current absolute value.
		/// </summary>
		public float GetValue(int index, float curve)
		{
			_current_value = curve * _value * _apply_value[index];
			_last_value = _current_value - _prev_value[index];
			_prev_value[index] = _current_value;

			return _last_value;
		}
		/// <summary>
		/// Returns the absolute value, not a delta, and returns 1 for an axis whose flag is off,
		/// which keeps that axis at its captured scale.
		/// </summary>
		public float GetValue_Scale(int index, float curve)
		{
			if(_apply_value[index] > 0.0f)
			{
				GetValue(index, curve);
				return _current_value;
			}

			return 1.0f;
		}
		/// <summary>
		/// Channels whose flag is off keep their current value.
		/// </summary>
		public void GetColor(ref Color cur_color,float curve_value)
		{
			cur_color.r = _apply_option[0]?(_color.r*curve_value):cur_color.r;
			cur_color.g = _apply_option[1]?(_color.g*curve_value):cur_color.g;
			cur_color.b = _apply_option[2]?(_color.b*curve_value):cur_color.b;
			cur_color.a = _apply_option[3]?(_color.a*curve_value):cur_color.a;
		}
	}
	
	public List<fcCurveInfo>	_lst_curve_info = new List<fcCurveInfo>();

	public float				_delay_time;
	public bool					_self_disable = true;
	public bool					_is_play;

	[SerializeField] float		_time_scale = 1.0f;
	/// <summary>
	/// Kept as the reciprocal of _time_scale only through the p_time_scale setter.
	/// </summary>
	[SerializeField] float		_div_time_scale = 1.0f;
	
	public float p_time_scale
	{
		get { return _time_scale;}
		// Example: setting 2 stores 0.5 as the divisor, which halves playback speed, and setting
		// 0.05 is raised to 0.1, giving a divisor of 10.
		set { _time_scale = value > 0.1f ? value : 0.1f;_div_time_scale = 1.0f/_time_scale;}
	}

	Transform					_transform;
	Renderer					_renderer;
	float						_start_time;

	Color						_current_color;
	Vector2						_current_texture_offset;

	Vector3						_local_position;
	Vector3						_local_scale;
	Quaternion					_local_rotation;

	bool						_invert_play;

	void Awake()
	{
		_transform = transform;

		_local_position = _transform.localPosition;
		_local_scale = _transform.localScale;
		_local_rotation = _transform.localRotation;

		_renderer = GetComponent<Renderer>();
		if(_renderer != null)
		{
			// Read once; COLOR tracks then edit this cached color every frame.
			_current_color = _renderer.material.GetColor("_Color");
		}
	}

	void OnEnable()
	{
		Reset();
	}

	void Reset()
	{
		// Unity also calls a method named Reset in the editor; this guard makes that call do
		// nothing outside play mode.
		if(!Application.isPlaying)
			return ;

		_start_time = Time.time;
		_is_play = true;
		_invert_play = false;

		if(_renderer != null)
		{
			// Stays hidden until LateUpdate sees the delay has passed.
			_renderer.enabled = false;
		}

		_transform.localPosition = _local_position;
		_transform.localRotation = _local_rotation;
		_transform.localScale = _local_scale;
		foreach(fcCurveInfo info in _lst_curve_info)
		{
			info.Reset();
		}
	}

	void UpdateAnimation(float evaluate_time)
	{
		foreach(fcCurveInfo info in _lst_curve_info)
		{
			// Inversion mirrors time, so 0.2 evaluates the curve at 0.8. The time is not clamped
			// here.
			float curve_value = info._animation_curve.Evaluate(_invert_play?(1.0f - evaluate_time):evaluate_time);
			switch(info._curve_type)
			{
				case fcCurveInfo.CurveType.POSITION:
					// The fourth flag picks world space over local space.
					if(info._apply_option[3])
					{
						_transform.position += new Vector3(info.GetValue(0,curve_value),
						                                 info.GetValue(1,curve_value),
						                                 info.GetValue(2,curve_value));
					}
					else
					{
						_transform.localPosition += new Vector3(info.GetValue(0,curve_value),
						                                 info.GetValue(1,curve_value),
						                                 info.GetValue(2,curve_value));
					}
					break;				
				case fcCurveInfo.CurveType.ROTATION:
					if(info._apply_option[3])
					{
						_transform.rotation *= Quaternion.Euler(info.GetValue(0,curve_value),
						                                 info.GetValue(1,curve_value),
						                                 info.GetValue(2,curve_value));												        
					}
					else
					{
						_transform.localRotation *= Quaternion.Euler(info.GetValue(0,curve_value),
						                                 info.GetValue(1,curve_value),
						                                 info.GetValue(2,curve_value));						                                 
					}

					break;						
				case fcCurveInfo.CurveType.SCALE:
					// Absolute scale, so no accumulation is needed.
					_transform.localScale = new Vector3(_local_scale[0]*info.GetValue_Scale(0,curve_value),
					                              _local_scale[1]*info.GetValue_Scale(1,curve_value),
					                              _local_scale[2]*info.GetValue_Scale(2,curve_value));	
					break;
				case fcCurveInfo.CurveType.COLOR:
					if(_renderer != null)
					{
						info.GetColor(ref _current_color,curve_value);
						_renderer.material.SetColor("_Color",_current_color);
					}
					break;
				case fcCurveInfo.CurveType.TEXTUREUV:
					if(_renderer != null)
					{
						_current_texture_offset.x += info.GetValue(0,curve_value);
						_current_texture_offset.y += info.GetValue(1,curve_value);
						_renderer.material.SetTextureOffset("_MainTex",_current_texture_offset);
					}
					break;
			}
		}
		
		// The frame whose time first exceeds 1 still applies its curve values before playback
		// stops.
		if(1.0f <evaluate_time && _self_disable == true)
		{
			_is_play = false;
			if(_renderer != null)
			{
				_renderer.enabled = false;
			}
		}
	}

	void LateUpdate()
	{
		if(_is_play == false || _start_time + _delay_time > Time.time)
			return ;

		if(_renderer != null && _renderer.enabled == false)
		{
			_renderer.enabled = true;
		}

		// Example: start 10, delay 0.5 and divisor 0.5 at time 11.5 give (11.5 - 10.5) * 0.5 =
		// 0.5.
		UpdateAnimation((Time.time - (_start_time + _delay_time))*_div_time_scale);
	}

	public float GetDeltaTime()
	{
		// Uses the same time as LateUpdate, clamped to the range 0 to 1.
		return Mathf.Clamp01((Time.time - (_start_time + _delay_time))*_div_time_scale);
	}

	public void Play_Invert()
	{
		Reset();
		// Set after Reset, because Reset clears it.
		_invert_play = true;
	}

	public void Play()
	{
		Reset();
	}
}
