/*
 * Shows a detail popup for a shop entry or for a skill stone, using the same panel with different
 * children switched on. Each SetItemPopup overload activates the background and tween object,
 * fills the icon, title, price and contents, and then plays the open tween. The contents text goes
 * through _SetLabel, which sizes the background to the text and resets the scroll view. Close
 * plays the tween in reverse and hides the tween object and background only when the reverse
 * finishes. OnBack treats the popup as open while the tween object is active.
 */
using UnityEngine;

public class fcUIG_ShopPopup : fcUIGlobal
{
	const string _bg = "BackBG";
	const string _close = "Btn_Exit";

	/// <summary>
	/// OnBack reads this tween's object state, and Close hides it.
	/// </summary>
	fcUITween _ts;

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _close, fcE_SOUND_TYPE.Button);
		_ts = fcGameObject.FindComponent<fcUITween>(gameObject, "Tween", ref _ts, true);
	}

	public override bool OnBack()
	{
		if(_ts.gameObject.activeSelf == true)
		{
			Close();
			return true;
		}
		return false;
	}

	void Event_Click(string strName)
	{
		if(strName == _close || _bg == strName)
		{
			Close();
		}
	}

	/// <summary>
	/// For a shop entry, the angel-stone widgets are hidden and the reward texture is used instead.
	/// </summary>
	public void SetItemPopup(fcDataInfoShop data)
	{
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _bg, true);
		_ts.gameObject.SetActive(true);

		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "AngelStone", false);
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "AngelStoneTex", false);
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward_Texture", true);

		UITexture reward_texture = null;
		
		fcGameObject.FindComponent<UITexture>(gameObject, "Reward_Texture", ref reward_texture);
		reward_texture.material = null;

		// A set _icon is loaded with an alpha texture, and otherwise _icon_r is used. A plain item
		// entry without a random group then overrides either one with the item's own icon.
		if(data._icon != string.Empty)
		{
			fcSingleton<fcUIManager>.Instance.CreateTexture(reward_texture, data._icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.CreateTexture(reward_texture, data._icon_r, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		}


		if(data._shop_sell_type == fcE_SHOP_SELL_TYPE.Item &&
			data._random_group_key <= 0)
		{
			fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(data._shop_param1, fcE_DATAINFO_TYPE.Item);
			if(item != null)
			{
				fcSingleton<fcUIManager>.Instance.CreateTexture(reward_texture, item._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
			}
		}
		// Scaling comes after MakePixelPerfect, which sizes the widget to the texture. For
		// example, a 100x100 icon ends up drawn at 150x150.
		reward_texture.MakePixelPerfect();
		reward_texture.transform.localScale = new Vector3(reward_texture.transform.localScale.x * 1.5f, reward_texture.transform.localScale.y * 1.5f, 0);
		// Paid entries show a currency sprite and a price. Purchase entries take the price string
		// from the purchase manager, and other paid types format _shop_buy_value with commas. Free
		// entries hide the sprite and show the GT_Free text.
		if(data._shop_buy_type != fcE_SHOP_BUY_TYPE.Free)
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Buy_Type", true);
			fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Buy_Type", fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(data._shop_buy_type, data._point_type, true));

			string price = data._shop_buy_type == fcE_SHOP_BUY_TYPE.Purchase ? fcSingleton<fcPurchaseManager>.Instance.GetPrice(data) : fcSingleton<fcGameText>.Instance.GetNumberComma(data._shop_buy_value);
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Buy_Value_Label", price, false);

		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Buy_Type", false);
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Buy_Value_Label", "GT_Free", true);
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", data._shop_name, false);
		// The contents text comes from the shared fcGameText buffer, so it must be read before
		// anything else writes to that buffer.
		_SetLabel(_GetContentsLabel(data));
	
		if(_ts != null)
		{
			_ts.Forward(null);
		}
	}

	/// <summary>
	/// For a skill stone, the angel-stone widgets are shown and the reward texture is hidden. The
	/// body text is the stone's name and count line, a newline, and its ability text at the hero's
	/// level. That text uses the matching skill the hero owns, as returned by FindSkill.
	/// </summary>
	public void SetItemPopup(fcDataInfoSkill data, int count, fcE_SHOP_BUY_TYPE type, int buy)
	{
		_ts.gameObject.SetActive(true);
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _bg, true);
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "AngelStone", true);
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "AngelStoneTex", true);
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward_Texture", false);

		UITexture reward_texture = null;
		fcGameObject.FindComponent<UITexture>(gameObject, "AngelStoneTex", ref reward_texture);
		fcSingleton<fcUIManager>.Instance.CreateTexture(reward_texture, data._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

		UISprite sprite = null;
		fcGameObject.FindComponent<UISprite>(gameObject, "AngelStone", ref sprite);
		sprite.spriteName = fcSingleton<fcUIManager>.Instance.GetAngelStoneSpriteName(data._item_skillstone_type);


		fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(data._key);

		string info = string.Empty;
		info	= fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount(data, true, null, null);
		info	+=	"\n";
		string add_ability_string;
		string ability = data.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, skill, out add_ability_string, false);
		info	+=	ability;

		_SetLabel(info);

		// The title is built in the shared buffer as the name, then " x ", then the count. A count
		// of 3 gives "Name x 3".
		fcGameText.Reset();
		fcGameText.Append(data.p_name);
		fcGameText.Append(" x " + count.ToString());

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", fcGameText.p_temp_text, false);
		
		fcSingleton<fcUIManager>.Instance.SetSprite(this.gameObject, "Buy_Type", fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(type, fcE_ITEM_GAMEPOINT_TYPE.Count, false));

		// The buy value is shown as a comma-formatted number, with no purchase-manager price
		// lookup.
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Buy_Value_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(buy), false);

		if(_ts != null)
		{
			_ts.Forward(null);
		}
	}

	/// <summary>
	/// Returns the shared fcGameText buffer; it is cleared first and written only for box items, so
	/// other entries get an empty string.
	/// </summary>
	string _GetContentsLabel(fcDataInfoShop data)
	{
		fcGameText.Reset();
		if(data._random_group_key > 0)
		{
			// Entries with a random group key get their contents from the UI manager, with true
			// passed as its second argument.
			fcSingleton<fcUIManager>.Instance.GetShopDataContents(data, true);
		}

		if(data._shop_sell_type == fcE_SHOP_SELL_TYPE.Item && 
			data._random_group_key <= 0)
		{
			fcDataInfoItem item_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(data._shop_param1, fcE_DATAINFO_TYPE.Item);
			if(item_data.p_is_use_item == true)
			{
				if(item_data.p_item_use_type == fcE_ITEM_USE_TYPE.Box ||
					item_data.p_item_use_type == fcE_ITEM_USE_TYPE.RandomBox ||
					item_data.p_item_use_type == fcE_ITEM_USE_TYPE.SelectBox)
				{
					// The buffer is reset again so that box items show only their use description
					// for the hero's character type.
					fcGameText.Reset();
					fcGameText.Append(item_data.GetUseItemInfo(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, false));
				}
			}
		}
		
		return fcGameText.p_temp_text;
	}

	/// <summary>
	/// Looks up the contents widgets each time. It sets the text, gives the background the label's
	/// height so it grows with the text, and resets the scroll view to the top pivot.
	/// </summary>
	void _SetLabel(string contents)
	{
		UISprite bg = null;
		UILabel label = null;
		fcUIScrollView scrollView = null;
		fcGameObject.FindComponent<UISprite>(gameObject, "Label_Bg", ref bg);
		fcGameObject.FindComponent<UILabel>(gameObject, "Contents_Label", ref label);
		fcGameObject.FindComponent<fcUIScrollView>(gameObject, "ScrollView", ref scrollView);

		label.text = contents;
		bg.height = label.height;

		scrollView.SetPivot(UIWidget.Pivot.Top, -1);
	}

	/// <summary>
	/// The popup counts as open for OnBack until the reverse tween completes and the callback
	/// deactivates the tween object.
	/// </summary>
	public void Close()
	{
		_ts.Reverse(delegate()
		{
			_ts.gameObject.SetActive(false);
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, _bg, false);
		});
	}
}
