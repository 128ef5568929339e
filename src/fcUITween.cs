/*
 * Plays every NGUI UITweener on this GameObject as one group, forward or in reverse, then calls an
 * optional callback once the first tweener's duration passes in real time. Forward and Reverse
 * share the pending callback, and each cancels the other's wait with StopAllCoroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class fcUITween : MonoBehaviour {
	Callback        _on_finish;

	private float           _duration=0;
    private List<UITweener>  _tw_list = new List<UITweener>();

	public float p_duration {
		get {
			return _duration;
		}
	}

	public bool p_enable {
		set {
            foreach (UITweener tw in _tw_list) {
                tw.enabled = value;
			}
		}
	}

	public bool p_is_end {
		get {
            foreach (UITweener tw in _tw_list) {
                // Counts as ended only when every tweener sits exactly at factor 1; an empty list
                // counts as ended.
                if (tw.tweenFactor != 1.0f) {
                    return false;
                }
            }

            return true;
		}
	}

	void Awake() {
        // ngui 트위너 이용시 
        UITweener[] tw = gameObject.GetComponents<UITweener>();
        if (tw == null || tw.Length == 0)
        {
            return;
        }

        foreach(UITweener tw1 in tw)
        {
            _tw_list.Add(tw1);
        }

        // The first tweener's duration is the wait for the whole group; tweeners that are still
        // running when it expires are snapped to their end.
        _duration = tw[0].duration;
	}

    public T GetTweener<T>() where T : Component
    {
        return this.gameObject.GetComponent<T>();
    }

    public void ResetBeginnig(bool play=false) {
        foreach (UITweener tw in _tw_list)
        {
            tw.ResetToBeginning();
            tw.tweenFactor = 0;

            if (play == true)
            {
                tw.PlayForward();
            }
        }
	}
		
	public void Forward(Callback OnFinished=null)
	{
		// When the object is inactive nothing plays and OnFinished is never called, unlike
		// Reverse.
		if( !gameObject.activeInHierarchy ) {
			return;
		}

	    p_enable = true;

	    ResetBeginnig(true);

		// Stopping earlier waits keeps a replaced callback from firing later.
		StopAllCoroutines();
		_on_finish = OnFinished;
		StartCoroutine(OnFinished_Start());
	}
		
	private IEnumerator OnFinished_Start()
	{
		// 트위너 듀레이션이 끝날때 까지 대기
		yield return StartCoroutine(fcCoroutineUtilities.WaitForRealTime(_duration));

		// 트위너가 끝나지 않았으면 끝낸다
        foreach (UITweener tw in _tw_list)
        {
            // Forces any tweener that is still running to its end state.
            if (tw.tweenFactor != 1.0f)
            {
                tw.tweenFactor = 1.0f;
            }
        }

        // 사이즈 변경 강제 refresh
        gameObject.transform.localScale = gameObject.transform.localScale * 1.0001f; 
        gameObject.transform.localPosition = gameObject.transform.localPosition * 1.0001f; 

		if(_on_finish != null) {
			_on_finish();
			_on_finish = null;
		}
	}


	public void Reverse(Callback OnFinished=null)
	{
		if( !gameObject.activeInHierarchy ) {
			// An inactive object still gets its callback at once, so callers waiting on the close
			// can continue.
			if(OnFinished != null)
				OnFinished();
			return;
		}

		StopAllCoroutines();
		_on_finish = OnFinished;

        foreach (UITweener tw in _tw_list)
        {
            tw.PlayReverse();
        }

		if(gameObject.activeSelf) {
			StartCoroutine(OnFinished_Reverse());
		}
	}

	private IEnumerator OnFinished_Reverse()
	{		
		// 트위너 듀레이션이 끝날때 까지 대기
		yield return StartCoroutine(fcCoroutineUtilities.WaitForRealTime(_duration));

        // 트위너가 끝나지 않았으면 끝낸다
        foreach (UITweener tw in _tw_list)
        {
            // Snaps every tweener back to its start factor after the wait.
            if (tw.tweenFactor != 0.0f)
            {
                tw.tweenFactor = 0.0f;
            }
        }

		if(_on_finish != null) {
			_on_finish ();
			_on_finish = null;
		}
	}
}
