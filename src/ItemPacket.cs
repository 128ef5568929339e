/*
 * Applies the server's replies to item actions: item use, artifact level-up, combination, grade-up
 * and transcendence, alchemy, costume reinforce, grade-up and shape or option swaps, and item-deck
 * changes. Each class derives from fcGameMessage and can be filled in one of two ways: SetData
 * decodes the raw bytes through the matching packet type's ByteToPacket, or a parameterised
 * constructor takes the values directly. Update then writes the result into the shared
 * fcPlayerInfo state and drives fcUIManager screens. Whenever a changed item is equipped, the hero
 * is re-initialised, and most handlers end by refreshing the item slots. Every Update shown
 * returns false.
 */
using UnityEngine;

/// <summary>
/// Holds the reward and the reason for an item-use reply. The reason decides whether Update shows
/// the buddy reward effect or the general reward popup.
/// </summary>
public class fcGM_Packet_UseItemAck : fcGameMessage
{
    fcRewardData _reward_data;
    fcE_CHANGE_ITEM_REASON _reason;

    public fcGM_Packet_UseItemAck() : base()
    {

    }

    public fcGM_Packet_UseItemAck(fcRewardData reward_data , fcE_CHANGE_ITEM_REASON reason) : base()
    {
        _reward_data = reward_data;
        _reason = reason;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_UseItemAck data = new fcPacket_UseItemAck();
        data.ByteToPacket(pData);

        // The packet's attach fields are cast into the reward type, key and count. The value and
        // the count are narrowed to int here.
        _reward_data = new fcRewardData((fcE_REWARD_TYPE)data.attach_type, (int)data.attach_value, (int)data.attach_cnt);
        _reason = (fcE_CHANGE_ITEM_REASON)data.reason;
    }

    public override bool Update()
    {
        // For a buddy reward, the friend label is refreshed first, then the current BuddyPoint
        // stack is read and passed to the effect. If the player has no BuddyPoint item, bp_count
        // stays 0.
        if (_reason == fcE_CHANGE_ITEM_REASON.ADD_BUDDY_REWARD)
        {
            int bp_count = 0;
            fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.UpdateUILabel();

            fcItemInfo bp_info = fcSingleton<fcPlayerInfo>.Instance.FindItem(fcE_ITEM_GAMEPOINT_TYPE.BuddyPoint);

            if (bp_info != null)
            {
                bp_count = (int)bp_info._stack_count;
            }

            fcSingleton<fcUIManager>.Instance.p_friend_ui.p_part_gamefriend.p_reward.ShowEffect(_reward_data, bp_count);
        }
        else
        {
            // Every other reason shows the general reward popup and then hides the select box if
            // it is currently shown.
            fcSingleton<fcUIManager>.Instance.p_reward_popup.Show(_reward_data);

            if( fcSingleton<fcUIManager>.Instance.p_select_box.p_is_show == true )
            {
                fcSingleton<fcUIManager>.Instance.p_select_box.Show( false );
            }
        }
        return false;
    }
}

/// <summary>
/// Carries the item uid, new level and experience from an artifact level-up reply.
/// </summary>
public class fcGM_Packet_ArtifactLevelUpAck : fcGameMessage
{
    ulong _item_uid;
    byte _level;
    uint _exp;

    public fcGM_Packet_ArtifactLevelUpAck() : base()
    {

    }

    public fcGM_Packet_ArtifactLevelUpAck( ulong uid , byte level ,uint exp ) : base()
    {
        _item_uid = uid;
        _level = level;
        _exp = exp;       
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ArtifactLevelUpAck data = new fcPacket_ArtifactLevelUpAck();
        data.ByteToPacket(pData);

        _item_uid = data.item_no;
        // ret_level is cast to byte, so a value above 255 would wrap around.
        _level = (byte)data.ret_level;
        _exp = data.ret_exp;
    }

    public override bool Update()
    {
        // The result callback gets the new level and experience as arguments. It runs before the
        // stored item is updated below, so it does not depend on the item already holding the new
        // values.
        if(fcSingleton<fcUIManager>.Instance.p_smithing_ui != null )
        {
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Reinforce_Artifact_Start(_item_uid, _level, _exp);
        }

        // A uid of 0 skips the item lookup and the hero refresh, but the item slots are still
        // updated.
        if(_item_uid != 0)
        {
            fcItemInfo sItemInfo = fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_uid);
            if(sItemInfo != null )
            {
                sItemInfo.SetArtifact_LevelUp(_level, _exp);
            }

            // Equipped items force a hero re-init so that derived stats pick up the new level.
            if( sItemInfo != null && sItemInfo.p_list_type == fcItemManager.eListType.equip )
            {
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();
            }
        }
        
