/*
 * A cut-scene frame that, when executed, tells the parent's fcCutSceneEditor which scene object to
 * target and how. _Load fills the time, target name, attach flag, move type and rotation flag from
 * XML attributes. Execute looks the target up by name and hands all four settings to SetTarget.
 * The frame has no children, no end step and nothing to preload.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
// target.
public class fcFrameTarget : fcFrameEdit, fcFrameBase
{
	// time.
	float _fTime = 0.0f;

	// target name.
	string _target_name = string.Empty;

	// attach.
	bool _is_attach = true;

	// type.
	fcFrameTargetMoveType _move_type = fcFrameTargetMoveType.TargetToThis;

	// apply rotation.
	bool _apply_rotation = true;

	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcFrameTarget(string name, fcXmlNode node):base(name, node)
	{
	}

	//////////////////////////////////////////////////////////////////////
	// 컴포넌트
	//////////////////////////////////////////////////////////////////////
	public float p_fTime { get { return _fTime; } set { _fTime = value; } }		// 시간값 프레임기준.
	public string p_target_name { get { return _target_name; } }
	public bool p_is_attach { get { return _is_attach; } }
	public fcFrameTargetMoveType p_move_type { get { return _move_type; } }
	public bool p_apply_rotation { get { return _apply_rotation; } }

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
	{
		// This is a leaf frame, so child nodes under it produce nothing.
		return null;
	}

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override bool _Load(fcXmlNode node)
	{
		node.GetAttr("Time", ref _fTime);
		node.GetAttr("TargetName", ref _target_name);
		node.GetAttr("Attach", ref _is_attach);

		int iType = 0;
		// MoveType is stored as an integer and cast to the enum; when the attribute is absent, the
		// TargetToThis default stays.
		if(node.GetAttr("MoveType", ref iType) == true)
		{
			_move_type = (fcFrameTargetMoveType)iType;
		}
		node.GetAttr("ApplyRotation", ref _apply_rotation);

		return true;
	}

	//////////////////////////////////////////////////////////////////////
	// 실행.
	//////////////////////////////////////////////////////////////////////
	public void Execute(GameObject parent, float current_time, bool is_visible)
	{
		// A parent without an fcCutSceneEditor makes this call do nothing.
		fcCutSceneEditor scene_edit = parent.GetComponent<fcCutSceneEditor>();
		if(scene_edit == null)
		{
			return;
		}

		// GameObject.Find searches active objects by name each time the frame runs; if none
		// matches, null is passed to SetTarget.
		scene_edit.SetTarget(GameObject.Find(_target_name), _is_attach, _move_type, _apply_rotation);
	}

	//////////////////////////////////////////////////////////////////////
	// 끝나고 나서 처리.
	//////////////////////////////////////////////////////////////////////
	public void EndProcess(GameObject parent)
	{
		// nothing.
	}

	//////////////////////////////////////////////////////////////////////
	// preload list.
	//////////////////////////////////////////////////////////////////////
	public System.Collections.Generic.List<string> GetPreloadList()
	{
		// Returns an empty list rather than null, since nothing needs loading ahead.
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		return list;
	}
}
