using System;
using UnityEngine;

/// <summary>
/// The skip button a tutorial shows after the player has been tapping for a while. A click skips
/// the tutorial it belongs to: the tutorial ends as done.
/// </summary>
public class fcUIT_Skip : MonoBehaviour
{
	const string _btn_skip = "Btn_Skip";

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_skip, fcE_SOUND_TYPE.Button);
	}

	public void Show(bool show)
	{
		gameObject.SetActive(show);
	}

	/// <summary>
	/// The skip object itself may be the button.
	/// </summary>
	void OnClick()
	{
		Event_Click(_btn_skip);
	}

	void Event_Click(string name)
	{
		if (name != _btn_skip)
			return;

		fcUITutorial tutorial = GetComponentInParent<fcUITutorial>();
		if (tutorial == null)
			return;

		Show(false);
		fcSingleton<fcTutorialManager>.Instance.EndTutorial(tutorial.p_key);
	}
}
