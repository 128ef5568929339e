/*
 * Checks whether the player has at least the given carat. If not, it asks with an OK/Cancel box
 * whether to go shopping. On OK it opens the shop's carat page, or shows an error when billing
 * isn't available. The player's balance isn't changed here.
 */
using UnityEngine;

/// <summary>
/// 구매 관련 유틸리티
/// </summary>
public class fcBuyUtil
{
	public static bool ConsumeCarat(int carat)
	{
		if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat < carat)
		{
			// The callback runs later, when the player answers, after this method has already
			// returned false.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Shop", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) =>
			{
				if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
				{
					// 캐릿 구매
					if(!fcSingleton<fcPurchaseManager>.Instance.IsBilling())
					{
						fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_Purchase_Error_Not_Support", fcE_MESSAGE_BOX_TYPE.OK);
						return;
					}
					
					// Shop -> 캐릿 페이지로 이동.
					fcSingleton<fcUIManager>.Instance.SetReservationScene();
					fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
					fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat));
				}
			});

			return false;
		}

		return true;
	}
}
