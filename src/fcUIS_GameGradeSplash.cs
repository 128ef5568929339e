/*
 * On Awake, sets the Desc child label through the UI manager from a game text key.
 */
using UnityEngine;

public class fcUIS_GameGradeSplash : MonoBehaviour {

	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Desc", "GT_KOREA_GameRatingBoard", true );
	}
}