        fcSingleton<fcUIManager>.Instance.UpdateItemSlot();

        return false;
    }
}

/// <summary>
/// Carries only the uid of the item produced by combination. Update looks that item up and passes
/// its data key to the result UI.
/// </summary>
public class fcGM_Packet_ArtifactCombinationAck : fcGameMessage
{
    ulong _item_uid;

    public fcGM_Packet_ArtifactCombinationAck() : base()
    {

    }

    public fcGM_Packet_ArtifactCombinationAck(ulong uid) : base()
    {
        _item_uid = uid;                
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ArtifactCombinationAck data = new fcPacket_ArtifactCombinationAck();
        data.ByteToPacket(pData);

        _item_uid = data.new_item_no;
    }

    public override bool Update()
    {
        // If the uid is 0 or the item is not in the inventory, no result callback runs, but the
        // slots are still refreshed.
        if(_item_uid != 0)
        {
            fcItemInfo sItemInfo = fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_uid);
            
            if ( sItemInfo != null )
            {
                fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Combination_Artifact_Start( sItemInfo.p_data._key  );
            }       
        }

        fcSingleton<fcUIManager>.Instance.UpdateItemSlot();

        return false;        
    }
}

/// <summary>
/// Stores the upgraded item object itself, plus the uid it replaced in the item deck.
/// </summary>
public class fcGM_Packet_ArtifactGradeUpAck : fcGameMessage
{
    fcItemInfo _taget_item;
    ulong _old_uid;

    public fcGM_Packet_ArtifactGradeUpAck() : base()
    {

    }

    public fcGM_Packet_ArtifactGradeUpAck(ulong uid ) : base()
    {        
        // In this local path the grade-up is applied to the item during construction. SetData only
        // looks the item up and does not call SetArtifact_GradeUp.
        _taget_item = fcSingleton<fcPlayerInfo>.Instance.FindItem(uid);
        _taget_item.SetArtifact_GradeUp();
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ArtifactGradeUpAck data = new fcPacket_ArtifactGradeUpAck();
        data.ByteToPacket(pData);

        _taget_item = fcSingleton<fcPlayerInfo>.Instance.FindItem( data.main_item_no );
        // The old uid is kept so that Update can swap it for the upgraded item's uid in the deck.
        _old_uid = data.old_item_no;
    }

    public override bool Update()
    {
        if (_taget_item != null)
        {
            fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Combination_Artifact_Start(_taget_item.p_data._key);
        }

        if (_taget_item != null)
        {
            // Replaces the old uid with the target's current uid in the item deck before the equip
            // check.
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.ChangeItemDeck_OneItem(_old_uid, _taget_item.p_uid);

            if( _taget_item.p_list_type == fcItemManager.eListType.equip )
            {
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();
            }
        }

        fcSingleton<fcUIManager>.Instance.UpdateItemSlot();

        return false;
    }
}

/// <summary>
/// Carries an artifact uid and its new transcendence value.
/// </summary>
public class fcGM_Packet_ArtifactTranscendenceAck : fcGameMessage
{
    ulong _item_uid;
    ushort _item_trans_valuse;

    public fcGM_Packet_ArtifactTranscendenceAck() : base()
    {

    }

    public fcGM_Packet_ArtifactTranscendenceAck( ulong item_uid, ushort value ) : base()
    {
        _item_uid = item_uid;
        _item_trans_valuse = value;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_ArtifactTranscendenceAck data = new fcPacket_ArtifactTranscendenceAck();
        data.ByteToPacket( pData);

        _item_uid = data.main_item_no;
        _item_trans_valuse = data.main_trans_value;
    }

