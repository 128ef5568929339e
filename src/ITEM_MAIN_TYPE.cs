// Inventory filter masks for fcUIM_HeroInfo_View_Inven.SetItemType: one bit per fcE_ITEM_TYPE.
public enum ITEM_MAIN_TYPE
{
    ARTIFACT = 1 << (int)fcE_ITEM_TYPE.Artifact,
    COSTUME = 1 << (int)fcE_ITEM_TYPE.Avatar,
}
