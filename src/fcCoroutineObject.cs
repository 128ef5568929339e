/*
 * Calls a Callback once after a delay, or again and again at a fixed interval after a first delay,
 * waiting each time through fcCoroutineUtilities.WaitForRealTime. Each Set method records the
 * callback's method in _cb_name and starts its coroutine, and the one-shot coroutine destroys this
 * component after the callback runs.
 */
using System.Collections;
using UnityEngine;

public class fcCoroutineObject : MonoBehaviour {
	public string _cb_name = string.Empty;

	public fcCoroutineObject()
	{

	}

	public void SetCoroutine(float delay, Callback cb) {
		_cb_name = cb.Method.ToString();
		StartCoroutine( C_Start( delay, cb));
	}

	public void SetCoroutineRepeat(float delay, float repeat_time, Callback cb) {
		_cb_name = cb.Method.ToString();
		StartCoroutine(C_Repeat(delay, repeat_time, cb));
	}

	IEnumerator C_Start(float delay, Callback cb) {
		yield return StartCoroutine( fcCoroutineUtilities.WaitForRealTime( delay ) );
		if (cb != null) {
			cb();
			// delete
			Destroy( this );
		}
	}

	IEnumerator C_Repeat(float delay, float repeat_time, Callback cb) {
		yield return StartCoroutine( fcCoroutineUtilities.WaitForRealTime( delay ) );
		// Nothing in the loop ends it, so repeating stops only when the coroutine is stopped, this
		// component is destroyed or its object is deactivated.
		while( true ) {
			if (cb != null) {
				cb();
			}
			yield return StartCoroutine( fcCoroutineUtilities.WaitForRealTime( repeat_time ) );
		}
	}
}
