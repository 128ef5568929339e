/*
 * Runs the resurrection countdown panel. Showing it starts a coroutine that fills a progress bar
 * from 0 to 1 over the respawn time. That time comes from the guild match setting in guild matches
 * and from the deathmatch setting in every other mission type.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu( "dorlaNix/UI/Battle/fcUIB_ResurrectionUI" )]
public class fcUIB_ResurrectionUI : MonoBehaviour 
{
	UIProgressBar _bar;
	
	#region Awake
	void Awake()
	{
		fcGameObject.FindComponent<UIProgressBar>( gameObject, "Progress", ref _bar, false );
		ResetUILabel();
	}
	#endregion

	//==========================================================================================
	#region ResetUILabel
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title", "GT_Resurrection_Tile", true );
	}
	#endregion
	
	//==========================================================================================
	#region show
	public void Show( bool show )
	{
		gameObject.SetActive( show );
		
		if( show )
		{
			StopCoroutine( UpdateProgress() );
			StartCoroutine( UpdateProgress() );
		}
	}

	IEnumerator UpdateProgress()
	{
		float time = 0.0f;

		float resurrection_time = 0.0f;
		if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch )
		{
			resurrection_time = fcSingleton<fcDataManager>.Instance._other_data._guildmatch_resurrection_time;
		}
		else
		{
			resurrection_time = fcSingleton<fcDataManager>.Instance._other_data._deathmatch_resurrection_time;
		}

		// With a 5-second time, the bar reads about 0.5 after 2.5 seconds. If the time is 0, the
		// loop never runs and the bar jumps straight to 1.
		while( time < resurrection_time )
		{
			time += Time.deltaTime;
			_bar.value = time / resurrection_time;
			yield return null;
		}

		// Sets exactly 1, since the last frame's time usually overshoots the target.
		_bar.value = 1.0f;
	}
	#endregion
}
