/*
 * Builds and updates the list of hero slots in the selection scene. Init clears the grid and adds,
 * in order, the hero in play (marked, selected and asked for its equipment), every other hero, one
 * empty slot per unused slot, and a paid slot only when there are no free slots and the slot count
 * is below the maximum. The other methods walk the grid's children to select a hero, refresh the
 * leader markers, or refresh the hero marked as in use.
 */
using UnityEngine;

public class fcUIM_SelectHero_ScrollView : fcUIScrollView
{

	#region UIScrollView

	// Init
	override public void Init()
	{
		// @ Clear Item
		DeleteItemAll();

		fcUIM_SelectHero_Slot_Item item;
		string slot_name = "HeroSlot";

		// Looks up the hero in play by its unique id, so the hero list order does not decide which
		// slot comes first.
		fcHeroSimpleInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid);

		if( info != null )
		{
			item = AddItem<fcUIM_SelectHero_Slot_Item>(slot_name);
			// Marks the hero as the one in play, which the slot shows with its "Select" sprite.
			info._reader = true;

			item.SetData(info, false);
			fcSingleton<fcUIManager>.Instance.p_select_hero_ui.select_hero = info;
			item.Select();
			item.EquipItemListReq();
		}

		// @ Make Info
		foreach(fcHeroSimpleInfo slotInfo in fcSingleton<fcPlayerInfo>.Instance.p_hero_list)
		{

			// Skipped here because it was already added first.
			if(slotInfo._no == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid)
				continue;

			item = AddItem<fcUIM_SelectHero_Slot_Item>(slot_name);
			item.SetData(slotInfo, false);
		}

		// @ Add Empty Slot
		bool close_slot = false;
		// With 2 heroes and 4 slots, two empty slots are added and no paid slot follows.
		if(fcSingleton<fcPlayerInfo>.Instance.p_hero_list.Count < fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_slot_count)
		{
			for(int i = 0; i < (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_slot_count - fcSingleton<fcPlayerInfo>.Instance.p_hero_list.Count);++i)
			{
				item = AddItem<fcUIM_SelectHero_Slot_Item>(slot_name);
				item.SetData(null, false);

				close_slot = true;
			}
		}

		// @ Add Cash Empty Slot
		if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_slot_count < fcSingleton<fcDataManager>.Instance._other_data._max_hero_slot
			&& !close_slot)
		{
			item = AddItem<fcUIM_SelectHero_Slot_Item>(slot_name);
			item.SetData(null, true);
		}

		// 빈 Slot 시작 및 마지막 좌표 센터 기본
		if( fcSingleton<fcPlayerInfo>.Instance.p_hero_list.Count+1 >= 4 )
			AfterDo(UIWidget.Pivot.Top);
		else
			AfterDo( UIWidget.Pivot.Center );
	}

	// SelectHero
	public void SelectHero( ulong no )
	{
		// @ Select Item
		int i = 0;
		// Selects only the first slot whose hero number matches, turning its toggle on and showing
		// the hero.
		foreach( Transform item in _go_grid.transform)
		{
			fcUIM_SelectHero_Slot_Item slot_item = item.gameObject.GetComponent<fcUIM_SelectHero_Slot_Item>();
			if( slot_item != null && slot_item.p_data != null && slot_item.p_data._no == no)
			{
				UIToggle toggle = item.gameObject.GetComponent<UIToggle>();
				toggle.value = true;

				slot_item.Select();

				break;
			}
			++i;
		}
	}
	
	// 스크롤이 리셋이 되므로 Hero 리프래쉬는 따로 한다
	public void SelectLeaderHero()
	{
		// Every filled slot rechecks whether it holds the leader. Empty slots are skipped.
		foreach( Transform item in _go_grid.transform)
		{			
			fcUIM_SelectHero_Slot_Item slot_item = item.gameObject.GetComponent<fcUIM_SelectHero_Slot_Item>();
			if( slot_item == null || slot_item.p_data == null)
			{
				continue;
			}
			
			slot_item.SetLeaderHero();
		}
	}

	public void SelectChangeHeroInfo( fcHeroSimpleInfo info )
	{
		foreach( Transform item in _go_grid.transform)
		{
			fcUIM_SelectHero_Slot_Item slot_item = item.gameObject.GetComponent<fcUIM_SelectHero_Slot_Item>();
			// Only the slot showing the in-use marker is refreshed with the new info and selected
			// again.
			if( slot_item != null && slot_item.p_data != null && slot_item.p_using_hero == true )
			{
				slot_item.ChangeHeroInfo( info );
			}
		}
	}
	#endregion
}
