/*
 * A speech bubble that follows a character. SetData shows a message sized to its text and hides it
 * after three seconds. UpdateUI places the bubble above the character in screen space.
 */
using UnityEngine;

public class fcUIG_SpeechBubble : MonoBehaviour
{
	public fcCharacter _target;
	private UILabel _msg;
	private UISprite _bg;

	private void Awake()
	{
		fcGameObject.FindComponent<UILabel>(gameObject, "Msg", ref _msg);
		fcGameObject.FindComponent<UISprite>(gameObject, "BG", ref _bg);
	}

	public void SetData(fcCharacter target, string msg)
	{
		if (target.m_GameObject == null)
		{
			Hide();
			return;
		}

		gameObject.SetActive(true);

		_target = target;
		_msg.text = msg;

		NGUITools.AddWidgetCollider(_msg.gameObject);
		BoxCollider col = _msg.gameObject.GetComponent<BoxCollider>();
		if (_bg != null)
		{
			// The background is the text's measured size plus 50 pixels on each axis.
			_bg.SetDimensions((int)col.size.x + 50, (int)col.size.y + 50);
		}
		Destroy(col);

		UpdateUI();

		// A pending hide is cancelled first, so each new message restarts the full three seconds.
		CancelInvoke("Hide");
		Invoke("Hide", 3.0f);
	}

	public void UpdateUI()
	{
		// The position is recomputed from the target's current transform on every call.
		if (_target == null || _target.m_GameObject == null)
		{
			return;
		}

		// The anchor point is one unit above the character's height above its position.
		Vector3 v3_WorldPosition = new Vector3(_target.m_GameObject.transform.position.x
											, (_target.m_GameObject.transform.position.y + _target.p_fHeightSize) + 1.0f
											, _target.m_GameObject.transform.position.z);

		transform.position = fcSingleton<fcUIManager>.Instance.GetWP2SP(v3_WorldPosition);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
