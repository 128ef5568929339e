/*
 * Runs automatic equipment dismantling in batches and adds up the rewards. InitAndStart clears the
 * totals, stores the count and the grade, and sends the first request. Each Setting call adds the
 * returned reward keys and counts into the totals and triggers the next request. When the count
 * runs out or no equipment of the grade is left, SendPacket hands the totals to the smithing
 * result UI and hides this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Auto_Equip_Dismantle : MonoBehaviour
{
	//==========================================================//
	// Member
	//==========================================================//
	#region Member
	private int							_able_count;		// 실행 합성 횟수
	private fcE_ITEM_GRADE				_grade;				// 재료 아이템을 구하기 위한 기준 등급

	/// <summary>
	/// Maps each reward key to its summed count. For example, Setting([10, 11], [2, 1]) followed by
	/// Setting([10], [3]) leaves 10 → 5 and 11 → 1.
	/// </summary>
	private Dictionary<int, int>		_decompose_reward	= new Dictionary<int, int>();
	#endregion


	//==========================================================//
	// Mono Behaviour Function
	//==========================================================//
	#region Mono Behaviour Function
	private void	Awake()
	{
		
	}
	#endregion


	//==========================================================//
	// Function
	//==========================================================//
	#region Function - UI
	public	void	Show( bool is_show )
	{
		gameObject.SetActive( is_show );
	}

	public	void	InitAndStart( int cnt, fcE_ITEM_GRADE grade )
	{
		_decompose_reward.Clear();

		_able_count	= cnt;
		_grade		= grade;

		SendPacket();

		Show( true );
	}

	public	void	Setting( List<int> key_list, List<int> cnt_list )
	{
		// key_list and cnt_list are parallel, so cnt_list needs at least as many entries as
		// key_list.
		for (int i = 0; i < key_list.Count; ++i)
		{
			if (_decompose_reward.ContainsKey( key_list[i] ) == true)
				_decompose_reward[key_list[i]] += cnt_list[i];
			else
				_decompose_reward.Add( key_list[i], cnt_list[i] );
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
		List<fcItemInfo>	list	= fcUIM_HeroInfo_View_Smithing_Dismantle.FindEquipList( _grade );

		// Results are reported even when nothing was dismantled, in which case empty lists are
		// passed.
		if (_able_count <= 0 || list.Count == 0)
		{
			fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Show_Dismantle();

			List<int>		draw_keys	= new List<int>();
			List<int>		draw_cnts	= new List<int>();

			// Keys and counts are copied into parallel lists in the dictionary's enumeration
			// order.
			foreach (var it in _decompose_reward)
			{
				draw_keys.Add( it.Key );
				draw_cnts.Add( it.Value );
			}

			fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Result_Dismantle( draw_keys, draw_cnts );
			fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Show_Dismantle_MessageBox();

			Show( false );
			return;
		}

		List<ulong>			mtrl_uid	= new List<ulong>();

		// At most TAGET_SLOT_COUNT items are taken from the start of the list. A shorter list
		// sends all of its items.
		for (int i = 0; i < fcUIM_HeroInfo_View_Smithing_Dismantle.TAGET_SLOT_COUNT; ++i)
		{
			if (i < list.Count)
				mtrl_uid.Add( list[i].p_uid );
		}

		// Decremented before the request is sent, so a count of cnt allows exactly cnt requests.
		--_able_count;
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_DismantleReq( mtrl_uid.ToArray(), true );
	}
	#endregion
}
