/*
 * Holds a cut scene's timeline loaded from XML and plays it against a game object. Loading builds
 * child nodes through _CreateClassType and reads the timing attributes in _Load. Init then splits
 * the children into at most one translation, rotation, scale and animation track, which are
 * sampled every frame, and a flat list of one-shot frames sorted by time. Update advances the
 * clock after an optional start delay, samples the tracks, then fires every pending frame in
 * order, so Init must run after loading and before the first Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region //            F R A M E _ R O O T
[System.Serializable]
public class fcCutSceneFrame : fcFrameRoot
{
    #region	ATTRIBUTE_DECLEAR ------------------------------------------------------------------------------------------
    public	float _max_time		= 5f;
    public	float _frame_rate	= 10f;

	private float _prev_time	= -1f;

	private	List<fcFrameBase> _frame_list = new List<fcFrameBase>();
    #endregion	ATTRIBUTE_DECLEAR_END	--------------------------------------------------------------------------------------

	private	float	_start_delay;
	private	float	_start_time;
	private	float	_current_time;
	private	int     _current_index;
	private	bool	_is_start = true;

	private	fcFrameTypeTranslation _frame_translation;
	private	fcFrameTypeRotation _frame_rotation;
	private	fcFrameTypeScale _frame_scale;
	private	fcFrameTypeUnityAnimation _frame_unity_animation;

    #region //            P R O P E R T Y
    private	GameObject	_target_object;
	public	GameObject p_target_object
	{
		get { return _target_object; }
		set { _target_object = value; }
	}
    #endregion

	#region	CREAT_CLASS -----------------------------------------------------------------------
	/// <summary>
	/// Resolves the node class by name, "fcFrameType" plus strClassType, in the Assembly-CSharp
	/// assembly, and falls back to a plain fcFrameType when no such type exists. The resolved type
	/// needs a constructor taking (name, node).
	/// </summary>
	protected override	fcFrameEdit	_CreateClassType(string strClassType, string name, fcXmlNode node)
	{
		Type	type	=	UnityEngine.Types.GetType("fcFrameType" + strClassType, "Assembly-CSharp");
		if (type == null)
		{
			return	new	fcFrameType(name, node);
		}

		return	(Activator.CreateInstance(type, name, node)	as	fcFrameEdit);
	}

	protected	override	void	_Load(fcXmlNode node)
	{
		node.GetAttr("MaxTime", ref _max_time);
		node.GetAttr("FrameRate", ref _frame_rate);
		node.GetAttr("StartDelay", ref _start_delay);
		// A positive StartDelay holds playback until Update has accumulated that much time.
		_is_start = (_start_delay > 0f) ? false : true;
	}
	#endregion	CREAT_CLASS_END ------------------------------------------------------------------


	static Comparison<fcFrameBase> tv;
	#region	PLAY_FUNCTION ---------------------------------------------------------------------
	public	void	Update(float delta_time, GameObject gameObject)
	{
		// Once the delay has passed, only the overshoot counts. With a 0.5 delay and 0.2 frames,
		// the third frame reaches 0.6, so the clock starts at 0.1.
		if (_is_start == false)
		{
			_start_time += delta_time;
			if (_start_time < _start_delay)
			{
				return;
			}

			_is_start = true;
			delta_time = (_start_time - _start_delay);
		}

		_current_time += delta_time;

		if (_frame_translation != null)
		{
			_frame_translation.Update(_current_time, gameObject);
		}

		if (_frame_rotation != null)
		{
			_frame_rotation.Update(_current_time, gameObject);
		}
        
		if (_frame_scale != null)
		{
			_frame_scale.Update(_current_time, gameObject);
		}
        
		if (_frame_unity_animation != null)
		{
			_frame_unity_animation.Update(_current_time, gameObject);
		}

		if ( _current_index < _frame_list.Count)
		{
			// Fires every frame whose p_fTime has been reached, in sorted order. Target frames get
			// this scene object, camera shakes get null, and all other frames get the bound
			// target, or this object if none is bound.
			for ( ; _current_time >= _frame_list[_current_index].p_fTime; )
			{
				if (_frame_list[_current_index] is fcFrameTarget)
				{
					_frame_list[_current_index].Execute(gameObject, _current_time);
				}
				else if (_frame_list[_current_index] is fcFrameShakeCamera)
				{
					_frame_list[_current_index].Execute(null, _current_time);
				}
				else
				{
					_frame_list[_current_index].Execute((_target_object == null) ? gameObject : _target_object, _current_time);
				}

				_current_index++;

				if (_current_index >= _frame_list.Count)
				{
					break;
				}
			}
		}

		// If the clock has run backwards, the index rewinds to 0 so the frames fire again.
		if (_current_time < _prev_time)
		{
			_current_index = 0;
		}

		_prev_time = _current_time;
	}

	public	void	Init()
	{
		_current_time		= 0;
		_current_index		= 0;
		_prev_time			= -1;
		_is_start			= (_start_delay > 0f) ? false : true;
		_start_time         = 0;
        
		_frame_translation = null;
		_frame_rotation = null;
		_frame_scale = null;
        
		_frame_list.Clear();

		// A later child of the same track type replaces an earlier one. Only children that are
		// none of the four track types add their items to the frame list.
		for (int i = 0; i < p_list_child.Count; ++i)
		{
			fcFrameType type = p_list_child[i] as fcFrameType;
			if (type is fcFrameTypeTranslation)
			{
				_frame_translation = type as fcFrameTypeTranslation;
			}
			else if (type is fcFrameTypeRotation)
			{
				_frame_rotation = type as fcFrameTypeRotation;
			}
			else if (type is fcFrameTypeScale)
			{
				_frame_scale = type as fcFrameTypeScale;
			}
            else if (type is fcFrameTypeUnityAnimation)
            {
                _frame_unity_animation = type as fcFrameTypeUnityAnimation;
            }
			else
			{
				for (int j = 0; j < type.Count; ++j)
				{
					_frame_list.Add(type[j] as fcFrameBase);
				}
			}
		}

		// List.Sort is not stable, so frames with equal times may fire in either order.
		_frame_list.Sort((x, y) => { return (x.p_fTime.CompareTo (y.p_fTime)); });
	}
	#endregion ---------------------------------------------------------------

    #region UTIL
    /// <summary>
    /// Concatenates the preload lists of every item under every child, skipping null or empty
    /// lists; duplicates are kept.
    /// </summary>
    public List<string> GetPreloadListAll()
    {
        List<string> list = new List<string>();
        foreach (fcFrameEdit outer in p_list_child)
        {
            fcFrameEdit frame_type = outer;
            for (int j = 0; j < frame_type.Count; ++j)
            {
                fcFrameBase component = frame_type[j] as fcFrameBase;

                List<string> preload_list = component.GetPreloadList();
                if (preload_list == null || preload_list.Count == 0)
                {
                    continue;
                }

                list.AddRange(preload_list);
            }
        }

        return list;
    }
    #endregion // UTIL
}
#endregion
