/*
 * Shows one abnormal-state tag, an icon with a state label, that several callers can share. Each
 * Show(true) raises a reference count and refreshes the icon and text. Each Show(false) lowers the
 * count, and the tag plays its reverse tween and hides only once the count reaches zero. Clear
 * drops the count to zero and hides the tag.
 */
using UnityEngine;

[AddComponentMenu( "dorlaNix/UI/Battle/fcUIB_AbnormalInfo" )]
public class fcUIB_AbnormalInfo : MonoBehaviour 
{
	fcUITween _tw;
	UITexture _icon;
	UILabel _state;
	UITable _tb;
	/// <summary>
	/// Counts Show(true) calls that no Show(false) has matched yet; the hide branch keeps it from
	/// going below zero.
	/// </summary>
	int _ref_count; // 참조카운트

	#region Awake
	void Awake()
	{
		fcGameObject.FindComponent<fcUITween>( gameObject, "Ani", ref _tw, true );
		fcGameObject.FindComponent<UITexture>( gameObject, "Icon", ref _icon, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "State", ref _state, false );
		fcGameObject.FindComponent<UITable>( gameObject, "table", ref _tb, false );

		// Starts hidden, so the tag appears only after the first Show(true).
		gameObject.SetActive( false );
	}
	#endregion

	//==========================================================================================
	#region Clear
	public void Clear() // 참조 카운트 리셋용
	{
		_ref_count = 0;
		Show( false );
	}
	#endregion

	//==========================================================================================
	#region Show
	public void Show( bool show, string icon_name = "", string state = "" )
	{
		if( show )
		{
			// For example, two Show(true) calls followed by one Show(false) leave the count at 1,
			// and the tag stays visible.
			_ref_count++;
			gameObject.SetActive( true );
			
			fcSingleton<fcUIManager>.Instance.CreateTexture( _icon, icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			_state.text = state;

			_tb.repositionNow = true;


			_tw.Forward(); // 꼬리표 보일때 위젯 컨버팅 에니
		}
		else
		{
			if( --_ref_count == 0 || _ref_count <= 0 ) // 참조 카운트 조건
			{
				// Deactivation waits in the tween callback, so the object stays visible until the
				// reverse animation ends.
				_tw.Reverse( delegate()
				            {
					gameObject.SetActive( false );
				} );

				_ref_count = 0;
			}
		}
	}
	#endregion
}
