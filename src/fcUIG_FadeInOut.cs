/*
 * A full-screen fade overlay driven by coroutines that change the BG sprite's alpha. FadeOut
 * raises the alpha from 0 to 1 and then runs the callback. FadeIn lowers it from 1 and then
 * deactivates the object before running its callback. Run chains the two ramps, with the callback
 * firing at full cover between them. RunIn and RunOut each run a single ramp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIG_FadeInOut : fcUIGlobal
{
	private UISprite _bg;
	private float _fade_speed = 2.0f;


	void Awake()
	{
		fcGameObject.FindComponent<UISprite>(gameObject, "BG", ref _bg);
		gameObject.SetActive(false);
	}

	public override void ChangeScene(fcE_UI_TYPE type, int part)
	{
		gameObject.SetActive(false);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Run(float fade_speed, Callback func = null)
	{
		gameObject.SetActive(true);
		// Only half the given speed reaches FadeIn. FadeOutIn first runs FadeOut with no delay,
		// then FadeIn at the halved rate. For example, Run(2) fades back in at 1 alpha per second,
		// which takes about one second.
		StopCoroutine(FadeOutIn(fade_speed * 0.5f, func));
		StartCoroutine(FadeOutIn(fade_speed * 0.5f, func));
	}

	IEnumerator FadeOutIn(float fade_speed, Callback func = null)
	{
		StopCoroutine(FadeIn(fade_speed));
		StopCoroutine(FadeOut(fade_speed));

		yield return StartCoroutine(FadeOut(0, func));

		gameObject.SetActive(true);
		yield return StartCoroutine(FadeIn(fade_speed));
	}

	public void RunIn(Callback func = null)
	{
		RunIn(_fade_speed, func);
	}

	public void RunIn(float fade_speed, Callback func = null)
	{
		gameObject.SetActive(true);
		StopCoroutine(FadeIn(fade_speed));
		StartCoroutine(FadeIn(fade_speed, func));
	}

	IEnumerator FadeIn(float fade_speed, Callback func = null)
	{
		_bg.alpha = 1.0f;

		while (_bg.alpha >= 0.0f)
		{
			// Alpha falls by fade_speed per second until it drops below zero. At the default 2.0
			// this takes about half a second.
			_bg.alpha -= fade_speed * Time.deltaTime;
			yield return null;
		}

		gameObject.SetActive(false);
		if (func != null)
		{
			func();
		}
	}

	public void RunOut(float delay = 0.0f, Callback func = null)
	{
		gameObject.SetActive(true);
		StopCoroutine(FadeOut(delay));
		StartCoroutine(FadeOut(delay, func));
	}

	IEnumerator FadeOut(float delay, Callback func = null)
	{
		_bg.alpha = 0.0f;

		if (delay > 0.0f)
		{
			yield return new WaitForSeconds(delay);
		}

		while (_bg.alpha < 1.0f)
		{
			// The rate comes from the _fade_speed field, not from a parameter. The delay argument
			// only postpones the start of the ramp.
			_bg.alpha += _fade_speed * Time.deltaTime;
			yield return null;
		}

		if (func != null)
		{
			func();
		}
	}
}
