/*
 * Maps incoming item, artifact, costume and item-deck acknowledgement packet types to new
 * game-message objects, and builds and sends the matching request packets. FindPaketMessage is the
 * receive side: each listed type yields a fresh message whose hide-indicator flag is set, and any
 * other type yields null. Each request method fills a packet object from its arguments, serializes
 * it with PacketToByte and hands the bytes to the network manager singleton with the same true and
 * 10f arguments. A few requests first check their input or a game-contents switch and return
 * without sending anything.
 */
using UnityEngine;

////////////////////////////////////////////////////////////
/// 서버 주요 Item 시스템 처리 핸들러 클래스.
/// CS_ITEM
public class fcPacketHandler_Item : fcPacketHandler
{
	public fcPacketHandler_Item(){}

	/// <summary>
	/// Returns a newly created message object for the given acknowledgement type, or null when
	/// eType is not one of the cases below.
	/// </summary>
	public override fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage pGameMessage = null;
		// Starts false, but every case in this switch sets it to true, so in this handler a
		// non-null message always ends up with the flag set.
		bool hide_indicator = false;
		
		switch(eType)
		{
		case fcPacketType.Packet_ItemListAck:				pGameMessage = new fcGM_Packet_ItemListAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_AddItemAck:				pGameMessage = new fcGM_Packet_AddItemAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_AddItemListAck:			pGameMessage = new fcGM_Packet_AddItemListAck();			hide_indicator = true;	break;
		case fcPacketType.Packet_RemoveItemAck:				pGameMessage = new fcGM_Packet_RemoveItemAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_EquipOnAck:				pGameMessage = new fcGM_Packet_EquipOnAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_EquipOffAck:				pGameMessage = new fcGM_Packet_EquipOffAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_SellItemAck:				pGameMessage = new fcGM_Packet_SellItemAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_SellItemMultiAck:			pGameMessage = new fcGM_Packet_SellItemMultiAck();			hide_indicator = true;	break;

		case fcPacketType.Packet_MoveItemPositionAck:		pGameMessage = new fcGM_Packet_MoveItemPositionAck();		hide_indicator = true;	break;
		case fcPacketType.Packet_DismantleAck:				pGameMessage = new fcGM_Packet_DismantleAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_ReinforceAck:				pGameMessage = new fcGM_Packet_ReinforceAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_CombinationItemAck:		pGameMessage = new fcGM_Packet_CombinationItemAck();		hide_indicator = true;	break;
		case fcPacketType.Packet_UpdateStateItemAck:		pGameMessage = new fcGM_Packet_UpdateStateItemAck();		hide_indicator = true;	break;

		case fcPacketType.Packet_CharacterEquipListAck:		pGameMessage = new fcGM_Packet_CharacterEquipListAck();		hide_indicator = true;	break;
		case fcPacketType.Packet_UseItemAck:				pGameMessage = new fcGM_Packet_UseItemAck();				hide_indicator = true;	break;
		case fcPacketType.Packet_ArtifactLevelUpAck:		pGameMessage = new fcGM_Packet_ArtifactLevelUpAck();		hide_indicator = true;	break;
		case fcPacketType.Packet_ArtifactCombinationAck:	pGameMessage = new fcGM_Packet_ArtifactCombinationAck();	hide_indicator = true;	break;
		case fcPacketType.Packet_ArtifactGradeUpAck:		pGameMessage = new fcGM_Packet_ArtifactGradeUpAck();		hide_indicator = true;	break;
		case fcPacketType.Packet_ArtifactTranscendenceAck:	pGameMessage = new fcGM_Packet_ArtifactTranscendenceAck();	hide_indicator = true;	break;
		case fcPacketType.Packet_CombinationConsumableAck:	pGameMessage = new fcGM_Packet_CombinationConsumableAck();	hide_indicator = true;	break;

		// 코스튬 시스템 처리
		case fcPacketType.Packet_CostumeGradeUpAck:			pGameMessage = new fcGM_Packet_CostumeGradeUpAck();		hide_indicator = true;	break;
		case fcPacketType.Packet_CostumeReinforceAck:		pGameMessage = new fcGM_Packet_CostumeReinforceAck();	hide_indicator = true;	break;
		case fcPacketType.Packet_CostumeShapeExchangeAck:	pGameMessage = new fcGM_Packet_CostumeShapeExchangeAck();	hide_indicator = true;	break;
		case fcPacketType.Packet_CostumeOptionExchangeAck:	pGameMessage = new fcGM_Packet_CostumeOptionExchangeAck();	hide_indicator = true;	break;
		
		case fcPacketType.Packet_ItemDeckListAck:			pGameMessage = new fcGM_Packet_ItemDeckListAck();			hide_indicator = true;	break;
		case fcPacketType.Packet_UpdateItemDeckAck:			pGameMessage = new fcGM_Packet_UpdateItemDeckAck();			hide_indicator = true;	break;
		case fcPacketType.Packet_EquipOptionExchangeAck:	pGameMessage = new fcGM_Packet_EquipOptionExchangeAck();	hide_indicator = true;	break;
		}
		
