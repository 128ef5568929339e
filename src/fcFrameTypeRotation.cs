/*
 * Drives a game object's local Euler angles from a time-sorted list of rotation keys. Update finds
 * the first key later than current_time and snaps to a key when there is nothing to blend.
 * Otherwise it blends linearly between that key and the one before it.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
// 회전
public class fcFrameTypeRotation : fcFrameType
{
	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcFrameTypeRotation(string name, fcXmlNode node):base(name, node)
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
		fcFrameRotation next = null;
		fcFrameRotation old = null;

		for(int i = 0; i < _listChild.Count; i++)
		{
			fcFrameRotation rotation = _listChild[i] as fcFrameRotation;
			if(rotation == null)
			{
				continue;
			}

			// This first-later search needs keys sorted by time: with keys at 0, 10 and 20 and
			// time 5, the key at 10 becomes next.
			if(current_time < rotation.p_fTime)
			{
				idx = i;
				next = rotation;
				break;
			}
		}

		fcFrameRotation first = _listChild[0] as fcFrameRotation;
		// Before the first key nothing is written and false is returned.
		if(next == first)
		{
			// 갱신할 필요가 없다!
			return false;
		}

		// 처음 위치가 안나오면 마지막으로!
		if(next == null)
		{
			// Past the last key, the last key becomes next; a time equal to the first key's time
			// falls to index 0 and snaps to it.
			if(current_time > first.p_fTime)
			{
				idx = _listChild.Count - 1;
				next = _listChild[idx] as fcFrameRotation;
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
			game_object.transform.localEulerAngles = next._rotation;
			return true;
		}

		old = _listChild[prev_idx] as fcFrameRotation;
		if(old == next)
		{
			// 갱신필요.
			game_object.transform.localEulerAngles = next._rotation;
			return true;
		}

		float distance = next.p_fTime - old.p_fTime;
		float in_distance = current_time - old.p_fTime;

		// With keys at 10 and 20 and time 15 the ratio is 0.5. Past the end the ratio exceeds 1,
		// and Vector3.Lerp clamps it to the last key's angles. The blend works per component on
		// the Euler angles.
		float ratio = in_distance / distance;
		game_object.transform.localEulerAngles = Vector3.Lerp(old._rotation, next._rotation, ratio);

		return true;
	}
}
