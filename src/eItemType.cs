// Inventory filter masks for fcUIM_HeroInfo_View_Inven.SetItemType: one bit per fcE_ITEM_TYPE.
public enum eItemType
{
    equip = 1 << (int)fcE_ITEM_TYPE.Equip,
    artifact = 1 << (int)fcE_ITEM_TYPE.Artifact,
    avatar = 1 << (int)fcE_ITEM_TYPE.Avatar,
}