    public override bool Update()
    {
        if( _item_uid != 0 )
        {
            fcItemInfo sItemInfo = fcSingleton<fcPlayerInfo>.Instance.FindItem(_item_uid);
            if (sItemInfo != null)
            {
                // The ushort value is narrowed to byte. For example, 300 would become 44, while
                // values up to 255 pass unchanged.
                sItemInfo.SetTranscendence((byte)_item_trans_valuse);
                if (fcSingleton<fcUIManager>.Instance.p_smithing_ui != null)
                {
                    // The item is updated before the result callback, so the callback sees the new
                    // transcendence. A missing smithing UI only skips the callback.
                    fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Trans_Artifact_Start(_item_uid);
                }

                if( sItemInfo.p_list_type == fcItemManager.eListType.equip ) 
                {
                    fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();
                }
            }             
        }

        fcSingleton<fcUIManager>.Instance.UpdateItemSlot();

        return false;
    }
}

/// <summary>
/// Unlike the other handlers, this one changes shared state while parsing. The combination's
/// remaining time is stored in SetData, and Update only shows the alchemy result.
/// </summary>
public class fcGM_Packet_CombinationConsumableAck : fcGameMessage
{
    int _reward_key;
    int _reward_count;

    public fcGM_Packet_CombinationConsumableAck() : base()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CombinationConsumableAck data = new fcPacket_CombinationConsumableAck();
        data.ByteToPacket(pData);
	
        _reward_key = data.new_item_key;
        _reward_count = data.add_item_cnt;

        // Updates the remaining time in place if the combination key already exists, otherwise
        // adds a new entry. Either way exactly one entry per key remains.
        if (fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time.ContainsKey(data.combination_info.combination_key))
        {
            fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time[data.combination_info.combination_key] = data.combination_info.remain_time;
        }
        else
        {
            fcSingleton<fcPlayerInfo>.Instance.p_combination_remain_time.Add(data.combination_info.combination_key, data.combination_info.remain_time );
        }
    }

    public override bool Update()
    {
        fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Result_Alchemy(_reward_key, _reward_count);
		
        return false;
    }
}

/// <summary>
/// Carries a costume uid, its new reinforce level and the result type.
/// </summary>
public class fcGM_Packet_CostumeReinforceAck : fcGameMessage
{
    ulong _uid;
    byte _reinforce_level;
    fcE_RESULT_TYPE _result;

    public fcGM_Packet_CostumeReinforceAck() : base()
    {

    }

    public fcGM_Packet_CostumeReinforceAck(ulong uid ,int  level , fcE_RESULT_TYPE result) : base()
    {
        _uid = uid;
        // The int level is cast to byte, so only levels 0 to 255 are kept as is.
        _reinforce_level = (byte)level;
        _result = result;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CostumeReinforceAck data = new fcPacket_CostumeReinforceAck();
        data.ByteToPacket(pData);

        _uid = data.item_no;
        _reinforce_level = data.reinforce;
        _result = (fcE_RESULT_TYPE)data.result;

    }

    public override bool Update() 
    {
        fcItemInfo item = fcSingleton<fcPlayerInfo>.Instance.FindItem(_uid);

        // If the item is not in the inventory, Update stops early: no level is set, no callback
        // runs and the hero is not re-initialised.
        if (item == null) return false;

        // The level is set before the callback, so the result screen receives the item already
        // upgraded.
        item.SetAvatar_LevelUp(_reinforce_level);

        fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Avatar_Reinforce_A(item, _result);

		if( item.p_list_type == fcItemManager.eListType.equip )
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();
        }
        
        return false;
    }
}

/// <summary>
/// Handles a costume grade-up. The new item is added to the inventory and flagged as new, then the
/// source item and the material items are removed by uid.
/// </summary>
public class fcGM_Packet_CostumeGradeUpAck : fcGameMessage
{
    fcItemInfo _taget_item;
    ulong _uid;
    ulong[] _material_uids;
    bool _is_auto;

    public fcGM_Packet_CostumeGradeUpAck() 
        : base()
    {

    }

    /// <summary>
    /// The local path looks up new_uid in the existing inventory, while SetData builds a new
    /// fcItemInfo from the packet's item data instead.
    /// </summary>
    public fcGM_Packet_CostumeGradeUpAck(ulong new_uid, ulong uid, ulong[] material_uids) : base()
    {        
        _taget_item = fcSingleton<fcPlayerInfo>.Instance.FindItem(new_uid);
        _material_uids = material_uids;
        _uid = uid;
        _is_auto = false;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CostumeGradeUpAck data = new fcPacket_CostumeGradeUpAck();
        data.ByteToPacket(pData);

        // The packet path clears _uid to 0, so the later RemoveItem(_uid) receives 0. Any material
        // uids from a previous construction are overwritten with 0 rather than discarded.
        _taget_item = new fcItemInfo(data.new_item_no );
        _uid = 0;
        if (_material_uids != null)
        {
            for (int i = 0; i < _material_uids.Length; ++i)
            {
                _material_uids[i] = 0;
            }
        }

        // auto_combination chooses between the auto rank-up screen and the single combination
        // result in Update.
        _is_auto = data.auto_combination;
    }

