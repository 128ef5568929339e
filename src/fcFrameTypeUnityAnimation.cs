/*
 * Plays Unity animation clips on a game object by sampling the clip key that applies at
 * current_time. Update picks a key with the same search as the other tracks. _SampleAnimation
 * makes sure that key's clip is loaded and samples it at the time elapsed since that key started;
 * clips are not blended.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
// 애니메이션
public class fcFrameTypeUnityAnimation : fcFrameType
{
	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcFrameTypeUnityAnimation(string name, fcXmlNode node):base(name, node)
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
	private void _SampleAnimation(float current_time, GameObject game_object, fcFrameUnityAnimation frame_unity_anim)
	{
		// This is the seconds elapsed since the key's start: a key at 10 and a time of 12 sample
		// the clip at 2.
		float ratio = current_time - frame_unity_anim.p_fTime;

		// Execute loads the clip on first use, so it must run before p_clip is read.
		frame_unity_anim.Execute(game_object, current_time, true);

		if(frame_unity_anim.p_clip != null)
		{
			frame_unity_anim.p_clip.SampleAnimation(game_object, ratio);
		}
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
		fcFrameUnityAnimation next = null;
		fcFrameUnityAnimation old = null;

		for(int i = 0; i < _listChild.Count; i++)
		{
			fcFrameUnityAnimation unity_anim = _listChild[i] as fcFrameUnityAnimation;
			if(unity_anim == null)
			{
				continue;
			}

			if(current_time < unity_anim.p_fTime)
			{
				idx = i;
				next = unity_anim;
				break;
			}
		}

		fcFrameUnityAnimation first = _listChild[0] as fcFrameUnityAnimation;
		// Before the first key nothing is sampled.
		if(next == first)
		{
			// 갱신할 필요가 없다!
			return false;
		}
		else
		{
			// 처음 위치가 안나오면 마지막으로!
			if(next == null)
			{
				if(current_time > first.p_fTime)
				{
					// Past the last key, the last clip keeps being sampled with a growing elapsed
					// time.
					idx = _listChild.Count - 1;
					next = _listChild[idx] as fcFrameUnityAnimation;
					
					_SampleAnimation(current_time, game_object, next);
					return true;
				}
				else
				{
					idx = 0;
					next = first;

					_SampleAnimation(current_time, game_object, next);
					return true;
				}
			}
		}

		// 이걸로 old 를 찾는다.
		int prev_idx = idx - 1;
		if(prev_idx < 0)
		{
			// 전꺼가 없으니 이전 것 대입~.
			_SampleAnimation(current_time, game_object, next);
			return true;
		}

		old = _listChild[prev_idx] as fcFrameUnityAnimation;
		if(old == next)
		{
			// 갱신필요.
			_SampleAnimation(current_time, game_object, next);
			return true;
		}

		// Between keys the earlier key's clip plays; the next key only marks where it stops.
		_SampleAnimation(current_time, game_object, old);

		return true;
	}
}
