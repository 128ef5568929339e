/*
 * Handles NGUI click messages by searching this object's parents for an fcUIScrollView.
 */
using UnityEngine;

public class fcUICenterOnClick : MonoBehaviour
{
	public fcUICenterOnClick()
	{

	}

	void OnClick()
	{
		fcUIScrollView scroll = NGUITools.FindInParents<fcUIScrollView >(gameObject);
		if (scroll != null)
		{
		}
	}
}