    public override bool Update()
    {

        if (_taget_item != null)
        {
            if (_is_auto)
            {
                fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_auto_avatar_rankUp.Setting(_taget_item);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Combination_Artifact_Start(_taget_item.p_data._key);
            }
            // The item is added and flagged as new before the notify checks below, so those checks
            // can see it.
            fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.AddItem(_taget_item);

            _taget_item.p_is_new_item = true;

            if (fcSingleton<fcUIManager>.Instance.p_base_view != null)
            {
                fcSingleton<fcUIManager>.Instance.p_base_view.Check_Notify();
            }

            if (fcSingleton<fcUIManager>.Instance.p_main_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_main_ui.Check_HeroInfoNotify();
            }

            if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null)
            {
                fcSingleton<fcUIManager>.Instance.p_stage_ui.Check_HeroInfoNotify();
            }

            // The source item and the materials are removed only after the new item has been
            // added.
            fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.RemoveItem(_uid);

            if ( _material_uids != null )
            {
                for (int i = 0; i < _material_uids.Length; ++i)
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.RemoveItem(_material_uids[i]);
                }
            }

            // Equipped new items trigger a hero re-init before the slots are refreshed.
            if (_taget_item.p_list_type == fcItemManager.eListType.equip)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();
            }

            fcSingleton<fcUIManager>.Instance.UpdateItemSlot();
        }




        return false;
    }
}

/// <summary>
/// Carries the uids of a target costume and a material costume whose shapes are swapped.
/// </summary>
public class fcGM_Packet_CostumeShapeExchangeAck : fcGameMessage
{
    ulong _taget_uid;
    ulong _material_uid;

    public fcGM_Packet_CostumeShapeExchangeAck() : base()
    {

    }

    public fcGM_Packet_CostumeShapeExchangeAck(  ulong taget_uid,ulong material_uid) : base()
    {
        _taget_uid =taget_uid;
        _material_uid = material_uid;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CostumeShapeExchangeAck data = new fcPacket_CostumeShapeExchangeAck();
        data.ByteToPacket(pData);

       _taget_uid = data.main_item_no;
       _material_uid = data.material_item_no;
    }

    public override bool Update()
    {
        fcItemInfo taget = fcSingleton<fcPlayerInfo>.Instance.FindItem(_taget_uid);
        fcItemInfo material = fcSingleton<fcPlayerInfo>.Instance.FindItem(_material_uid);

        // If either item is missing, nothing is swapped.
        if (taget == null || material == null) return false;

        // Both item data records are fetched before either ExChangeShape call. Without that, the
        // material would receive the target's newly assigned shape instead of its original one.
        fcDataInfoItem taget_ch = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(taget.p_key, fcE_DATAINFO_TYPE.Item);
        fcDataInfoItem material_ch = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(material.p_key, fcE_DATAINFO_TYPE.Item);

        taget.ExChangeShape(material_ch);
        material.ExChangeShape(taget_ch);

        // A shape swap passes an empty option text to the shared transfer-option result screen.
        fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Avatar_TransferOption_Start(taget, string.Empty);

        if( taget.p_list_type == fcItemManager.eListType.equip ||
            material.p_list_type == fcItemManager.eListType.equip )
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();
        }

        fcSingleton<fcUIManager>.Instance.UpdateItemSlot();

        return false;
    }
}

/// <summary>
/// Swaps the whole option sets of two costumes and shows the options the target receives.
/// </summary>
public class fcGM_Packet_CostumeOptionExchangeAck : fcGameMessage
{
    ulong _taget_uid;
    ulong _material_uid;

    public fcGM_Packet_CostumeOptionExchangeAck() : base()
    {

    }

    public fcGM_Packet_CostumeOptionExchangeAck(ulong taget_uid, ulong material_uid) : base()
    {
        _taget_uid = taget_uid;
        _material_uid = material_uid;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_CostumeOptionExchangeAck data = new fcPacket_CostumeOptionExchangeAck();
        data.ByteToPacket(pData);

        _taget_uid = data.main_item_no;
        _material_uid = data.material_item_no;
    }

