/*
 * A cut-scene frame that starts or stops a trail effect on a bone of the parent object. _Load
 * reads the time, life time, active flag, trail index, prefab and bone names and local offset from
 * XML. When active, Execute first reuses an existing fcTrail with the same index under the parent.
 * Otherwise it instantiates the prefab, attaches it to a new child of the bone and caches it, so
 * later calls only re-emit. When inactive, and in EndProcess, every matching trail is switched
 * off.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
// trail.
public class fcFrameTrail : fcFrameEdit, fcFrameBase
{
	// time.
	float _fTime = 0.0f;

	// trail.
	fcTrail _prefab = null;

	// life time.
	float _fLifeTime = 1.0f;

	// active.
	int _active = 1;

	// trail index.
	int _trail_index = -1;

	// prefab name.
	string _prefab_name = string.Empty;

	// bone name.
	string _bone_name = string.Empty;

	// position.
	Vector3 _local_position = Vector3.zero;

	// angle.
	Vector3 _local_angle = Vector4.zero;

	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcFrameTrail(string name, fcXmlNode node):base(name, node)
	{
	}

	//////////////////////////////////////////////////////////////////////
	// 컴포넌트
	//////////////////////////////////////////////////////////////////////
	public float p_fTime { get { return _fTime; } set { _fTime = value; } }		// 시간값 프레임기준.

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
	{
		return null;
	}

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override bool _Load(fcXmlNode node)
	{
		node.GetAttr("Time", ref _fTime);
		node.GetAttr("Life", ref _fLifeTime);
		node.GetAttr("Active", ref _active);
		node.GetAttr("Trail_Index", ref _trail_index);
		node.GetAttr("PrefabName", ref _prefab_name);
		node.GetAttr("BoneName", ref _bone_name);
		node.GetAttr("LocalPosition", ref _local_position);
		node.GetAttr("LocalAngle", ref _local_angle);

		return true;
	}

	//////////////////////////////////////////////////////////////////////
	// 실행.
	//////////////////////////////////////////////////////////////////////
	public void Execute(GameObject parent, float current_time, bool is_visible)
	{
		// Nothing happens until the effect manager reports that it has been created; _Disable
		// checks the same flag.
		if(fcSingleton<fcEffectManager>.Instance._is_create == false)
		{
			return;
		}

		if(_active == 1)
		{
			// 보이지 않으면 밑으로 내린다.
			if(is_visible == false)
			{
				// A hidden frame returns before the cache is touched, so no trail is created or
				// re-emitted while it is invisible.
				return;
			}

			if(_prefab == null)
			{
				// The first trail with a matching index wins and is cached, so later calls skip
				// this search.
				fcTrail[] list = parent.GetComponentsInChildren<fcTrail>();

				foreach(fcTrail tral in list)
				{
					if(tral.p_trail_index == _trail_index)
					{
						_prefab = tral;
						_prefab.EmitTrail(true, _fLifeTime);
						return;
					}
				}

				// 자식 본을 찾는다.
				GameObject bone = fcGameObject.FindChild(parent, _bone_name);
				// 프리팹을 복제해서 가져온다.
				GameObject obj = (bone != null) ? fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(_prefab_name) : null;

				// The prefab is instantiated only when the bone exists. If either is missing, the
				// cache stays null and the next Execute tries again.
				if(bone != null && obj != null)
				{
					// 본하나 만든다.
					GameObject trail = new GameObject("trail_" + _trail_index);
					// The new object, named trail_ plus the index, is parented to the bone and
					// placed at the configured local position and Euler angle, which gives the
					// trail its own anchor under the bone.
					trail.transform.parent = bone.transform;
					trail.transform.localPosition = _local_position;
					trail.transform.localRotation = Quaternion.Euler(_local_angle);

					_prefab = obj.GetComponent<fcTrail>();
					_prefab.SetTrail(_trail_index, trail.transform);
					_prefab.EmitTrail(true, _fLifeTime);
				}
			}
			else
			{
				_prefab.EmitTrail(true, _fLifeTime);
			}
		}
		else
		{
			_Disable(parent);
		}
	}

	//////////////////////////////////////////////////////////////////////
	// 비활성화시킨다.
	//////////////////////////////////////////////////////////////////////
	private void _Disable(GameObject parent)
	{
		if(fcSingleton<fcEffectManager>.Instance._is_create == false)
		{
			return;
		}

		// Stops every child trail with this index, not only the cached one.
		fcTrail[] list = parent.GetComponentsInChildren<fcTrail>();
		foreach(fcTrail tral in list)
		{
			if(tral.p_trail_index == _trail_index)
			{
				tral.EmitTrail(false, 0.0f);
			}
		}
	}

	//////////////////////////////////////////////////////////////////////
	// 끝나고 나서 처리.
	//////////////////////////////////////////////////////////////////////
	public void EndProcess(GameObject parent)
	{
		_Disable(parent);
	}

	//////////////////////////////////////////////////////////////////////
	// preload list.
	//////////////////////////////////////////////////////////////////////
	public System.Collections.Generic.List<string> GetPreloadList()
	{
		if(_active == 1)
		{
			// Only an active frame asks for its prefab to be preloaded; an inactive one returns
			// null.
			return new System.Collections.Generic.List<string>(){ _prefab_name + ".prefab" };
		}
		return null;
	}
}
