/*
 * A modal loading indicator. Showing it spins the bar sprite and starts a timeout. The widget
 * collider added in Awake covers the object. Hiding it fires the one-shot _end_callback. Update
 * counts the timeout down and hides the indicator when it expires. If requested, it also closes
 * the network connection when it is no longer connected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIG_Loading : fcUIGlobal
{
	public const float _CLOSE_UPDATE_TIME = 10.0f;
	
	private UISprite _loading_bar;
	private float _rotate_value;
	private float _update_time;
	private bool _is_net_close;
	/// <summary>
	/// Cleared right after it fires, so each callback runs at most once, on the next hide.
	/// </summary>
	public Callback _end_callback = null;

	public bool p_is_loading { get { return this.gameObject.activeSelf; } }

	private void Awake()
	{
		fcGameObject.FindComponent<UISprite>(gameObject, "Sprite", ref _loading_bar);
		NGUITools.AddWidgetCollider(gameObject);
		gameObject.SetActive(false);
	}

	public void Show(bool show = true, bool net_close = false, float update_time = _CLOSE_UPDATE_TIME)
	{
		gameObject.SetActive(show);

		if (show)
		{
			_update_time = update_time;
			_is_net_close = net_close;
			StopCoroutine("UpdateLoadingBar");
			_rotate_value = 0.0f;
			StartCoroutine("UpdateLoadingBar");
		}
		else
		{
			if (_end_callback != null)
			{
				_end_callback();
				_end_callback = null;
			}

			StopCoroutine("UpdateLoadingBar");
		}
	}

	private void Update()
	{
		if (p_is_loading)
		{
			// The countdown starts from the update_time passed to Show, which defaults to 10
			// seconds.
			_update_time -= fcGlobalObject.p_GlobalObject.p_delta_time;
			if (_update_time < 0)
			{
				Show(false, false, _CLOSE_UPDATE_TIME);

				// Runs only when Show was called with net_close and the connection has dropped.
				// The flag is cleared so this happens once.
				if (_is_net_close && !fcSingleton<fcNetManager>.Instance.IsConnected())
				{
					_is_net_close = false;
					fcSingleton<fcNetManager>.Instance.NetClose(11);
				}
			}
		}
	}

	private IEnumerator UpdateLoadingBar()
	{
		while (true)
		{
			// 200 times the frame delta turns the bar at 200 degrees per second, whatever the
			// frame rate.
			_rotate_value = 200.0f * fcGlobalObject.p_GlobalObject.p_delta_time;
			_loading_bar.transform.Rotate(0, 0, _rotate_value);
			yield return null;
		}
	}
}
