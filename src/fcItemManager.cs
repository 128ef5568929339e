/*
 * Keeps one list of item instances for a single list kind, stamping that kind on each item it
 * adds. Items are keyed by uid. Adding replaces any item with the same uid, and removal either
 * drops a whole item or reduces a stackable count until it reaches zero. The static helpers give
 * the inventory UI its sort order, through CompareEquipItem, and its grade and skill colours.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcItemManager
{
    public fcItemManager( eListType list_type ) {  _list_type = list_type;  }

    /// <summary>
    /// Rank used by CompareEquipItem after the new, use and artifact checks. A type not in this
    /// list gets index -1 and sorts ahead of Equip.
    /// </summary>
    static List<fcE_ITEM_TYPE> _lst_sort_order = new List<fcE_ITEM_TYPE>() { fcE_ITEM_TYPE.Equip, fcE_ITEM_TYPE.Consumable , fcE_ITEM_TYPE.Use , fcE_ITEM_TYPE.None  };
    #region //            P R O P E R T Y
    public enum eListType { none = 0, equip, invne , warehouse, other }
    public eListType p_list_type
    {
        get { return _list_type; }
    }

    public List<fcItemInfo> p_item_list
    {
        get { return _item_list; }
    }

    protected eListType _list_type;
    protected List<fcItemInfo> _item_list = new List<fcItemInfo>();

    /* 목록 초기화 */
    public void ClearItemList() {   _item_list.Clear(); }


    public int p_item_count {  get { return _item_list.Count; } }

    /* 최신 획득 아이템 리셋 */
    public void ResetNewItemValue()
    {
        // Clears the new flag on every item, then asks the base view, if present, to refresh its
        // notification state.
        foreach (var item in _item_list) { item.p_is_new_item = false;}

        if(fcSingleton<fcUIManager>.Instance.p_base_view != null) fcSingleton<fcUIManager>.Instance.p_base_view.Check_Notify();
    }

    /* 최신 획득 아이템 확인 */
    public bool checkNewItemValue()
    {
        // Stops at the first new item; an empty list gives false.
        foreach (var item in _item_list) 
        { 
            if( item.p_is_new_item == true) 
            { 
                return true; 
            }
        }

        return false;
    }

    /* 조합가능한 아이템 확인 */
    public bool checkCanCombinationItem()
    {
        // True if any item reports that it can be combined; an empty list gives false.
        foreach (var item in _item_list) 
        { 
            if( item.IsCanCombinationItem() == true)
            { 
                return true; 
            }
        }

        return false;
    }

    /* 인벤의 아이템 리스트 구하기 */
    public fcItemInfo[] GetItemArray(fcE_ITEM_TYPE filter = fcE_ITEM_TYPE.None) 
    {
        // None returns a copy of the whole list. Any other value keeps only the items whose data
        // type matches, in list order.
        if (filter == fcE_ITEM_TYPE.None)
        {
            return _item_list.ToArray();
        }

        List<fcItemInfo> item_list = new List<fcItemInfo>();

        for (int j = 0; j < _item_list.Count; j++) 
        {
            fcItemInfo item = _item_list[j];

            if (item.p_data.p_item_type != filter) 
            {
                continue;
            }
            
            item_list.Add(item);
        }

       return item_list.ToArray();
    }

    /* 아이템 추가(인벤) */
    public void AddItem( fcItemInfo item )
    {
        if ( item == null ) 
        {
            return;
        }
        
        // Removes any item with the same uid first, so adding acts as a replace. An item with a
        // stack count of zero or less is then not re-added, which leaves the old entry removed.
        RemoveItem( item.p_uid );

        if ( item._stack_count <= 0 ) 
        {
            return;
        }

        item.p_list_type = _list_type;
        _item_list.Add( item );
    }

    /* 아이템 제거(인벤) */
    public fcItemInfo RemoveItem( ulong uid )
    {
        var remove_item = FindItem( uid );
        if ( remove_item != null )
        {
            _item_list.Remove( remove_item );
        }

        return remove_item;
    }

    /* 아이템 제거(인벤) */
    public fcItemInfo RemoveItem( ulong uid, uint move_cnt )
    {
        // Returns the item only when it actually left the list. A partial stack decrease returns
        // null, even though the count was reduced.
        var remove_item = FindItem( uid );

        if ( RemoveItem( remove_item, move_cnt ) )
        {
            return remove_item;
        }

        return null;
    }

    /* 아이템 제거(인벤) */
    public bool RemoveItem( fcItemInfo item, uint move_cnt = 1 )
    {
        if ( item != null )
        {
            // A stackable item loses move_cnt and leaves the list, returning true, once its count
            // reaches zero or below; until then the call returns false. A non-stackable item is
            // removed whole, whatever move_cnt is.
            if ( item.p_data.p_is_stackable )
            {
                item._stack_count -= move_cnt;
                if ( item._stack_count <= 0 )
                {
                    return _item_list.Remove( item );
                }
            }
            else
            {
                return _item_list.Remove( item );
            }
        }

        return false;
    }

    /// <summary>
    /// Each FindItem overload returns the first item matching its test, or null when none matches.
    /// </summary>
    public fcItemInfo FindItem( fcItemInfo find_item )
    {
        return _item_list.Find( item => item == find_item );
    }

    public fcItemInfo FindItem(ulong uid)
    {
        return _item_list.Find(item => item.p_uid == uid);
    }

    public fcItemInfo FindItem( int key )
    {
        return _item_list.Find( item => item.p_key == key );
    }

    public fcItemInfo FindItem(byte pos, fcE_ITEM_TYPE item_type)
    {
        return _item_list.Find( item => item.p_position == pos && item.p_data.p_item_type == item_type);
    }

    /* 소비 아이템(타입으로 찾기) */
    public fcItemInfo FindItem(fcE_ITEM_CONSUMABLE_TYPE consumable_type)
    {
        return _item_list.Find( item => item.p_data.p_item_consumable_type == consumable_type);
    }
    #endregion

    /* UI 에서 아이템 비교하기 */
    public static int CompareEquipItem(fcItemInfo a, fcItemInfo b)
    {
        #region //            정렬 우선순위
        //1. new item
        if ((a.p_is_new_item == true) && (b.p_is_new_item == false))
            return -1;

        // A negative result puts a first. New items lead, then usable items, then non-artifacts,
        // then type rank, equipped items and unsellable items, and finally a score.
        if ((a.p_is_new_item == false) && (b.p_is_new_item == true))
            return 1;

        // 사용하기(우선)
        if (a.IsUseItem() == true && b.IsUseItem() == false)
            return -1;
        
        if (a.IsUseItem() == false && b.IsUseItem() == true)
            return 1;

        // 코덱
        if (a.IsArtifactItem() == false && b.IsArtifactItem() == true)
            return -1;

        if (a.IsArtifactItem() == true && b.IsArtifactItem() == false)
            return 1;

        int idx_ltype = _lst_sort_order.IndexOf( a.p_data.p_item_type );
        int idx_rtype = _lst_sort_order.IndexOf( b.p_data.p_item_type );

        if ( idx_ltype < idx_rtype )
            return -1;

        if ( idx_ltype > idx_rtype )
            return 1;

        // 착용 아이템
        if ((a.p_list_type == eListType.equip) && (b.p_list_type != eListType.equip))
            return -1;

        if ((a.p_list_type != eListType.equip) && (b.p_list_type == eListType.equip))
            return 1;

        // 판매불가
        if ((a.IsSellItem() == false) && (b.IsSellItem() == true))
            return -1;

        if ((a.IsSellItem() == true) && (b.IsSellItem() == false))
            return 1;


        #endregion

        #region //            점수 계산
        // The score is grade times 100000 plus reinforce level times 10000 plus the slot value,
        // and higher scores sort first. A grade 3, level 2 weapon scores 300000 + 20000 + 10 =
        // 320010. Ten reinforce levels weigh as much as one grade step.
        int score_a = (int)a.p_data.p_item_grade* 100000;
        int score_b = (int)b.p_data.p_item_grade* 100000;

        score_a += ((a.p_reinforce_level)* 10000);
        score_b += ((b.p_reinforce_level)* 10000);

        // The equip type selects the equip-slot overload, which adds 0 to 10.
        score_a += GetCompareTypeValue(a.p_data.p_item_equip_type);
        score_b += GetCompareTypeValue(b.p_data.p_item_equip_type);

        #endregion
        if ( score_a > score_b )
        {
            return -1;
        }

        if ( score_a < score_b )
        {
            return 1;
        }

        // Equal scores fall back to the larger data key first, then to the larger uid.
        if (a.p_data._key > b.p_data._key)
        {
            return -1;
        }

        if (a.p_data._key < b.p_data._key)
        {
            return 1;
        }

        // Equal uids give 0, so an item compared with itself is reported as equal.
        return (a.p_uid > b.p_uid ? -1 : (a.p_uid < b.p_uid ? 1 : 0));
    }

    /// <summary>
    /// Three overloads weight item types, skill stone types and equip slots on separate scales;
    /// anything unlisted counts 0.
    /// </summary>
    public static int GetCompareTypeValue(fcE_ITEM_TYPE type)
    {
        switch (type)
        {
            case fcE_ITEM_TYPE.Equip:        return 3;
            case fcE_ITEM_TYPE.Consumable:   return 1;
            default: return 0;
        }
    }

    public static int GetCompareTypeValue(fcE_ITEM_SKILLSTONE_TYPE type)
    {
        switch (type)
        {
            case fcE_ITEM_SKILLSTONE_TYPE.Active:   return 3;
            case fcE_ITEM_SKILLSTONE_TYPE.Passive:  return 1;

            default: return 0;
        }
    }

    public static int GetCompareTypeValue(fcE_ITEM_EQUIP_TYPE type)
    {
        switch (type)
        {
            case fcE_ITEM_EQUIP_TYPE.Weapon:    return 10;
            case fcE_ITEM_EQUIP_TYPE.SubWeapon: return 9;
            case fcE_ITEM_EQUIP_TYPE.Helmet:    return 8;
            case fcE_ITEM_EQUIP_TYPE.Shoulder:  return 7;
            case fcE_ITEM_EQUIP_TYPE.Chest:     return 6;
            case fcE_ITEM_EQUIP_TYPE.Gloves:    return 5;
            case fcE_ITEM_EQUIP_TYPE.Boots:     return 4;
            case fcE_ITEM_EQUIP_TYPE.Necklace:  return 3;
            case fcE_ITEM_EQUIP_TYPE.Bracelet:  return 2;
            case fcE_ITEM_EQUIP_TYPE.Ring:      return 1;

            default: return 0;
        }
    }

    /// <summary>
    /// Returns a bracketed colour tag for the grade; unlisted grades get the same tag as Grade_C.
    /// </summary>
    public static string GetItemGradeColorString(fcE_ITEM_GRADE grade, bool is_avatar = false)
    {
        switch (grade)
        {
            case fcE_ITEM_GRADE.Grade_C:  return "[FFFFFF]";
            case fcE_ITEM_GRADE.Grade_B:  return "[CCFF33]";
            case fcE_ITEM_GRADE.Grade_A:  return "[00B0F0]";
            case fcE_ITEM_GRADE.Grade_R:  return "[ed841a]";
            case fcE_ITEM_GRADE.Grade_SR: return "[ff3c3c]";
            case fcE_ITEM_GRADE.Grade_SSR: return "[9d48ff]";
        }

        return "[FFFFFF]";
    }

    /// <summary>
    /// Gives the grade colour as a Color with channels from 0 to 1, some written as byte values
    /// over 255; unlisted grades get white.
    /// </summary>
    public static Color GetItemGradeColor(fcE_ITEM_GRADE grade)
    {
        switch (grade)
        {
            case fcE_ITEM_GRADE.Grade_C:  return Color.white;
            case fcE_ITEM_GRADE.Grade_B:  return new Color(0.8f, 1f, 0.2f);
            case fcE_ITEM_GRADE.Grade_A:  return new Color(0f, 176f/255, 240f/255);
            case fcE_ITEM_GRADE.Grade_R:  return new Color(1f, 0.8039216f, 0.1764706f);
            case fcE_ITEM_GRADE.Grade_SR: return new Color(230f/255, 30f/255, 30f/255);
            case fcE_ITEM_GRADE.Grade_SSR: return new Color(150f/255, 30f/255, 230f/255);
        }

        return Color.white;
    }

    /* 스킬 문자 타입 색상 */
    public static string GetSkillTypeColor(fcE_ITEM_SKILLSTONE_TYPE type)
    {
        // Active and Passive stones get their own tags, and any other type falls back to
        // "[FFFFFF]".
        switch (type)
        {
            case fcE_ITEM_SKILLSTONE_TYPE.Active:  return "[CB6B66]";
            case fcE_ITEM_SKILLSTONE_TYPE.Passive: return "[57A852]";
        }

        return "[FFFFFF]";
    }
}
