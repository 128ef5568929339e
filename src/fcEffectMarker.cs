/*
 * Marks a transform inside a character as one or more attachment points using a bit mask, and
 * attaches effects from the effect manager to it. Each call passes a mask, and a marker acts only
 * if its own mask shares at least one bit with it. GetMakerPosition scans a character's hierarchy
 * for the first marker that matches.
 */
using UnityEngine;

public class fcEffectMarker : MonoBehaviour {

	/// <summary>
	/// Values are single bits so they can be OR-ed, for example Hand | Weapon = 4 | 16 = 20.
	/// </summary>
	public enum eMarkingPosition {
		eNone	= 0,
		Head	= 1 << 0,
		Spine	= 1 << 1,
		Hand	= 1 << 2,
		Foot	= 1 << 3,
		Weapon	= 1 << 4,		// アウトゲームで使う場合もある
		Top		= 1 << 5,
		Root	= 1 << 6,
	};

	[SerializeField]
	
	private int		_marking_position;
	[SerializeField]
	private float	_marking_scale = 1.0f;

	public float p_marking_scale {
		get {
			return _marking_scale;
		}
	}

	//===================================================
	// マーカー位置かどうかを見る関数
	//===================================================

	public bool IsMarking(int maker_pos) {
		// True when any bit overlaps: a marker set to 20 matches a Hand query (4), while eNone (0)
		// never matches.
		return (_marking_position & maker_pos) != 0;
	}

	//===================================================
	// エフェクトを再生してマーカーにくっ付ける関数
	//===================================================

	public fcEffectObject ExecuteEffectMarker(int maker_pos, string effect_name) {
		if(!IsMarking(maker_pos))
			return null;

		fcEffectObject effect_obj = fcSingleton<fcEffectManager>.Instance.CreateEffect(effect_name, _marking_scale, true);
		if(effect_obj == null)
			return null;

		// The effect is parented to this marker at its local origin with no rotation, and scaled
		// by _marking_scale.
		effect_obj.gameObject.transform.parent = this.transform;
		effect_obj.gameObject.transform.localPosition = Vector3.zero;
		effect_obj.gameObject.transform.localRotation = Quaternion.identity;
		effect_obj.gameObject.transform.localScale = Vector3.one * _marking_scale;

		return effect_obj; 
	}

	public void DestroyEffectMarker(int maker_pos, string effect_name) {
		if(!IsMarking(maker_pos))
			return;

		// Searches this object and its active children, and destroys every effect whose GameObject
		// name equals effect_name.
		fcEffectObject[] effect_objs = this.gameObject.GetComponentsInChildren<fcEffectObject>();
		foreach(fcEffectObject effect_obj in effect_objs) {
			if(effect_obj.name == effect_name)
				fcSingleton<fcEffectManager>.Instance.DestroyEffect(effect_obj);
		}
	}


	/// <summary>
	/// Same attachment as the string overload, but the effect comes from CreateAbnormalEffect for
	/// the given type.
	/// </summary>
	public fcEffectObject ExecuteEffectMarker(int maker_pos, fcE_ABNORMAL_TYPE type) {
		if(!IsMarking(maker_pos))
			return null;

		fcEffectObject effect_obj = fcSingleton<fcEffectManager>.Instance.CreateAbnormalEffect(type, _marking_scale);
		if(effect_obj == null)
			return null;

		effect_obj.gameObject.transform.parent = this.transform;
		effect_obj.gameObject.transform.localPosition = Vector3.zero;
		effect_obj.gameObject.transform.localRotation = Quaternion.identity;
		effect_obj.gameObject.transform.localScale = Vector3.one * _marking_scale;

		return effect_obj; 
	}


	//===================================================
	// マーカーの位置を取得する関数
	//===================================================

	public static Vector3 GetMakerPosition(GameObject character, eMarkingPosition maker_pos) {
		if(character == null)
			return Vector3.zero;

		fcEffectMarker[] markers = character.GetComponentsInChildren<fcEffectMarker>();
		// The first match in hierarchy order wins; a null character or no match returns
		// Vector3.zero.
		foreach(fcEffectMarker marker in markers)
			if(marker.IsMarking((int)maker_pos))
				return marker.transform.position;

		return Vector3.zero;
	}

}
