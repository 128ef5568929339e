/*
 * Rebuilds the member list, one item per array entry in order, then aligns the list to the top.
 */
using UnityEngine;

public class fcUIM_GuildMatch_MemberList_Scrollview : fcUIScrollView {

    public void CreateMemberList(GuildWarMember[] members) {
        DeleteItemAll();
        // A null or empty array still clears the old items, but it returns before re-aligning.
        if(members == null || members.Length <= 0) {
            return;
        }
        foreach(var v in members) {
            var item = this.AddItem<fcUIM_GuildMatch_MemberListWindow_Item>("UIM_GuildMatch_Member_Item");
            item.SetData(v);
        }
        AfterDo( UIWidget.Pivot.Top );
    }
}
