using System;
using UnityEngine;

/// <summary>
/// The description box next to a tutorial tip: one label with the tip's text.
/// </summary>
public class fcUIT_Desc : MonoBehaviour
{
	/// <summary>
	/// text is a game text key.
	/// </summary>
	public void SetText(string text)
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, text);
	}
}
