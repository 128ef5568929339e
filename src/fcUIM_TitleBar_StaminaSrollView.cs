/*
 * Scroll list of stamina rows keyed by type, showing every type except the one passed in. It
 * rebuilds the rows when the list is empty or already contains the passed type. Otherwise it only
 * refreshes the existing labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_TitleBar_StaminaSrollView : fcUIScrollView
{
    Dictionary<fcE_STAMINA_TYPE, fcUIM_TitleBar_StaminaItem> _now_list = new Dictionary<fcE_STAMINA_TYPE, fcUIM_TitleBar_StaminaItem>();

    public void CreateStaminaItem(fcE_STAMINA_TYPE type)
    {
        // A list built for Normal leaves Normal out. Calling again with Normal finds no Normal
        // entry and only refreshes labels, while calling with Raid finds Raid and rebuilds without
        // it.
        if (_now_list.ContainsKey(type) == true || _now_list.Count <= 0)
        {
            this.DeleteItemAll();
            _now_list.Clear();

            System.Array array = System.Enum.GetValues(typeof(fcE_STAMINA_TYPE));
            foreach (fcE_STAMINA_TYPE t in array)
            {
                // Enum members whose names contain "Count" are skipped, as are None and the
                // requested type.
                if (t.ToString().Contains("Count")) continue;
                if (t == fcE_STAMINA_TYPE.None) continue;
                if (type == t) continue;

                // 체력 info에서 그 컨텐츠가 배제 되어 있으면 UI도 출력 안되도록
                if (t == fcE_STAMINA_TYPE.NonePVPZone)
                {
                    // Rows for content types gated in the data are skipped while that content is
                    // off.
                    if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.NonePVPZone) == false) continue;
                }
                else if (t == fcE_STAMINA_TYPE.DeathMatch)
                {
                    if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Deathmatch) == false) continue;
                }
                else if (t == fcE_STAMINA_TYPE.GuildMatch)
                {
                    if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.GuildDungeon) == false) continue;
                    if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no <= 0) continue; // 길드가 없는 사람은 안 보여준다
                }

                fcUIM_TitleBar_StaminaItem item = AddItem<fcUIM_TitleBar_StaminaItem>("UIM_TitleBar_StminaItem");
                item.SetData(t);
                _now_list.Add(t, item);
            }
        }
        else 
        {
            foreach (fcUIM_TitleBar_StaminaItem obj in _now_list.Values)
            {
                obj.UpdateLabel();

            }
        }
        // Layout runs on both paths, so refreshed labels are re-laid out too.
        this.AfterDo(UIWidget.Pivot.Top);
    }


}
