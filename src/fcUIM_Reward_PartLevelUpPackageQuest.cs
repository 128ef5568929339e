/*
 * Runs the level-up package section inside the level-up reward part, which calls RefleshUI.
 * RefleshUI loads the shop entry for the configured package key and writes the contents text from
 * its sell value, the total carat from the package quests and its VIP points. It also sets the
 * price sprite and label, toggles the "Disble" object and fills the scroll view with
 * LevelUpPackage quests. The purchase click checks that carat buying is enabled and that the
 * package was not bought, then opens the purchase dialog. _data is set only in RefleshUI, so
 * UpdateUI and the click depend on it having run.
 */
using UnityEngine;
using System;

public class fcUIM_Reward_PartLevelUpPackageQuest : MonoBehaviour
{
	private const string TAG_BTN_PURCHASE = "Btn_Purchase";

	private fcUIM_Quest_ScrollView _scr = null;
	public fcUIM_Quest_ScrollView p_scr { get { return _scr; } set { _scr = value; } }

	/// <summary>
	/// The "Disble" child, which UpdateUI keeps active while the package is not yet purchased.
	/// </summary>
	private GameObject _go_bisble = null;
	
	private fcDataInfoShop _data = null;

	void Awake()
	{
		fcUIEventButton.EventClick( gameObject, TAG_BTN_PURCHASE, fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent<fcUIM_Quest_ScrollView>( gameObject, "ScrollView", ref _scr );

		_go_bisble = fcGameObject.FindChild( gameObject, "Disble" );

		ResetUILabel();
	}
	
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title_Label", "GT_LevelUpPackage_Title" );
	}
	
	public void RefleshUI()
	{
		// _data is looked up again on every refresh.
		_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>( fcSingleton<fcDataManager>.Instance._other_data._package_levelup_shop_key, fcE_DATAINFO_TYPE.Shop );

		fcGameText.SetText( "GT_LevelUpPackage_Contents" );
		fcGameText.Replace( "{Carat}", fcSingleton<fcGameText>.Instance.GetNumberComma( _data._shop_sell_value ) );
		fcGameText.Replace( "{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( _GetTotalCarat() ) );
		fcGameText.Replace( "{Vip}", fcSingleton<fcGameText>.Instance.GetNumberComma( _data._vip_point ) );

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Contents_Label", fcGameText.p_temp_text );

		// A Purchase-type entry shows the store price from the purchase manager; any other type
		// shows its buy value with commas.
		string price = _data._shop_buy_type == fcE_SHOP_BUY_TYPE.Purchase ? fcSingleton<fcPurchaseManager>.Instance.GetPrice( _data ) : fcSingleton<fcGameText>.Instance.GetNumberComma( _data._shop_buy_value );
		fcGameObject.FindChild( gameObject, "BuyTex" ).GetComponent<UISprite>().spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType( _data._shop_buy_type, _data._point_type );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Buy_Label", price );

		UpdateUI();
		_scr.CreateItem( fcE_SUB_QUEST_TYPE.LevelUpPackage );
	}
	
	private void Event_Click( string strName )
	{
		if( TAG_BTN_PURCHASE == strName )
		{
			if( !fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.BuyCarat ) )
			{
				// When carat buying is switched off, only a message is shown.
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Not_Public_Contents_2", fcE_MESSAGE_BOX_TYPE.OK );
				return;
			}

			// A package key already in the player's purchase list shows the sold-out message
			// instead of a purchase dialog.
			if( fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.ContainsKey( _data._key ) )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Shop_SoldOut", fcE_MESSAGE_BOX_TYPE.OK );
				return;
			}

			if( _data != null )
			{
				// Purchase-type entries get a delegate that sends the cash-item request with the
				// shop key. Other types get one that sends the shop-item request with the whole
				// entry.
				if( _data._shop_buy_type == fcE_SHOP_BUY_TYPE.Purchase )
				{
					fcSingleton<fcUIManager>.Instance.p_purchase.SetData( fcSingleton<fcGameText>.Instance.GetText( "GT_Shop_Purchase" ), 
					                                                     fcSingleton<fcPurchaseManager>.Instance.GetPrice( _data ), 
					                                                     _data._shop_buy_type,  
					                                                      delegate{ fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_PurchaseCashItemReq( _data._key ); } );
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_purchase.SetData( fcSingleton<fcGameText>.Instance.GetText( "GT_Shop_Purchase" ), 
					                                                     _data._shop_buy_value, 
					                                                     _data._shop_buy_type,  
					                                                      delegate{ fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq( _data ); } );
				}
			}
		}
	}
	
	public void UpdateUI()
	{
		// "Disble" is active when the package key is absent from the player's purchase list.
		_go_bisble.SetActive( fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.ContainsKey( _data._key ) ? false : true );
	}

	/// <summary>
	/// Sums the counts of carat-type rewards for the second group key of each LevelUpPackage quest,
	/// resolved for the hero's character type; rewards of 100 carat, 50 gold and 200 carat give
	/// 300.
	/// </summary>
	private int _GetTotalCarat()
	{
		int carat = 0;
		foreach( fcDataInfoQuest data in fcSingleton<fcDataManager>.Instance._other_data.p_quests[fcE_SUB_QUEST_TYPE.LevelUpPackage].Values )
		{
			// The placeholder is filled by ref when the lookup succeeds; when it fails, nothing is
			// added.
			fcRewardData reward = new fcRewardData( fcE_REWARD_TYPE.None, 0, 0 );
			if( fcSingleton<fcDataManager>.Instance._other_data.GetGroupKeyRewardOne( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type,
			                                                                         data.groupkey_list[1], ref reward ) )
			{
				if( reward.type == fcE_REWARD_TYPE.CaratPurchase ||
				    reward.type == fcE_REWARD_TYPE.CaratReward )
				{
					carat += reward.count;
				}
			}
		}

		return carat;
	}
}
