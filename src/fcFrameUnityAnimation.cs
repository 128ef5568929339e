/*
 * A time key that names an animation clip. _Load reads its time and file name from XML. Execute
 * loads the clip through the resource manager on first use and keeps it for p_clip. GetPreloadList
 * reports the same .anim path so the clip can be loaded ahead.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
// unity animation.
public class fcFrameUnityAnimation : fcFrameEdit, fcFrameBase
{
	// time.
	float _fTime = 0.0f;

	// animation clip.
	AnimationClip _clip = null;

	// clip name.
	string _clip_name = string.Empty;

	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcFrameUnityAnimation(string name, fcXmlNode node):base(name, node)
	{
	}

	//////////////////////////////////////////////////////////////////////
	// 컴포넌트
	//////////////////////////////////////////////////////////////////////
	public float p_fTime { get { return _fTime; } set { _fTime = value; } }		// 시간값 프레임기준.
	/// <summary>
	/// Null until Execute has loaded the clip.
	/// </summary>
	public AnimationClip p_clip { get { return _clip; } }

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
	{
		// This is a leaf key, so child nodes produce nothing.
		return null;
	}

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override bool _Load(fcXmlNode node)
	{
		node.GetAttr("Time", ref _fTime);
		node.GetAttr("FileName", ref _clip_name);

		return true;
	}

	//////////////////////////////////////////////////////////////////////
	// 실행.
	//////////////////////////////////////////////////////////////////////
	public void Execute(GameObject parent, float current_time, bool is_visible)
	{
		if(_clip == null)
		{
			// An empty name never loads. The result is cast with as, so an asset that is not an
			// AnimationClip leaves the field null, and the load is tried again on the next call.
			if(_clip_name.Length > 0)
			{
				_clip = fcSingleton<fcResourceManager>.Instance.Load(_clip_name + ".anim") as AnimationClip;
			}
		}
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
		// The name is always listed, with .anim appended, matching the path that Execute loads.
		return new System.Collections.Generic.List<string>(){ _clip_name + ".anim" };
	}
}