    public override bool Update()
    {
        fcItemInfo taget = fcSingleton<fcPlayerInfo>.Instance.FindItem(_taget_uid);
        fcItemInfo material = fcSingleton<fcPlayerInfo>.Instance.FindItem(_material_uid);

        if (taget == null || material == null) return false;

        // Option arrays of different lengths abort the swap, leaving both items unchanged.
        if ( taget.p_options.Length != material.p_options.Length )
        {
            return false;
        }

        // The text lists the material's options, one per line, with no newline after the last. For
        // example, three options give two newlines. A null slot adds no text but still gets its
        // separator.
        string text = string.Empty;
        for ( int i = 0;  i < material.p_options.Length; ++i )
        {
            if (material.p_options[i] != null)
                text += material.p_options[i].p_data_itemoption.ToGameText_Option(material.p_options[i].p_value);
            if( i+1 != material.p_options.Length)
            {
                text += "\n";
            }
        }

        fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Avatar_TransferOption_Start(taget, text);

        // Both option arrays are copied into new ItemOption arrays before either SetOption call,
        // so each item receives the other's original options. Null slots stay null in the copies.
        ItemOption[] temp = new ItemOption[taget.p_options.Length];

        for ( int i = 0; i < taget.p_options.Length; ++i )
        {
            if(taget.p_options[i] != null)
            {
                temp[i] = new ItemOption();
                temp[i].item_option_no = (ushort)taget.p_options[i].p_key;
                temp[i].item_option_value = taget.p_options[i].p_value;
            }            
        }

        ItemOption[] temp2 = new ItemOption[material.p_options.Length];

        for (int i = 0; i < material.p_options.Length; ++i)
        {
            if (material.p_options[i] != null)
            {
                temp2[i] = new ItemOption();
                temp2[i].item_option_no = (ushort)material.p_options[i].p_key;
                temp2[i].item_option_value = material.p_options[i].p_value;
            }            
        }

        taget.SetOption(temp2);
        material.SetOption(temp);

        if (taget.p_list_type == fcItemManager.eListType.equip ||
            material.p_list_type == fcItemManager.eListType.equip)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();
        }

        fcSingleton<fcUIManager>.Instance.UpdateItemSlot();

        return false;
    }
}

/// <summary>
/// Rebuilds the hero's item decks from a reply that can arrive in several parts, flagged with start
/// and end.
/// </summary>
public class fcGM_Packet_ItemDeckListAck : fcGameMessage
{
    bool _start;
    bool _end;
    /// <summary>
    /// The list is created up front so that SetData can append to it. The list constructor replaces
    /// it with the caller's list.
    /// </summary>
    System.Collections.Generic.List<ItemDeckListInfo> _item_deck_info_list = new System.Collections.Generic.List<ItemDeckListInfo>();

    public fcGM_Packet_ItemDeckListAck() : base()
    {

    }

    public fcGM_Packet_ItemDeckListAck( System.Collections.Generic.List<ItemDeckListInfo> list ) : base()
    {
        _start = true;
        _end = false;
        _item_deck_info_list = list;
    }

    public override void SetData(byte[] pData)
    {
        fcPakcet_ItemDeckListAck data = new fcPakcet_ItemDeckListAck();
        data.ByteToPacket(pData);

        _start = data.start;
        _end = data.end;

        // The packet carries a fixed 20 slots, and slots that are null or have item_no 0 are
        // skipped. Because the list is never cleared, any earlier entries stay in it.
        for( int i = 0; i < 20; ++i )
        {
            if( data.item_deck_info_list[i] != null && data.item_deck_info_list[i].item_no != 0 )
            {
                _item_deck_info_list.Add(data.item_deck_info_list[i]);
            }
        }
    }

    public override bool Update()
    {
        // Only the part marked as start clears the decks, so later parts append to what the first
        // part built.
        if(_start == true )
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.ClearItemDeck();            
        }

        for( int i = 0; i < _item_deck_info_list.Count; ++i )
        {
            fcE_ITEM_DECK_TYPE type = (fcE_ITEM_DECK_TYPE)_item_deck_info_list[i].deck_type;

            // Entries whose deck type is not already a key in the hero's deck dictionary are
            // dropped.
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_item_deck_list.ContainsKey(type) == true)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_item_deck_list[type].Add((ulong)_item_deck_info_list[i].item_no);
            }
        }

        return false;
    }
}