		// Types not matched by the switch leave the message null, so the flag is only written when
		// there is an object to write it on.
		if( pGameMessage != null )
		{
			pGameMessage._hide_indicator = hide_indicator;
		}

		return pGameMessage;
	}

	/// 장착 요청을 보낸다.
	public void Packet_EquipOnReq(ulong unique_no, byte equip_pos, int deck_no)
	{
		// deck_no arrives as an int and is cast to uint below, so a negative value wraps in the
		// default unchecked context; for example -1 is sent as 4294967295.
		fcPacket_EquipOnReq kPacket = new fcPacket_EquipOnReq();
		kPacket.item_no = unique_no;
		kPacket.slot = equip_pos;
		kPacket.deck_no = (uint)deck_no;

		// The matching reply type, Packet_EquipOnAck, is mapped to its message in FindPaketMessage
		// above.
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	
	/// 장착 해제 요청을 보낸다
	public void Packet_EquipOffReq(ulong unique_no, int deck_no)
	{
		fcPacket_EquipOffReq kPacket = new fcPacket_EquipOffReq();
		kPacket.item_no = unique_no;
		// Same int-to-uint deck cast as the equip request, with the same wrap for negative values.
		kPacket.deck_no = (uint)deck_no;

		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	
	/// 판매 요청을 보낸다.
	/// @param count - 판매할 개수
	public void Packet_SellItemReq(ulong unique_no, uint count)
	{
		// While the MatchGameMode contents switch is on, selling is refused: a message box shows
		// the GT_Not_Public_Contents_2 text and no packet is sent.
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode)) {
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Public_Contents_2", fcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}

		fcPacket_SellItemReq kPacket = new fcPacket_SellItemReq();
		kPacket.item_no = unique_no;
		// The requested count goes out as given; the method does no range check of its own, so
		// zero is sent as zero.
		kPacket.item_count = count;
		
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	/// 일괄 판매 요청을 보냅니다.
	public void Packet_SellItemMultiReq()
	{
		// The same MatchGameMode guard as the single sale applies to the bulk sale.
		if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode)) {
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Public_Contents_2", fcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}
		
		// No fields are set on this packet here; it is serialized exactly as constructed.
		fcPacket_SellItemMultiReq kPacket = new fcPacket_SellItemMultiReq();
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	// Multi 판매 2.0
	public void Packet_SellEquipItemMultiReq(ulong[] lst_uid)
	{
		// Unlike the two sale methods above, this one has no MatchGameMode check, and it stores
		// the caller's array reference in the packet rather than copying its elements.
		fcPacket_SellEquipItemMultiReq kPacket = new fcPacket_SellEquipItemMultiReq();
		kPacket.item_no = lst_uid;
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// 분해 요청을 보냅니다.
	public void Packet_DismantleReq(ulong[] item_uid, bool is_auto = false)
	{
		// A null id array returns before any packet is built, so nothing is sent.
		if(item_uid == null) {
			return;
		}

		fcPacket_DismantleReq kPacket = new fcPacket_DismantleReq();
		// Ids are copied one by one into the packet's own item_no array, which must already exist
		// and be at least as long as item_uid or indexing throws; an empty item_uid sends a
		// request with no ids copied.
		for(int i=0; i<item_uid.Length; ++i)
			kPacket.item_no[i] = item_uid[i];
		// The optional is_auto flag, false by default, is sent as auto_combination.
		kPacket.auto_combination = is_auto;
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// 강화 요청을 보냅니다.
	public void Packet_ReinforceReq(ulong item_uid, int cost, int reinforce_count)
	{
		fcPacket_ReinforceReq kPacket = new fcPacket_ReinforceReq();
		kPacket.item_no = item_uid;
		// The caller's cost value is sent in the packet's gold field.
		kPacket.gold = cost;
		kPacket.reinforce_count = reinforce_count;
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// 아이템 장착 리스트 요청
	public void Packet_CharacterEquipListReq(ulong hero_id)
	{
		fcPacket_CharacterEquipListReq kPacket = new fcPacket_CharacterEquipListReq();
		// Only the hero number is sent.
		kPacket.hero_no = hero_id;
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// 아이템 사용.
	public void Packet_UseItemReq(ulong item_no, int param1 = 0, int param2 = 0)
	{
		// 아이템 사용후 연출을 보여줘야 할 경우는 리워드 팝업을 셋팅합니다.
		fcSingleton<fcUIManager>.Instance.p_reward_popup.SetUseItem(item_no);

		// The reward popup is given the item number before this packet is built, so it is set up
		// before the request goes out; param1 and param2 default to 0 and pass through unchanged.
		fcPacket_UseItemReq kPacket = new fcPacket_UseItemReq();
		kPacket.item_no = item_no;
		kPacket.param1 = param1;
		kPacket.param2 = param2;
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	
	/// 아이템 위치 이동
	public void Packet_MoveItemPositionReq(ulong item_no)
	{
		// Only the item number is sent.
		fcPacket_MoveItemPositionReq kPacket = new fcPacket_MoveItemPositionReq();
		kPacket.item_no = item_no;
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// 아이템 조각 합성 요청
	public void Packet_CombinationItemReq(ulong item_uld)
	{
		// The item_uld argument goes into material_item_no, the packet's only field set here.
		fcPacket_CombinationItemReq kPacket = new fcPacket_CombinationItemReq();
		kPacket.material_item_no = item_uld;
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	
	/// 아이템 상태값 변경(판매잠금/교환가능여부) 요청
	public void Packet_ItemUpdateStateReq(ulong item_uld, bool is_lock, bool is_tradable = false)
	{
		// is_tradable defaults to false, so a caller that passes only the lock flag also sends the
		// item as not tradable.
		fcPacket_UpdateStateItemReq kPacket = new fcPacket_UpdateStateItemReq();
		kPacket.item_no = item_uld;
		kPacket.is_lock = is_lock;
		kPacket.is_tradable = is_tradable;
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// Artifact 레벨업(승급) 요청
	public void Packet_ArtifactLevelUpReq(ulong item_no, ulong[] lst_materials, int cost)
	{
		fcPacket_ArtifactLevelUpReq kPacket = new fcPacket_ArtifactLevelUpReq();
		kPacket.item_no = item_no;
		
		// Materials are copied element by element into the packet's existing material_item_no
		// array, which must be at least as long as lst_materials; a null lst_materials throws here
		// because there is no null check.
		for(int i=0; i<lst_materials.Length; ++i)
			kPacket.material_item_no[i] = lst_materials[i];
		
		// The cost argument is sent as request_consume.
		kPacket.request_consume = cost;
		
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	
	/// Artifact 조합(진화) 요청
	public void Packet_ArtifactCombinationReq(ulong item_no, ulong material_no)
	{
		fcPacket_ArtifactCombinationReq kPacket = new fcPacket_ArtifactCombinationReq();
		// item_no is sent as the first item and material_no as the second.
		kPacket.first_item_no = item_no;
		kPacket.second_item_no = material_no;
		
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// Artifact 등급업 요청
	public void Packet_ArtifactGradeUpReq(ulong item_no, ulong material_no)
	{
		fcPacket_ArtifactGradeUpReq kPacket = new fcPacket_ArtifactGradeUpReq();
		// item_no is the main item and material_no the material.
		kPacket.main_item_no = item_no;
		kPacket.material_item_no = material_no;
		
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	/// Artifact 초월 요청
	public void Packet_ArtifactTranscendenceReq(ulong item_no, ulong material_no)
	{
		fcPacket_ArtifactTranscendenceReq kPacket = new fcPacket_ArtifactTranscendenceReq();
		// Same main/material field layout as the grade-up request above.
		kPacket.main_item_no = item_no;
		kPacket.material_item_no = material_no;
		
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	/// Item 연성 요청
	public void Packet_CombinationConsumableReq(int combination_key, int count)
	{
		// A count of zero or less returns without sending; for example count 0 sends nothing,
		// while count 3 passes this check.
		if(count<=0)
			return;

		// A combination key of zero also returns without sending, so a request needs a non-zero
		// key and a positive count.
		if(combination_key==0)
			return;
			
		fcPacket_CombinationConsumableReq kPacket = new fcPacket_CombinationConsumableReq();
		kPacket.combination_key = combination_key;
		kPacket.combination_count = count;		
		
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	// 코스튬 강화 요청.
	public void Packet_CostumeReinforceReq(ulong main_uid, ulong material_uid)
	{
		// main_uid is the costume being reinforced and material_uid the material.
		fcPacket_CostumeReinforceReq kPacket = new fcPacket_CostumeReinforceReq();
		kPacket.main_item_no = main_uid;
		kPacket.material_item_no = material_uid;
		
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);	
	}
	// 코스튬 승급 요청.
	public void Packet_CostumeGradeUpReq(ulong item_no, ulong[] material_no, bool is_keep, bool is_auto = false)
	{
		fcPacket_CostumeGradeUpReq kPacket = new fcPacket_CostumeGradeUpReq();
		kPacket.main_item_no = item_no;
		// The material array reference is assigned directly here, unlike the dismantle and
		// artifact level-up requests, which copy ids into the packet's own array; is_keep is sent
		// as original.
		kPacket.material_item_no = material_no;
		kPacket.original = is_keep;
		kPacket.auto_combination	= is_auto;
		
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	// 코스튬 외형 교체.
	public void Packet_CostumeShapeExchangeReq(ulong item_no, ulong material_no)
	{
		fcPacket_CostumeShapeExchangeReq kPacket = new fcPacket_CostumeShapeExchangeReq();
		// item_no is the main item and material_no the material.
		kPacket.main_item_no = item_no;
		kPacket.material_item_no = material_no;

		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}
	// 코스튬 옵션 교체.
	public void Packet_CostumeOptionExchangeReq(ulong item_no, ulong material_no)
	{
		fcPacket_CostumeOptionExchangeReq kPacket = new fcPacket_CostumeOptionExchangeReq();
		// Same main/material layout as the shape exchange.
		kPacket.main_item_no = item_no;
		kPacket.material_item_no = material_no;

		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	// 아이템 덱 업데이트 하기
	public void Packet_UpdateItemDeckReq(ulong hero_no, fcE_ITEM_DECK_TYPE deck_type)
	{
		fcPacket_UpdateItemDeckReq kPacket = new fcPacket_UpdateItemDeckReq();
		kPacket.hero_no = hero_no;
		// The deck type enum is narrowed to a byte for the packet.
		kPacket.deck_type = (byte)deck_type;

		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

	// 장비 옵션 이전 요청.
	public void Packet_EquipOptionExchangeReq(ulong main_item_no, ulong material_item_no)
	{
		fcPacket_EquipOptionExchangeReq kPacket = new fcPacket_EquipOptionExchangeReq();
		kPacket.main_item_no = main_item_no;
		kPacket.material_item_no = material_item_no;
		
		// The main and material item numbers are sent unchanged.
		fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true, 10f);
	}

}
