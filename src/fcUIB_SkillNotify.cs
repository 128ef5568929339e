/*
 * Shows a short-lived marker above a character. SetData shows it, tweens it in, and schedules
 * Remove after 1 second. Remove plays the tween back, then clears the target, hides the object and
 * returns its index to the skill notify manager. UpdateUI keeps it 0.5 units above the target's
 * height.
 */
using UnityEngine;

[AddComponentMenu( "dorlaNix/UI/Battle/fcUIB_SkillNotify" )]
public class fcUIB_SkillNotify : fcUIInstant 
{
	fcCharacter  _target;
	fcUITween _tw;
	
	#region Awake
	void Awake()
	{
		fcGameObject.FindComponent<fcUITween>( gameObject, "Sprite", ref _tw, true );
	}
	#endregion

	//==========================================================================================
	#region UpdateUI
	public override void UpdateUI()
	{
		if( _target == null ) return;
		
		Vector3 v = new Vector3( _target.p_Position.x, _target.p_Position.y + _target.p_fHeightSize + 0.5f, _target.p_Position.z );
		
		transform.position = fcSingleton<fcUIManager>.Instance.GetWP2SP( v );
	}
	#endregion

	//==========================================================================================
	#region data
	public override void SetData( object data )
	{
		_target = ( data as fcCharacter );
		// Null or non-character data clears the marker instead of showing it.
		if( _target == null )
		{
			Clear();
			return;
		}
		
		gameObject.SetActive( true );
		
		_tw.Forward();
		// Remove is invoked by name one second later, so it must keep that exact method name.
		Invoke( "Remove", 1.0f );
	}
	#endregion

	//==========================================================================================
	#region Remove
	void Remove()
	{
		// Cleanup runs only in the reverse-tween callback, so the slot is not released until the
		// animation ends.
		_tw.Reverse( delegate()
		            {
			_target = null;
			gameObject.SetActive( false );
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_skill_notify_mgr.Delete( p_index );
		} );
	}
	#endregion
}
