/*
 * Lists the hero kill rewards for the guild's current _continent_key, sorted by _step in ascending
 * order, then aligns the list to the top.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_GuildMatch_Reward_Scrollview : fcUIScrollView {

    public void Create() {
        DeleteItemAll();
        List<fcOtherData.fcGuildMatchHeroKillReward> ls = new List<fcOtherData.fcGuildMatchHeroKillReward>();
        // When the key has no reward list, the old items are cleared and the method returns
        // without re-aligning.
        if(fcSingleton<fcDataManager>.Instance._other_data.p_guildmatch_herokill_reward_info.TryGetValue(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key, out ls) == false) {
            return;
        }
        // Sorts the list in place by _step in ascending order, for example steps 3, 1, 2 become 1,
        // 2, 3.
        ls.Sort( ( x,y ) => {
            if(x._step < y._step ) {
                return -1;
            }
            if(x._step > y._step ) {
                return 1;
            }
            return 0;
        } );
        foreach(fcOtherData.fcGuildMatchHeroKillReward r in ls) {
            var item = AddItem<fcUIM_GuildMatch_Reward_Item>("UIM_GuildMatch_Reward_Item");
            item.SetData(r);
        }
        
        AfterDo( UIWidget.Pivot.Top );
    }
}
