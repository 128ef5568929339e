/*
 * A component that parses its serialized XML text into a mix-animation tree in Awake and answers
 * lookups by mix name.
 */
using UnityEngine;
using System.Collections.Generic; 

/// <summary>
/// 텍스트를 data로 변환해서
/// </summary>
public class fcMixAnimationData : MonoBehaviour
{
	// 시키는게 아니다.
	[HideInInspector]
	public string _xml_data = string.Empty;

	// 믹스 애니메이션.
	fcMixAnimationRoot _mix_anim = new fcMixAnimationRoot();

	void Awake()
	{
		_mix_anim.LoadXml(_xml_data);
	}

	//////////////////////////////////////////////////////////////////////
	// 조합된 애니메이션을 찾는다.
	//////////////////////////////////////////////////////////////////////
	public System.Collections.Generic.List<KeyValuePair<string, float>> FindMixAnimation(string find_name)
	{
		fcFrameEdit child = _mix_anim.GetChild(find_name);

		if(child == null)
		{
			// A missing name gives a new empty list. A found one returns the stored key list
			// itself, so changes made by the caller show up in later lookups.
			return new List<KeyValuePair<string, float>>();
		}

		fcMixAniamtionInfo mix_info = child as fcMixAniamtionInfo;
		return mix_info.p_anim_order_key;
	}
}
