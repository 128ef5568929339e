/*
 * Drives local scale from time-sorted scale keys, using the same key search as the rotation track.
 * Nothing is written before the first key, the scale snaps to a key when there is no previous key,
 * and otherwise it blends linearly between the previous and the next key.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
// 크기
public class fcFrameTypeScale : fcFrameType
{
	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcFrameTypeScale(string name, fcXmlNode node):base(name, node)
	{
	}

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override bool _Load(fcXmlNode node)
	{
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
		fcFrameScale next = null;
		fcFrameScale old = null;

		for(int i = 0; i < _listChild.Count; i++)
		{
			fcFrameScale scale = _listChild[i] as fcFrameScale;
			if(scale == null)
			{
				continue;
			}

			if(current_time < scale.p_fTime)
			{
				idx = i;
				next = scale;
				break;
			}
		}

		fcFrameScale first = _listChild[0] as fcFrameScale;
		// A time before the first key leaves the scale untouched.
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
				next = _listChild[idx] as fcFrameScale;
			}
			else
			{
				idx = 0;
				next = first;
			}
		}

		// 이걸로 old 를 찾는다.
		int prev_idx = idx - 1;
		// The snap branches return true; the blended branch below returns false.
		if(prev_idx < 0)
		{
			// 전꺼가 없으니 이전 것 대입~.
			game_object.transform.localScale = next._scale;
			return true;
		}

		old = _listChild[prev_idx] as fcFrameScale;
		if(old == next)
		{
			// 갱신필요.
			game_object.transform.localScale = next._scale;
			return true;
		}

		float distance = next.p_fTime - old.p_fTime;
		float in_distance = current_time - old.p_fTime;

		// ratio is the time since the previous key over the gap to the next, so keys at 0 and 4
		// with time 1 give a quarter of the way. Vector3.Lerp clamps ratio, so times past the last
		// key hold the last scale.
		float ratio = in_distance / distance;
		game_object.transform.localScale = Vector3.Lerp(old._scale, next._scale, ratio);

		return false;
	}
}
