/*
 * Shows the result of a multi-item shop draw as a popup of boxes. SetData fills each child item
 * slot from the given item keys, in child order, and then _SetData hides the action buttons,
 * starts the effect and animation, and hides the title bar. Each opened box, whether opened by its
 * own click or by the open-all button, reports back through CheckAllOpen. Once every box is open,
 * that method stamps the time, and Update, about a second later, shows the close button and
 * decides whether the draw-again button appears. Close restores the title bar, clears the shop's
 * reference to this popup and destroys it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Shop_MultiArtifact : MonoBehaviour
{
	private const string _btn_all_open = "Btn_AllOpen";
	private const string _btn_againdraw = "Btn_AgainDraw";		
	private const string _btn_close = "Btn_Close";

	private Animator _ani;


	/// <summary>
	/// Effect started by _SetData; the previous one is passed to DestroyEffect before a new one is
	/// created.
	/// </summary>
	private fcEffectObject _effect = null;
	/// <summary>
	/// Set to true when any drawn item is a sellable consumable, and it picks the Contents_Label
	/// text in _SetData; the shown code only ever sets it to true.
	/// </summary>
	private bool _add_inven = false;
	private UISprite _point_icon;

	/// <summary>
	/// Time at which the last box was opened; Update measures the reveal delay from it.
	/// </summary>
	private DateTime _reqeust = new DateTime();
	/// <summary>
	/// True from the moment every box is open until the delayed reveal in Update runs, which limits
	/// that reveal to one run per CheckAllOpen.
	/// </summary>
	private bool _all = false;

	private List<fcUIM_Shop_MultiArtifact_Item> _items = new List<fcUIM_Shop_MultiArtifact_Item>();


	/// <summary>
	/// Event_Click compares the clicked name against these same three button names.
	/// </summary>
	private void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_all_open, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_againdraw, fcE_SOUND_TYPE.Button);
		// The order of the slots found here decides which key each slot gets in SetData.
		fcGameObject.FindComponentsInchild<fcUIM_Shop_MultiArtifact_Item>(gameObject, ref _items);
		fcGameObject.FindComponent<Animator>(gameObject, "ShopBuyArtifact_Ani", ref _ani, false);
		fcGameObject.FindComponent<UISprite>(gameObject, "Point_Icon", ref _point_icon, false);		
	}

	private void Update()
	{
		if (_all == false)
		{
			return;
		}

		// Uses wall-clock time, so the delay does not depend on frame rate: if the last box opens
		// at time T, the reveal happens on the first frame after T + 1 s.
		TimeSpan ts = DateTime.Now.Subtract(_reqeust);

		if (ts.TotalSeconds > 1.0)
		{
			// Cleared first, so the reveal below runs only once.
			_all = false;
			fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_close, true);
			

			fcDataInfoShop data = fcUIManager.Instance.p_shop_ui.p_reward_shop_data;

			// Draw-again is offered only when the shop entry still exists and the player can
			// afford another purchase of it.
			bool isPurchase = data != null && fcPlayerInfo.Instance.GetPurchaseIsPossible(data._shop_buy_type, data._shop_buy_value, data._point_type);

			if (isPurchase)
			{

				// In free-purchase mode, draw-again also needs at least one free item
				// (_free_item_key) in the inventory. Otherwise the button is hidden and the close
				// button moves to local x = 0, keeping its y.
				if (fcUIManager.Instance.p_shop_ui != null && fcUIManager.Instance.p_shop_ui.gameObject.activeSelf == true && fcUIManager.Instance.p_shop_ui.p_is_free_purchase == true)
				{
					if (data._free_item_key > 0 && fcPlayerInfo.Instance.FindItemCountByKey(data._free_item_key) > 0)
					{
						fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_againdraw, true);
					}
					else
					{
						fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_againdraw, false);
						GameObject go = fcGameObject.FindChild(gameObject, _btn_close);
						go.transform.localPosition = new Vector3(0.0f, go.transform.localPosition.y, 0.0f);
					}
				}
				else
				{
					fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_againdraw, true);
				}
			}
			else
			{
				fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_againdraw, false);
				GameObject go = fcGameObject.FindChild(gameObject, _btn_close);
				go.transform.localPosition = new Vector3(0.0f, go.transform.localPosition.y, 0.0f);
			}

			// Shows the player's balance in the currency this entry is bought with.
			if (data != null)
			{
				fcUIManager.Instance.SetGameObjectActive(gameObject, "PointUI", true);
				_point_icon.spriteName = fcUIManager.Instance.GetSpriteNameRewardType(data._shop_buy_type, data._point_type, false);
				int my_point = 0;
				// Buy types that are not listed leave my_point at 0.
				switch (data._shop_buy_type)
				{
					// For carat purchases, the reward carat balance goes into Point_Label and the
					// purchase carat balance is shown separately in RedCaratUI.
					case fcE_SHOP_BUY_TYPE.Carat:
						{
							my_point = fcPlayerInfo.Instance.p_base_info.m_reward_carat;
							fcUIManager.Instance.SetGameObjectActive(gameObject, "RedCaratUI", true);
							fcUIManager.Instance.SetUILabel(gameObject, "red_Label", fcGameText.Instance.GetNumberComma(fcPlayerInfo.Instance.p_base_info.m_purchase_carat));
						}
						break;
					case fcE_SHOP_BUY_TYPE.Carat_Purchase: my_point = fcPlayerInfo.Instance.p_base_info.m_purchase_carat; break;
					case fcE_SHOP_BUY_TYPE.Gold: my_point = fcPlayerInfo.Instance.p_base_info.m_gold; break;
					case fcE_SHOP_BUY_TYPE.PublicGuildPoint: my_point = fcPlayerInfo.Instance.p_guild_info._guild_info.public_info.point; break;
					case fcE_SHOP_BUY_TYPE.GamePoint:
                        {
                            my_point = fcPlayerInfo.Instance.FindItemCount(data._point_type);
                        }
                        break;
				}

				fcUIManager.Instance.SetUILabel(gameObject, "Point_Label", fcGameText.Instance.GetNumberComma(my_point));
			}
		}
	}

	private void Event_Click(string strName)
	{
		if (strName == _btn_all_open)
		{
			// OpenBox ignores boxes that are already open, so this opens only the rest; each call
			// then reaches CheckAllOpen through the shop UI.
			foreach (fcUIM_Shop_MultiArtifact_Item item in _items)
			{
				item.OpenBox();
			}
		}
		else if (strName == _btn_againdraw)
		{
			// Sends a repeat purchase request for the same shop entry; nothing is sent once the
			// entry has been cleared.
			if (fcUIManager.Instance.p_shop_ui.p_reward_shop_data != null)
			{
				fcNetManager.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq(fcUIManager.Instance.p_shop_ui.p_reward_shop_data, 1, 0);
			}
		}
		else if (strName == _btn_close)
		{
			// Clearing the stored entry means a later draw-again click or point check finds no
			// entry.
			fcUIManager.Instance.p_shop_ui.p_reward_shop_data = null;
			Close();
		}
	}
	/// <summary>
	/// Unlike the close button, a direct call leaves p_reward_shop_data as it is.
	/// </summary>
	public void Close()
	{
        fcUIManager.Instance.p_titlebar.Show(true);
		fcUIManager.Instance.p_shop_ui.p_multi_artifact = null;
		GameObject.Destroy(gameObject);
	}
	/// <summary>
	/// Assigns keys[i] to the i-th child slot. keys needs at least as many entries as there are
	/// slots, and each key must resolve to item data, because data is dereferenced. For example,
	/// with 10 slots, slot 3 gets keys[3].
	/// </summary>
	public void SetData(int[] keys)
	{
		int jCount = 0;
		fcDataInfoItem data = null;
		foreach (fcUIM_Shop_MultiArtifact_Item item in _items)
		{
			data = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(keys[jCount], fcE_DATAINFO_TYPE.Item);
			item.Setdata(data);
			jCount++;
			if (data.p_item_type == fcE_ITEM_TYPE.Consumable && data.p_is_sell_item == true)
			{
				_add_inven = true;
			}
		}
		_SetData();
	}
	/// <summary>
	/// Same as SetData(keys), but also passes cnt[i] as the count shown after stackable item names;
	/// cnt needs at least as many entries as there are slots.
	/// </summary>
	public void SetData(int[] keys, uint[] cnt)
	{
		int jCount = 0;
		fcDataInfoItem data = null;
		foreach (fcUIM_Shop_MultiArtifact_Item item in _items)
		{
			data = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(keys[jCount], fcE_DATAINFO_TYPE.Item);
			item.Setdata(data, (int)cnt[jCount]);
			jCount++;
			if (data.p_item_type == fcE_ITEM_TYPE.Consumable && data.p_is_sell_item == true)
			{
				_add_inven = true;
			}
		}

		_SetData();
	}

	/// <summary>
	/// Resets the popup to its pre-open state. Both action buttons and both point displays stay
	/// hidden until Update reveals them after every box is open.
	/// </summary>
	private void _SetData()
	{
		fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_againdraw, false);
		fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_close, false);

		fcUIManager.Instance.SetGameObjectActive(gameObject, "PointUI", false);
		fcUIManager.Instance.SetGameObjectActive(gameObject, "RedCaratUI", false);

		if (_add_inven == false)
		{
			fcUIManager.Instance.SetUILabel(gameObject, "Contents_Label", "GT_We_Purchase_Warehouse_Comment", true);
		}
		else
		{
			fcUIManager.Instance.SetUILabel(gameObject, "Contents_Label", string.Empty);
		}
		fcUIManager.Instance.p_titlebar.Show(false);
		fcUIManager.Instance.SetUILabelButton(gameObject, _btn_all_open, "GT_All_Open", true);
		fcUIManager.Instance.SetUILabelButton(gameObject, _btn_againdraw, "GT_AgainDraw", true);
		fcUIManager.Instance.SetUILabelButton(gameObject, _btn_close, "GT_OK", true);

		if (_effect != null)
		{
			fcEffectManager.Instance.DestroyEffect(_effect);
		}
		_effect = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShopArtifactGameble, gameObject, 120);

		if(_ani != null)
		{
			_ani.Play("ShopBuyArtifact_Ani");
		}
	}

	/// <summary>
	/// Returns at the first closed box. Only when every slot is open does it hide the open-all
	/// button and start the one-second wait that Update watches; with no slots, it passes at once.
	/// </summary>
	public void CheckAllOpen()
	{
		foreach (fcUIM_Shop_MultiArtifact_Item item in _items)
		{
			if (item.p_is_open == false)
			{
				return;
			}
		}

		fcUIManager.Instance.SetGameObjectActive(gameObject, _btn_all_open, false);
		_all = true;
		_reqeust = DateTime.Now;
	}
}
