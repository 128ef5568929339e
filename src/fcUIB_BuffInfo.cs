/*
 * Keeps one grid item for each abnormal status on the local hero, keyed by p_abnormal_uid.
 * AddAbnormal refreshes an existing item or creates a new one, RemoveAbnormal destroys one by uid,
 * and UpdateBuff rebuilds all of them from the player hero's abnormal list. Each change asks the
 * grid to reposition. Crowd-control debuffs also drive the battle UI's abnormal popup: shown when
 * their item is created and hidden when it is removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIB_BuffInfo : MonoBehaviour
{
	// --------------------------------------------
	// declaration
	// common
	private UIGrid _buff_table							= null;
	private List< fcUIB_BuffListItem > _bufflist		= new List< fcUIB_BuffListItem >();

	// --------------------------------------------
	// implementation
	private void Awake()
	{
		fcGameObject.FindComponent<UIGrid>( this.gameObject, "List", ref _buff_table );
	}

	public void AddAbnormal( fcAbnormal info )
	{
		if( info == null ) {
			return;
		}
		
		// Lookup by uid, so a repeated report updates the existing item instead of adding a second
		// one.
		fcUIB_BuffListItem buff_item		= _bufflist.Find( item => item.p_info.p_abnormal_uid == info.p_abnormal_uid );

		if( buff_item == null ) {
			// No item is created for an abnormal already flagged removed or without an icon type;
			// an existing item is still updated either way.
			if( info.p_is_remove || info.p_data_abnormal._icon_type == fcE_ABNORMAL_ICON_TYPE.None ) {
				return;
			}

			buff_item						= fcSingleton<fcUIManager>.Instance.CreateUI< fcUIB_BuffListItem >( _buff_table.transform, "buffListItem", true );
			buff_item.SetData( info );

			if( !info.p_is_buff && info.p_data_abnormal._is_crowd_control_abnormal ) {
				// Popup text is the GT_Battle_CC template with {name} replaced by the abnormal
				// type's text and {n} by the time to one decimal, e.g. 4 becomes "4.0".
				string text					= fcSingleton<fcGameText>.Instance.GetText( "GT_" + info.p_data_abnormal._abnormal_type.ToString() );
				fcGameText.Replace( "GT_Battle_CC", "{name}", text ); 
				fcGameText.Replace( "{n}", info.p_time.ToString( "F1" ) );

				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_abnormal_info.Show( true, buff_item.p_icon_name, fcGameText.p_temp_text );
			}

			_bufflist.Add( buff_item );
		}
		else {
			buff_item.SetData( info );
		}
		
		_buff_table.repositionNow				= true;
	}

	public void RemoveAbnormal( ulong uid )
	{
		fcUIB_BuffListItem buff_item		= _bufflist.Find( item => item.p_info.p_abnormal_uid == uid );
		if( buff_item == null ) {
			return;
		}

		if( !buff_item.p_info.p_is_buff && buff_item.p_info.p_data_abnormal._is_crowd_control_abnormal ) {
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_abnormal_info.Show( false, string.Empty, string.Empty );
		}

		// The item is cleaned up with DeleteSet, destroyed and dropped from the list, so a later
		// add with the same uid creates a new one.
		buff_item.DeleteSet();
		GameObject.Destroy( buff_item.gameObject );
		_bufflist.Remove( buff_item );

		_buff_table.repositionNow				= true;
	}

	public void UpdateBuff()
	{
		foreach( fcUIB_BuffListItem item in _bufflist ) {
			if( item != null ) {
				// Items are detached from the grid first, so they leave its children at once even
				// though Destroy takes effect later.
				item.transform.parent		= null;
				GameObject.Destroy( item.gameObject );
			}
		}
		// Re-adding goes through AddAbnormal, so its filters apply again and crowd-control debuffs
		// reopen the popup.
		_bufflist.Clear();

		// 나한테 걸려있는 버프 가져옴
		foreach( fcAbnormal info in fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_abnormal_controller.p_abnormal_list.Values ) {

			AddAbnormal( info );
		}
	}
}
