/*
 * Drives local position from time-sorted translation keys, with a blend mode for the whole track
 * read from XML. The key search matches the rotation and scale tracks. Between keys it either
 * blends linearly or follows a Catmull-Rom curve through the two keys on each side.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
// 이동
public class fcFrameTypeTranslation : fcFrameType
{
	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcFrameTypeTranslation(string name, fcXmlNode node):base(name, node)
	{
	}

	// 보간하는 방식.
	enum LerpType
	{
		Linear = 0,
		Spline = 1,
	};

	LerpType _lerp_type;

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override bool _Load(fcXmlNode node)
	{
		string strType = string.Empty;
		// LerpType must name an enum member exactly, Linear or Spline, because Enum.Parse here is
		// case-sensitive and throws on other text. Without the attribute, the field keeps Linear,
		// its zero value.
		if(node.GetAttr("LerpType", ref strType) == true)
		{
			_lerp_type = (LerpType)System.Enum.Parse(typeof(LerpType), strType);
		}

		return true;
	}

	//////////////////////////////////////////////////////////////////////
	// 갱신하기!
	//////////////////////////////////////////////////////////////////////
	public override bool Update(float current_time, GameObject game_object)
	{
		if(_listChild.Count == 0)
		{
			return false;
		}

		int idx = -1;
		fcFrameTranslation next = null;
		fcFrameTranslation old = null;

		for(int i = 0; i < _listChild.Count; i++)
		{
			fcFrameTranslation translation = _listChild[i] as fcFrameTranslation;
			if(translation == null)
			{
				continue;
			}

			if(current_time < translation.p_fTime)
			{
				idx = i;
				next = translation;
				break;
			}
		}

		fcFrameTranslation first = _listChild[0] as fcFrameTranslation;
		if(next == first)
		{
			// 갱신할 필요가 없다!
			return false;
		}

		// 처음 위치가 안나오면 마지막으로!
		if(next == null)
		{
			if(current_time > first.p_fTime)
			{
				idx = _listChild.Count - 1;
				next = _listChild[idx] as fcFrameTranslation;
			}
			else
			{
				idx = 0;
				next = first;
			}
		}

		// 이걸로 old 를 찾는다.
		int prev_idx = idx - 1;
		if(prev_idx < 0)
		{
			// 전꺼가 없으니 이전 것 대입~.
			game_object.transform.localPosition = next._position;
			return true;
		}

		old = _listChild[prev_idx] as fcFrameTranslation;
		if(old == next)
		{
			// 갱신필요.
			game_object.transform.localPosition = next._position;
			return true;
		}

		float distance = next.p_fTime - old.p_fTime;
		float in_distance = current_time - old.p_fTime;

		float ratio = in_distance / distance;

		switch(_lerp_type)
		{
		case LerpType.Linear:
			// Vector3.Lerp clamps ratio to the range 0 to 1, so times past the last key hold its
			// position.
			game_object.transform.localPosition = Vector3.Lerp(old._position, next._position, ratio);
			break;

		case LerpType.Spline:
			{
				// The outer neighbours are clamped to the list ends: with next at index 1, the
				// outer previous key becomes index 0, the same key as old.
				int prev_prev_idx = idx - 2;
				if(prev_prev_idx < 0)
				{
					prev_prev_idx = 0;
				}

				fcFrameTranslation prev_prev = _listChild[prev_prev_idx] as fcFrameTranslation;

				int next_next_idx = idx + 1;
				if(next_next_idx >= _listChild.Count)
				{
					next_next_idx = _listChild.Count - 1;
				}

				fcFrameTranslation next_next = _listChild[next_next_idx] as fcFrameTranslation;

				// Past the last key, ratio reaches 1 or more, so the position snaps to next
				// instead of extending the curve.
				if(ratio >= 1.0f)
				{
					game_object.transform.localPosition = next._position;
				}
				else
				{
					// The elapsed time since old and the full gap are passed here, not the ratio.
					game_object.transform.localPosition = Interpolate.CatmullRom(prev_prev._position,
																				old._position, 
																				next._position, 
																				next_next._position, 
																				in_distance,
																				distance);
				}
			}
			break;
		}

		return true;
	}
}