/// <summary>
/// Switches the hero to the deck type named in the reply.
/// </summary>
public class fcGM_Packet_UpdateItemDeckAck : fcGameMessage
{
    private fcE_ITEM_DECK_TYPE _deck_type;

    public fcGM_Packet_UpdateItemDeckAck()
        : base()
    {

    }

    public fcGM_Packet_UpdateItemDeckAck(fcE_ITEM_DECK_TYPE deck_type)
        : base()
    {
        _deck_type = deck_type;
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_UpdateItemDeckAck data = new fcPacket_UpdateItemDeckAck();
        data.ByteToPacket(pData);

        _deck_type = (fcE_ITEM_DECK_TYPE)data.deck_type;
    }

    public override bool Update()
    {
        // The deck is switched before Init, so the hero is rebuilt from the new deck before the
        // slots refresh.
        fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.ChangeItemDeck(_deck_type);
        fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();

        fcSingleton<fcUIManager>.Instance.UpdateItemSlot();

        // The battle point is refreshed only when the select-skill UI exists and its GameObject is
        // active.
        if ( fcSingleton<fcUIManager>.Instance.p_select_skill != null )
        {
            if(  fcSingleton<fcUIManager>.Instance.p_select_skill.gameObject.activeSelf == true)
            {
                fcSingleton<fcUIManager>.Instance.p_select_skill.p_equip_ui.UpdateBattlePoint();
            }            
        }

        return false;
    }
}

/// <summary>
/// Keeps separate fcItemInfo objects built from the reply's item data. Update matches them to
/// inventory items by uid and copies their options across.
/// </summary>
public class fcGM_Packet_EquipOptionExchangeAck : fcGameMessage
{
    fcItemInfo _taget_item;
    fcItemInfo _material_item;

    public fcGM_Packet_EquipOptionExchangeAck() : base()
    {

    }

    public fcGM_Packet_EquipOptionExchangeAck(ItemProperty main_item, ItemProperty  material_item) : base()
    {
        _taget_item = new fcItemInfo( main_item );
        _material_item = new fcItemInfo(material_item);

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_EquipOptionExchangeAck data = new fcPacket_EquipOptionExchangeAck();
        data.ByteToPacket(pData);

        _taget_item = new fcItemInfo(data.main_item);
        _material_item = new fcItemInfo(data.material_item);
    }

    public override bool Update()
    {
        fcItemInfo taget = fcSingleton<fcPlayerInfo>.Instance.FindItem(_taget_item.p_uid);
        fcItemInfo material = fcSingleton<fcPlayerInfo>.Instance.FindItem(_material_item.p_uid);

        // If either uid is not found in the inventory, no options are copied and the UI is not
        // updated.
        if (taget == null || material == null) return false;

        string text = string.Empty;
        // The shown text is built from the reply's main item, one option per line, with no
        // trailing newline.
        for (int i = 0; i < _taget_item.p_options.Length; ++i)
        {
            text += _taget_item.p_options[i].p_data_itemoption.ToGameText_Option(_taget_item.p_options[i].p_value);
            if (i + 1 != _taget_item.p_options.Length)
            {
                text += "\n";
            }
        }

        fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Callback_Avatar_TransferOption_Start(_taget_item, text);

        // Each option index of the inventory item is overwritten through SetReOption with the key
        // and value that the reply gives for the same index, first for the target and then for the
        // material.
        for( int i = 0;  i < _taget_item.p_options.Length; ++i )
        {
            ItemOption option = new ItemOption();

            option.item_option_no = (ushort)_taget_item.p_options[i].p_key;
            option.item_option_value = _taget_item.p_options[i].p_value;

            taget.SetReOption(i,option);
        }

        for( int i = 0; i < _material_item.p_options.Length; ++i )
        {
            ItemOption option = new ItemOption();

            option.item_option_no = (ushort)_material_item.p_options[i].p_key;
            option.item_option_value = _material_item.p_options[i].p_value;

            material.SetReOption(i, option);
        }    

        // Either item being equipped triggers the hero rebuild.
        if( taget.p_list_type == fcItemManager.eListType.equip ||
            material.p_list_type == fcItemManager.eListType.equip )
        {
            fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.Init();
        }        

        fcSingleton<fcUIManager>.Instance.UpdateItemSlot();

        return false;
    }
}
