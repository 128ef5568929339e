/// <summary>
/// Text keys and prefab names used by name, and MAIN: the UI type of the battle screen, compared
/// with fcUIManager.m_iCurUIType.
/// </summary>
public static class fcE_UI
{
    /// <summary>
    /// MAIN is the battle UI type number cast from fcE_UI_TYPE, so it compares directly with an int
    /// UI type.
    /// </summary>
    public const int MAIN = (int)fcE_UI_TYPE.B_Battle;

    /// <summary>
    /// Each value equals its constant's name. The string is what gets looked up, so renaming a
    /// constant leaves lookups unchanged, while editing a value changes which text key is used.
    /// </summary>
    public const string GT_DummyName = "GT_DummyName";
    public const string GT_Info = "GT_Info";
    public const string GT_Item_Name = "GT_Item_Name";
    public const string GT_OK = "GT_OK";
    public const string GT_Old_Time = "GT_Old_Time";
    public const string GT_Price = "GT_Price";
    public const string GT_Rank = "GT_Rank";
    public const string GT_RankReward = "GT_RankReward";
    public const string GT_Reward_DeathMatch = "GT_Reward_DeathMatch";
    public const string GT_Reward_Ranking = "GT_Reward_Ranking";
    public const string GT_Reward_WorldBoss = "GT_Reward_WorldBoss";
    public const string GT_Th = "GT_Th";
    /// <summary>
    /// The trade and trade market keys are separate text entries; each needs its own row in the
    /// text table.
    /// </summary>
    public const string GT_Trade_Error_Registration_Count = "GT_Trade_Error_Registration_Count";
    public const string GT_Trade_Sell_Before_Return = "GT_Trade_Sell_Before_Return";
    public const string GT_Trade_Selling_Return = "GT_Trade_Selling_Return";
    public const string GT_TradeMarket_Registration = "GT_TradeMarket_Registration";
    public const string GT_TradeMarket_Registration_Count = "GT_TradeMarket_Registration_Count";
    public const string GT_TradeMarket_Return = "GT_TradeMarket_Return";
    public const string GT_TradeMarket_Sell_Able = "GT_TradeMarket_Sell_Able";
    public const string GT_TradeMarket_Sell_Before = "GT_TradeMarket_Sell_Before";
    public const string GT_TradeMarket_Sell_End = "GT_TradeMarket_Sell_End";
    public const string GT_TradeMarket_Selling = "GT_TradeMarket_Selling";
    public const string GT_WorldBoss_GetReward_Comment = "GT_WorldBoss_GetReward_Comment";

    /// <summary>
    /// The UIM_ values are matched by name, so each must equal its prefab's name exactly.
    /// </summary>
    public const string UIM_RankingMatch_HistoryItem = "UIM_RankingMatch_HistoryItem";
    public const string UIM_RegistrationPopup = "UIM_RegistrationPopup";
    public const string UIM_SellItem = "UIM_SellItem";
}
