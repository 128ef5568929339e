/*
 * Reads one row of a generic settings sheet: a category name and five raw string parameters. After
 * the base fields are read, the name is turned into an fcE_OTHER_CATEGORY_TYPE, which picks the
 * matching Add method on the data manager's _other_data store. That method receives the whole row.
 * The store's return value becomes the row's load result, so the store decides whether a row is
 * accepted. Every column must read successfully before any store method runs. A category that
 * matches no branch is read but registered nowhere, and still counts as loaded.
 */
using System;

/// <summary>
/// One instance per sheet row; the row object itself is what gets handed to the _other_data store,
/// not a copy of its fields.
/// </summary>
public class fcDataInfoOtherDataList : fcDataInfoBase
{
	// Temp Data
	public fcE_OTHER_CATEGORY_TYPE _type				= fcE_OTHER_CATEGORY_TYPE.Count;
	/// <summary>
	/// The five parameters are kept exactly as read, with no parsing here; what each one means
	/// depends on the category and is up to the Add method that receives the row.
	/// </summary>
	public string _param1;
	public string _param2;
	public string _param3;
	public string _param4;
	public string _param5;

	/// <summary>
	/// Control path is fixed: base columns, then Type, then Param1 to Param5, then dispatch. Any
	/// read failure returns false at that point, so the store never receives a partly filled row.
	/// </summary>
	public override bool Load( fcDataSheet dataSheet )
	{
		// Base columns come first; if they fail, nothing in this class is read and _type keeps its
		// Count default.
		if( base.Load( dataSheet ) == false )
			return false;

		// Starts empty and is filled by GetData; only the converted enum is kept on the object,
		// the raw string is dropped after this method.
		string type_str = string.Empty;
		// A missing Type column fails the row outright instead of falling through to the unmatched
		// case at the end.
		if( dataSheet.GetData<string>( "Type", ref type_str ) == false )
			return false;

		// The converted value alone decides the routing below; the chain compares it against each
		// category in turn and stops at the first match.
		_type = fcDataType.GetOtherCategoryType( type_str );

		// All five parameter columns are required even if a given category uses fewer of them; a
		// sheet without, say, Param5 fails every row at this read.
		if( dataSheet.GetData<string>( "Param1", ref _param1 ) == false )
			return false;

		// Same rule as Param1: a failed read returns false and skips registration.
		if( dataSheet.GetData<string>( "Param2", ref _param2 ) == false )
			return false;

		// Same rule as Param1: a failed read returns false and skips registration.
		if( dataSheet.GetData<string>( "Param3", ref _param3 ) == false )
			return false;

		// Same rule as Param1: a failed read returns false and skips registration.
		if( dataSheet.GetData<string>( "Param4", ref _param4 ) == false )
			return false;

		// Last column read; once it succeeds, the row is complete and ready to hand over.
		if( dataSheet.GetData<string>( "Param5", ref _param5 ) == false )
			return false;

		// Each branch passes this row to one store method and returns that method's bool directly,
		// so a row the store rejects makes Load fail. A category's name and its method's name do
		// not always match; DefenceMissionStepReward, for instance, goes to
		// AddEndlessDungeonStepClearReward. When adding a category, add a branch here; without
		// one, the new rows load silently and never reach the store.
		if( _type == fcE_OTHER_CATEGORY_TYPE.ItemReinforceValue )
			return fcSingleton<fcDataManager>.Instance._other_data.AddItemReinforceValue( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.ItemReinforceBattlePoint )
			return fcSingleton<fcDataManager>.Instance._other_data.AddItemReinforceBattlePoint( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.DecomposeRewardReinforce )
			return fcSingleton<fcDataManager>.Instance._other_data.AddDecomposeRewardReinforce( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.ReinforceCost )
			return fcSingleton<fcDataManager>.Instance._other_data.AddReinforceCost( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.OptionColor )
			return fcSingleton<fcDataManager>.Instance._other_data.AddOptionColor( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.OptionChangeCost )
			return fcSingleton<fcDataManager>.Instance._other_data.AddOptionChangeCost( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.MissionInfo )
			return fcSingleton<fcDataManager>.Instance._other_data.AddMissionInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.ItemGradeDropProbability )
			return fcSingleton<fcDataManager>.Instance._other_data.AddItemGradeDropProbability( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.CharacterStartSkill )
			return fcSingleton<fcDataManager>.Instance._other_data.AddCharacterStartSkill( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.SkillstoneIndexRestrictionLevel )
			return fcSingleton<fcDataManager>.Instance._other_data.AddSkillstoneIndexRestrictionLevelInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.SkillstoneReinforceAndGradeUpgradeGoldCost )
			return fcSingleton<fcDataManager>.Instance._other_data.AddSkillstoneReinforceAndGradeUpgradeGoldCost( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.StatMinMaxValue )
			return fcSingleton<fcDataManager>.Instance._other_data.AddStatMinMaxValue( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.WorldBossRankingReward )
			return fcSingleton<fcDataManager>.Instance._other_data.AddWorldBossRankingReward( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.WorldBossStepInfo )
			return fcSingleton<fcDataManager>.Instance._other_data.AddWorldBossStepInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.TutorialSkillKey )
			return fcSingleton<fcDataManager>.Instance._other_data.AddTutorialSkillKey( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.CharacterStateInfo )
			return fcSingleton<fcDataManager>.Instance._other_data.AddCharacterStateInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.HeroLevelUpAngelstoneReward )
			return fcSingleton<fcDataManager>.Instance._other_data.AddHeroLevelUpAngelstoneReward( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.DailyDungeon )
			return fcSingleton<fcDataManager>.Instance._other_data.AddDailyDungeon( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.MissionInitCost )
			return fcSingleton<fcDataManager>.Instance._other_data.AddMissionInitCost( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.StaminaPurchaseCost )
			return fcSingleton<fcDataManager>.Instance._other_data.AddStaminaPurchaseCost( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GameTip )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGameTip( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.CurrencyImage )
			return fcSingleton<fcDataManager>.Instance._other_data.AddCurrencyImage( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GameContentsOnOff )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGameContentsOnOff( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.CreateHeroEquipItem )
			return fcSingleton<fcDataManager>.Instance._other_data.AddCreateHeroEquipItem( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.HeroCharacterViewScale )
			return fcSingleton<fcDataManager>.Instance._other_data.AddHeroCharacterViewScale( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.EquipItemSalesPrice )
			return fcSingleton<fcDataManager>.Instance._other_data.AddEquipItemSalePrice( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.DeathMatchOpenTime )
			return fcSingleton<fcDataManager>.Instance._other_data.AddDeathMatchOpenTime( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.DeathMatchStartRating )
			return fcSingleton<fcDataManager>.Instance._other_data.DeathMatchStartRating( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.TrainingZoneMonsterList )
			return fcSingleton<fcDataManager>.Instance._other_data.TrainingZoneMonsterList( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.TrainingZoneKillCount )
			return fcSingleton<fcDataManager>.Instance._other_data.TrainingZoneKillCount( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.DeathMatchRankingReward )
			return fcSingleton<fcDataManager>.Instance._other_data.AddDeathMatchRankingReward( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.ArtifactReinforceCost )
			return fcSingleton<fcDataManager>.Instance._other_data.AddArtifactReinforceCost( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.ArtifactTranscendence )
			return fcSingleton<fcDataManager>.Instance._other_data.AddArtifactTranscendence( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.ArtifactDismantleResult )
			return fcSingleton<fcDataManager>.Instance._other_data.AddArtifactDismantleResult( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.ArtifactReinforceApplyExp )
			return fcSingleton<fcDataManager>.Instance._other_data.AddArtifactReinforceApplyExp( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.AngelStonePoint )
			return fcSingleton<fcDataManager>.Instance._other_data.AddAngelstonePoint( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.DefenceMissionStepReward )
			return fcSingleton<fcDataManager>.Instance._other_data.AddEndlessDungeonStepClearReward( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.SkillReinforceMaxLevel )
			return fcSingleton<fcDataManager>.Instance._other_data.AddSkillReinforceMaxLevel( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.SkillReinforceNeedMaterialInfo )
			return fcSingleton<fcDataManager>.Instance._other_data.AddSkillReinforceNeedMaterialInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GuildMatchMap )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGuildMatchMap( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GuildMatchReward )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGuildMatchReward( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GuildMatchStage )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGuildMatchStage( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GuildMatchTime )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGuildMatchTime( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.SkillTranscendenceMaterial )
			return fcSingleton<fcDataManager>.Instance._other_data.AddSkillTranscendenceMaterial( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GamePointType )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGamePointType( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GuildMatchBuffList )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGuildMatchBuffList( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GuildMatchHeroKillReward )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGuildMatchHeroKillReward( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GuildMatchTower )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGuildMatchTower( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.AvatarReinforceInfo )
			return fcSingleton<fcDataManager>.Instance._other_data.AddAvatarReinforceInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.AvatarUpgradeCost )
			return fcSingleton<fcDataManager>.Instance._other_data.AddAvatarUpgradeCost( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.AvatatTransferCost )
			return fcSingleton<fcDataManager>.Instance._other_data.AddAvatarTransferCost( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.GuildMatchMapKey )
			return fcSingleton<fcDataManager>.Instance._other_data.AddGuildMatchMapKeyInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.VIPPoint )
			return fcSingleton<fcDataManager>.Instance._other_data.AddVIPPoint( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.SellItemPrice )
			return fcSingleton<fcDataManager>.Instance._other_data.AddSellItemPrice( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.MissionClearTime )
			return fcSingleton<fcDataManager>.Instance._other_data.AddMissionClearTime( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.MissionAutoFunctionActive )
			return fcSingleton<fcDataManager>.Instance._other_data.AddMissionAutoFunctionActive( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.RankingMatchDummy )
			return fcSingleton<fcDataManager>.Instance._other_data.AddRankingMatchDummy( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.RankingMatchRankingReward )
			return fcSingleton<fcDataManager>.Instance._other_data.AddRankingMatchRankingReward( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.RankingMatchMatchingRate )
			return fcSingleton<fcDataManager>.Instance._other_data.AddRankingMatchMatchingRate( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.RankingResetTime )
			return fcSingleton<fcDataManager>.Instance._other_data.AddRankingResetTime( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.DismantleItemKey )
			return fcSingleton<fcDataManager>.Instance._other_data.AddDismantleItemKey( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.TimeContentsInfo )
			return fcSingleton<fcDataManager>.Instance._other_data.AddTimeContentsInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.DailyStaminaTime )
			return fcSingleton<fcDataManager>.Instance._other_data.AddDailyStaminaTime( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.QuickMenuInfo )
			return fcSingleton<fcDataManager>.Instance._other_data.AddQuickMenuInfo( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.ServerTextData )
			return fcSingleton<fcDataManager>.Instance._other_data.AddServerGameText( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.TradeMarketTradableItem )
			return fcSingleton<fcDataManager>.Instance._other_data.AddTradeMarketTradableItem( this );
		else if( _type == fcE_OTHER_CATEGORY_TYPE.AvatarReinforceAddValue )
			return fcSingleton<fcDataManager>.Instance._other_data.AddAvatarReinforceAddValue( this );

		// Reached only when _type matched none of the branches, for example when it is still
		// Count. The row then reports success even though no store method received it.
		return true;
	}
}
