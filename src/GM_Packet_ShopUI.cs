/// <summary>
/// Keeps the player's package purchase records in step with the server and refreshes the shop,
/// reward and main screens. Records are split by the shop data's _is_continue: positive values go
/// to p_shop_continue_item_key_list, and the rest go to p_shop_package_purchase_list with their
/// remaining time. The list reply may span several packets and clears both collections only on the
/// one marked start. The single-update reply adds or overwrites one record, may show a completion
/// message, updates open UI parts and saves the package list. A multi-purchase reply shows the
/// gamble result on the shop UI.
/// </summary>
public class fcGM_PackagePurchaseListAck : fcGameMessage {

	public fcGM_PackagePurchaseListAck()
	{

	}

	public override void SetData( byte[] pData )
	{
		fcPacket_PackagePurchaseListAck pPacket = new fcPacket_PackagePurchaseListAck();
		pPacket.ByteToPacket( pData );

		// Only the start packet clears the collections, so later packets of the same list add to
		// them.
		if(pPacket.start == true)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.Clear();
			fcSingleton<fcPlayerInfo>.Instance.p_shop_continue_item_key_list.Clear();
		}

		for( int i = 0; i < pPacket.package_purchase_cnt; ++i )
		{
			PackagePurchaseInfo purchase = pPacket.package_purchase_info[i];
			// Product types of zero or less are skipped, and so are products with no shop data.
			if( purchase.product_type <= 0 )
				continue;

			fcDataInfoShop shopInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>( purchase.product_type, fcE_DATAINFO_TYPE.Shop );
			if(shopInfo!= null)
			{
				if(shopInfo._is_continue>0)
				{
					// Removing before adding keeps one copy of each key. For example, key 7
					// arriving twice leaves a single 7.
					if( fcSingleton<fcPlayerInfo>.Instance.p_shop_continue_item_key_list.Contains( shopInfo._key) == true )
					{
						fcSingleton<fcPlayerInfo>.Instance.p_shop_continue_item_key_list.Remove( shopInfo._key );
					}

					fcSingleton<fcPlayerInfo>.Instance.p_shop_continue_item_key_list.Add(shopInfo._key);
				}
				else
				{				
					// Removing then adding lets a repeated product replace its earlier remaining
					// time.
					if( fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.ContainsKey( purchase.product_type ) == true )
					{
						fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.Remove( purchase.product_type );
					}

					fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.Add( purchase.product_type, purchase.remain_time );
				}
			}
		}
	}

	public override bool Update()
	{
		// The notice state is rechecked only when the main menu of the main scene is current.
		if(fcSingleton< fcGameManager >.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene &&
			fcSingleton< fcUIManager >.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main)
		{
			fcSingleton<fcUIManager>.Instance.p_main_ui.CheckNewNotice();
		}
		return false;
	}
}

public class fcGM_UpdatePackagePurchaseAck : fcGameMessage {

	public fcGM_UpdatePackagePurchaseAck()
	{

	}

	public override void SetData( byte[] pData )
	{
		fcPacket_UpdatePackagePurchaseAck pPacket = new fcPacket_UpdatePackagePurchaseAck();
		pPacket.ByteToPacket( pData );

		// The completion message is shown by default, including for unknown products. It is
		// suppressed for AngelStone, Item, Carat_Purchase and LevelUpPackage products, then forced
		// back on for any product with _is_continue above 0.
		bool isMessage		= true;

		fcDataInfoShop shopInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>( pPacket.package_purchase_info.product_type, fcE_DATAINFO_TYPE.Shop );
		if(shopInfo != null)
		{
			if( shopInfo._shop_sell_type == fcE_SHOP_SELL_TYPE.AngelStone ||
				shopInfo._shop_sell_type == fcE_SHOP_SELL_TYPE.Item ||
				shopInfo._shop_sell_type == fcE_SHOP_SELL_TYPE.Carat_Purchase || 
				shopInfo._shop_sell_type == fcE_SHOP_SELL_TYPE.LevelUpPackage)
			{
				isMessage = false;
			}
			if(shopInfo._is_continue > 0)
			{
				isMessage = true;
			}
		}


		if(isMessage == true)
		{
			fcSingleton< fcUIManager >.Instance.p_message_box.ShowMessageFromGameText( "GT_Shop_Complete_Cash", fcE_MESSAGE_BOX_TYPE.OK );
		}

		// Products with no shop data fall into the else branch and are recorded with their
		// remaining time.
		if(shopInfo != null && shopInfo._is_continue>0)
		{
			if( fcSingleton<fcPlayerInfo>.Instance.p_shop_continue_item_key_list.Contains( pPacket.package_purchase_info.product_type ) == true )
			{
				fcSingleton<fcPlayerInfo>.Instance.p_shop_continue_item_key_list.Remove( pPacket.package_purchase_info.product_type );
			}

			fcSingleton<fcPlayerInfo>.Instance.p_shop_continue_item_key_list.Add(pPacket.package_purchase_info.product_type);
		}
		else
		{			
			if( fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.ContainsKey( pPacket.package_purchase_info.product_type ) == false )
			{
				fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list.Add( pPacket.package_purchase_info.product_type, pPacket.package_purchase_info.remain_time );
			}
			else
			{
				fcSingleton<fcPlayerInfo>.Instance.p_shop_package_purchase_list[pPacket.package_purchase_info.product_type] = pPacket.package_purchase_info.remain_time;
			}
		}

		if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene)
		{
			if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Reward && 
				fcSingleton<fcUIManager>.Instance.m_iCurPart == (int)fcE_UI_PART.LevelUpRewardQuest)
			{
				fcSingleton<fcUIManager>.Instance.p_reward_ui.part_levelup.p_package.UpdateUI();
			}

			if(fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop && shopInfo != null)
			{
				// One-time products clear the shop UI's p_reward_shop_data. Carat_Purchase
				// products re-enter the shop's current view through ChangeScene.
				if(shopInfo._is_once == true)
				{
					fcSingleton<fcUIManager>.Instance.p_shop_ui.p_reward_shop_data = null;
				}

				if(shopInfo._shop_sell_type == fcE_SHOP_SELL_TYPE.Carat_Purchase)
				{
					fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene( fcSingleton<fcUIManager>.Instance.p_shop_ui.p_now_type );
				}
			}
		}

		// Saved under p_save_option_key after every update, whatever the scene.
		fcSingleton<fcUserConfig>.Instance.SavePackageList( fcSingleton<fcPlayerInfo>.Instance.p_save_option_key );
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.UpdateLabel();

		return false;
	}
}

public class fcGM_Packet_ItemPurchaseMultiAck : fcGameMessage {

	public fcGM_Packet_ItemPurchaseMultiAck()
	{
		
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_ItemPurchaseMultiAck pPacket = new fcPacket_ItemPurchaseMultiAck();
		pPacket.ByteToPacket( pData );

		// The gamble result is shown only while the shop UI is current in the main scene;
		// otherwise the reply is dropped.
		if(fcSingleton< fcGameManager >.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene &&
			fcSingleton< fcUIManager >.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop &&
			fcSingleton< fcUIManager >.Instance.p_shop_ui != null )
		{
			fcSingleton<fcUIManager>.Instance.p_shop_ui.ShowMultiGamble( pPacket.item_key, pPacket.item_cnt );
		}
	}

	public override bool Update()
	{
		return false;
	}
}
