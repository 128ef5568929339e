/*
 * Runs a chain of automatic avatar rank-up requests. InitAndStart clears the ten result slots,
 * stores the remaining count and the grade, and sends the first request. Each later call to
 * Setting shows the returned item in the next empty slot and sends the next request. SendPacket
 * stops the chain and reveals the OK button and description when the count runs out or fewer than
 * six candidates of the grade remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Auto_Avatar_RankUp : MonoBehaviour
{
	//==========================================================//
	// Define
	//==========================================================//
	#region Define
	private const string				_str_btn_ok				= "Btn_Ok";
	/// <summary>
	/// Number of result slots, named "Slot_1" to "Slot_10".
	/// </summary>
	private const int					_SLOT_MAX				= 10;
	/// <summary>
	/// Items used per request: five materials plus one target.
	/// </summary>
	private const int					_ITEM_COUNT				= 6;
	#endregion


	//==========================================================//
	// Member
	//==========================================================//
	#region Member
	private GameObject					_go_btn_ok				= null;
	private UILabel						_label_desc				= null;

	private int							_able_count				= 0;		// 실행 합성 횟수
	private fcE_ITEM_GRADE				_grade;					// 재료 아이템을 구하기 위한 기준 등급

	private	fcUIM_ItemSlot[]			_item_slots				= new fcUIM_ItemSlot[_SLOT_MAX];
	private	fcUITween[]					_ts_list				= new fcUITween[_SLOT_MAX];
	#endregion


	//==========================================================//
	// Mono Behaviour Function
	//==========================================================//
	#region Mono Behaviour Function
	private void	Awake()
	{
		_go_btn_ok	= fcUIEventButton.EventClick( gameObject, _str_btn_ok, fcE_SOUND_TYPE.Button );
		gameObject.FindComponent<UILabel>( "Desc_Label", ref _label_desc, false );

		for (int i = 0; i < _SLOT_MAX; ++i)
		{
			GameObject slot = gameObject.FindChild( "Slot_" + (i + 1) );
			_item_slots[i]	= fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_ItemSlot>( slot.transform, "UIM_ItemSlot", true );

			// The tween is on the Slot_n object itself. Activating it and playing forward reveals
			// the slot.
			gameObject.FindComponent<fcUITween>( "Slot_" + (i + 1), ref _ts_list[i] );

			slot.SetActive(false);
		}

		ResetUILabel();

		// The OK button and description stay hidden while requests are still running.
		Show_Button(false);
	}
	#endregion


	//==========================================================//
	// Function
	//==========================================================//
	#region Function - UI
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Desc_Label", "GT_Avatar_Auto_Rankup_Desc" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _str_btn_ok, "GT_Confirm" );
	}

	public	void	Show( bool is_show )
	{
		gameObject.SetActive( is_show );
	}

	public	void	InitAndStart( int cnt, fcE_ITEM_GRADE grade )
	{
		for (int i = 0; i < _SLOT_MAX; ++i)
		{
			_item_slots[i].SetItem( null );
			_ts_list[i].gameObject.SetActive( false );
		}

		_able_count	= cnt;
		_grade		= grade;

		SendPacket();

		Show( true );
	}

	public	void	Setting( fcItemInfo item )
	{
		for (int i = 0; i < _SLOT_MAX; ++i)
		{
			// The item goes into the first empty slot. When all ten are full it is not shown, but
			// the next request is still sent.
			if (_item_slots[i].p_item_info == null)
			{
				_ts_list[i].gameObject.SetActive( true );
				_ts_list[i].Forward();

				_item_slots[i].SetItem( item );
				break;
			}
		}

		SendPacket();
	}
	#endregion


	//==========================================================//
	// Function
	//==========================================================//
	#region Function - Packet
	private void	SendPacket()
	{
		List<fcItemInfo>	list	= fcUIM_HeroInfo_View_Smithing_Avatar_RankUp.FindAvatarList( _grade );

		// The stop case shows the button instead of sending another request.
		if (_able_count <= 0 || list.Count < _ITEM_COUNT)
		{
			Show_Button( true );
			return;
		}

		ulong				tmp_uid				= 0UL;
		ulong[]				mtrl_uid			= new ulong[ fcUIM_HeroInfo_View_Smithing_Avatar_RankUp.METERIAL_SLOT_COUNT ];

		// With a list of 8 items, indices 0 to 4 become materials and index 5 becomes the target,
		// while 6 and 7 are not used. The material array must hold at least five entries.
		for (int i = 0; i < _ITEM_COUNT; ++i)
		{
			if (i == _ITEM_COUNT - 1)
				tmp_uid			= list[i].p_uid;
			else
				mtrl_uid[i]		= list[i].p_uid;
		}

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_CostumeGradeUpReq( tmp_uid, mtrl_uid, false, true );

		// Decremented after sending, so a count of cnt allows exactly cnt requests.
		--_able_count;
	}
	#endregion


	//==========================================================//
	// Function
	//==========================================================//
	#region Function
	private void	Event_Click( string event_name )
	{
		// OK only hides the window. The slots are cleared on the next InitAndStart.
		if (event_name == _str_btn_ok)
			Show( false );
	}

	private void	Show_Button( bool is_show )
	{
		_go_btn_ok.SetActive( is_show );
		_label_desc.gameObject.SetActive( is_show );
	}
	#endregion
}
