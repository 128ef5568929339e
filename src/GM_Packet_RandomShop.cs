/// <summary>
/// Applies random-shop list, purchase and refresh replies to the player info and shop UI. A list
/// reply stores the refresh count, seeds p_random_item_list with every AngelStoneGroup shop key
/// when the list is empty, and then works on the normal random shop only. There, each received
/// detail is attached to the list key whose shop data has a _shop_param1 equal to the detail index.
/// The raw info is also stored by shop type on the shop UI while it is active, and Update refreshes
/// VIP data and random items while the shop UI is current. Purchase replies mark the sold index;
/// refresh replies are only parsed.
/// </summary>
public class fcGM_Packet_RandomShopListAck : fcGameMessage {

	public fcGM_Packet_RandomShopListAck()
	{
		
	}

	/// <summary>
	/// Writes the given info into the shop UI slot for shop_type only when the UI exists and its
	/// object is active. Otherwise the info is dropped.
	/// </summary>
	public fcGM_Packet_RandomShopListAck( int shop_type, RandomShopInfo random_shop_info )
	{
		if( fcSingleton<fcUIManager>.Instance.p_shop_ui != null &&
			fcSingleton<fcUIManager>.Instance.p_shop_ui.gameObject.activeSelf == true)
		{
			fcSingleton<fcUIManager>.Instance.p_shop_ui.p_random_info[shop_type] = random_shop_info;
		}
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_RandomShopListAck pPacket = new fcPacket_RandomShopListAck();
		pPacket.ByteToPacket( pData );

		fcSingleton<fcPlayerInfo>.Instance.p_shopitem_init_count = pPacket.shop_refresh_count;

		// Seeding only happens while the list is empty. Entries start as null until a detail is
		// matched to them below.
		if( fcSingleton< fcPlayerInfo >.Instance.p_random_item_list.Count <= 0 )
		{
			foreach( fcDataInfoBase data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values )
			{
				fcDataInfoShop shop_info = (fcDataInfoShop)data;

				if( shop_info._shop_sell_type != fcE_SHOP_SELL_TYPE.AngelStoneGroup ) continue;

				// Removing before Add avoids the exception that Dictionary.Add throws on a
				// duplicate key.
				if( fcSingleton<fcPlayerInfo>.Instance.p_random_item_list.ContainsKey( shop_info._key ) == true )
				{
					fcSingleton<fcPlayerInfo>.Instance.p_random_item_list.Remove( shop_info._key );
				}

				fcSingleton<fcPlayerInfo>.Instance.p_random_item_list.Add( shop_info._key, null );
			}
		}

		if(pPacket.shop_type == (int)fcSingleton<fcDataManager>.Instance._other_data._normal_random_shop_key)
		{
			foreach(RandomShopInfoDetail item in pPacket.random_shop_info.random_shop_info_detail)
			{
				// Each detail goes to the first key, in enumeration order, whose _shop_param1
				// matches; the inner loop then breaks. For example, details with index 1 and 2
				// fill the keys whose _shop_param1 is 1 and 2. Keys with no shop data are skipped.
				foreach(int key in fcSingleton<fcPlayerInfo>.Instance.p_random_item_list.Keys)
				{
					fcDataInfoShop shopInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(key, fcE_DATAINFO_TYPE.Shop);
					if(shopInfo == null)
					{
						continue;
					}
					else
					{
						if(item.index != shopInfo._shop_param1)
						{
							continue;
						}

						fcSingleton<fcPlayerInfo>.Instance.p_random_item_list[key] = item;
						break;
					}
				}
			}
		}

		if( fcSingleton<fcUIManager>.Instance.p_shop_ui != null &&
			fcSingleton<fcUIManager>.Instance.p_shop_ui.gameObject.activeSelf == true)
		{
			fcSingleton<fcUIManager>.Instance.p_shop_ui.p_random_info[(int)pPacket.shop_type] = pPacket.random_shop_info;
		}

	}

	public override bool Update()
	{
		if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop && 
			fcSingleton<fcUIManager>.Instance.p_shop_ui != null )
		{
			fcSingleton<fcUIManager>.Instance.p_shop_ui.SetVIPData();
			fcSingleton<fcUIManager>.Instance.p_shop_ui.p_scr.SetRandomItem();
		}

		return false;
	}
}

public class fcGM_Packet_RandomShopPurchaseAck : fcGameMessage {

	public fcGM_Packet_RandomShopPurchaseAck()
	{
		
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_RandomShopPurchaseAck pPacket = new fcPacket_RandomShopPurchaseAck();
		pPacket.ByteToPacket( pData );

		if( fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Shop && 
			fcSingleton<fcUIManager>.Instance.p_shop_ui != null )
		{
			// Marks the entry at the packet's index as sold out, only while the shop UI is the
			// current UI.
			fcSingleton<fcUIManager>.Instance.p_shop_ui.p_scr.SoldOutItem( pPacket.index );
		}
	}

	public override bool Update()
	{
		return false;
	}
}

public class fcGM_Packet_RandomShopRefreshAck : fcGameMessage {

	public fcGM_Packet_RandomShopRefreshAck()
	{
		
	}

	public override void SetData( byte[] pData )
	{
		// The reply is parsed, but nothing from it is applied.
		fcPacket_RandomShopRefreshAck pPacket = new fcPacket_RandomShopRefreshAck();
		pPacket.ByteToPacket( pData );
	}

	public override bool Update()
	{
		return false;
	}
}
