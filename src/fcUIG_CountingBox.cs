/*
 * Runs a modal quantity picker that shows a unit price or per-item amount, lets the player change
 * a count, and on confirmation calls a stored callback with that count. Each Show overload sets
 * the mode, the unit value, the callback and either an explicit maximum or one derived from the
 * player's balance. Then it resets the count to 1 and plays the open tween. Typing, the
 * Up/Down/Max buttons and held Up/Down all go through _InputData, which clamps the count and
 * refreshes the cost. OK either checks the balance or calls the callback, and Close clears the
 * purchase state once the closing tween ends.
 */
using UnityEngine;
using System;

public class fcUIG_CountingBox : fcUIGlobal
{
  //-----------------------------------------------------------------------------
  public enum fcE_CountingBox_Type
  {
    None,
    Purchase,      // 구매
    UseItem,       // 소모
    SellItem,      // 판매
  }

  /// <summary>
  /// Upper bound on the count when using a buff item, even if the stack is larger; for example, a
  /// stack of 30 still caps the count at 12.
  /// </summary>
  const int _USE_POTION_MAX = 12;

  const string _btn_up      = "Btn_Up";
  const string _btn_down    = "Btn_Down";
  const string _btn_max     = "Btn_Max";
  const string _btn_ok      = "BTN_Ok";
  const string _btn_cancel  = "BTN_Cancel";
  
  fcE_CountingBox_Type _cur_type = fcE_CountingBox_Type.None;

  protected fcUITween _ts        = null;

  /// <summary>
  /// Unit value: a price per unit for purchases, a per-item amount for use, or a sell price per
  /// item; multiplied by _counting in _UpdateCost.
  /// </summary>
  int _value = 0;

  UISprite  _icon           = null;
  UIInput   _input          = null;
  UITable   _tb             = null;
  UILabel   _label_info     = null;

  /// <summary>
  /// Count acts as the "no game point" sentinel here; any other value makes the balance checks use
  /// the player's item count for that point type.
  /// </summary>
  fcE_ITEM_GAMEPOINT_TYPE _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;

  public delegate void Callback_Int(int count);
  Callback_Int _call = null;


  fcE_SHOP_BUY_TYPE             _reward_type = fcE_SHOP_BUY_TYPE.None;
  fcE_VIP_CONTENTS_TYPE         _vip_type    = fcE_VIP_CONTENTS_TYPE.None;
  fcE_STAMINA_TYPE              _stamina_type = fcE_STAMINA_TYPE.None;

  /// <summary>
  /// Current chosen count, kept between 1 and _max_count by the button handlers and _InputData,
  /// except that an input of 0 is stored as 0.
  /// </summary>
  int       _counting    = 0;  
  int       _max_count   = 0;

  /// <summary>
  /// Timestamp of the previous frame; Update refreshes it every frame so the hold timer only ever
  /// adds one frame's time.
  /// </summary>
  DateTime  _update_time;
  /// <summary>
  /// Time accumulated toward the 0.8 s hold threshold, and afterwards toward each 0.1 s repeat.
  /// </summary>
  double    _update_time_sum  = 0.0;
  bool      _press            = false;
  bool      _check_press      = false;
  string    _press_btn        = string.Empty;

  /// <summary>
  /// Total price from the last _UpdateCost; the stamina callback reads it when OK fires, before
  /// Close clears it.
  /// </summary>
  int       _cost = 0;
  private void Awake()
  {
    // Up and Down are registered for press events so holding them can auto-repeat; Event_Press
    // starts the hold timer and Event_Up stops it.
    fcUIEventButton.EventPressUp(this.gameObject, _btn_up, fcE_SOUND_TYPE.Button);
    fcUIEventButton.EventPressUp(this.gameObject, _btn_down, fcE_SOUND_TYPE.Button);
    fcUIEventButton.EventClick(this.gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
    fcUIEventButton.EventClick(this.gameObject, _btn_cancel, fcE_SOUND_TYPE.Button);
    fcUIEventButton.EventClick(this.gameObject, _btn_max, fcE_SOUND_TYPE.Button);
    fcGameObject.FindComponent<UISprite>(this.gameObject, "Sprite", ref _icon, false);
    fcGameObject.FindComponent<UITable>(this.gameObject, "BuyInfo", ref _tb, false);
    
    _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "Tween", ref _ts, true);
    
    fcGameObject.FindComponent<UILabel>(this.gameObject, "Info_Label", ref _label_info, false);
    fcGameObject.FindComponent<UIInput>(this.gameObject, "Input", ref _input, false);
    // Both typing and submitting re-parse the text, so the count and cost follow every keystroke.
    _input.onChange.Add(new EventDelegate(_InputData));
    _input.onSubmit.Add(new EventDelegate(_InputData));
    // Seven digits matches the 9999999 cap that _Init_Purchase applies to a derived maximum.
    _input.characterLimit = 7;

    // The box starts hidden and is shown only by a Show call.
    this.gameObject.SetActive(false);
  }

  public void Update()
  {
    // The span is taken every frame, even when nothing is held, so a new hold does not count the
    // idle time since the last press.
    TimeSpan span = DateTime.Now - _update_time;
    _update_time = DateTime.Now;

    if( _check_press == true )
    {
      _update_time_sum += span.TotalSeconds;
      // After 0.8 s of continuous holding the box switches from waiting to repeating and restarts
      // the accumulator at zero.
      if( _update_time_sum >= 0.8 )
      {
        _press = true;
        _check_press = false;
        _update_time_sum = 0.0;
      }
    }
    if( _press == true )
    {
      _update_time_sum += span.TotalSeconds;
      // While repeating, one step fires roughly every 0.1 s; holding for 1.05 s gives steps near
      // 0.9 s and 1.0 s.
      if( _update_time_sum >= 0.1 )
      {
        Event_Click(_press_btn);
        _update_time_sum = 0.0;
      }
    }
  }


  // 뒤로가기 버튼을 눌렀을때.
  public override bool OnBack()
  {
    // Returns true only when the box was open and has now started closing, so the caller can tell
    // the back press was used.
    if( this.gameObject.activeSelf == true )
    {
      Close();
      return true;
    }
    return false;
  }


  void Event_Press(string strName)
  {
    if( strName == _btn_up )
    {
      _press_btn = _btn_up;
      _check_press = true;
    }
    else if( strName == _btn_down )
    {
      _press_btn = _btn_down;
      _check_press = true;
    }
  }

  /// <summary>
  /// Releasing stops any auto-repeat and then performs one step, so a short tap changes the count
  /// by exactly one.
  /// </summary>
  void Event_Up(string strName)
  {
    _check_press = false;
    _press = false;
    _press_btn = string.Empty;

    Event_Click(strName);
  }


  void Event_Click(string name)
  {
    if( name == _btn_up )
    {
      // Refuses to step past the maximum; with _max_count 5 and _counting 5, Up does nothing.
      if( _max_count < _counting + 1 )
        return;
      // The new count is written as text and re-parsed so clamping, formatting and cost stay in
      // one place.
      _input.value = (_counting + 1).ToString();
      _InputData();
    }
    else if( name == _btn_down )
    {
      // Refuses to go below 1; with _counting 1, Down does nothing.
      if( 1 > _counting -1 )
        return;

      _input.value = (_counting - 1).ToString();
      _InputData();
    }
    else if( name == _btn_max )
    {
      _input.value = _max_count.ToString();
      _counting = _max_count;
      _InputData();
    }
    else if( name == _btn_ok )
    {
      // The box closes after OK in every mode; a failed purchase also closes through
      // _FailPurchase.
      if( _cur_type == fcE_CountingBox_Type.Purchase )
        _Process_Purchase();
      else if( _cur_type == fcE_CountingBox_Type.UseItem ||
               _cur_type == fcE_CountingBox_Type.SellItem )
        _Process_Basic();

      
      this.Close();
    }
    else if( name == _btn_cancel )
      this.Close();
  }

  public void Show(string contents, fcE_REWARD_TYPE type, int value, int max_count = 0, Callback_Int call = null)
  {
    this.gameObject.SetActive(true);
    // A value of 0 for max_count makes _Init_Purchase derive the maximum from the balance divided
    // by this unit price.
    _value = value;
    _call = call;

    fcSingleton<fcUIManager>.Instance.SetUILabel(   this.gameObject, "Contents_Label", contents);

    // Reward types not listed leave _reward_type as it was, which is None after Close.
    switch( type )
    {
    case fcE_REWARD_TYPE.Gold:
      _reward_type = fcE_SHOP_BUY_TYPE.Gold;
      break;
    case fcE_REWARD_TYPE.CaratPurchase:
      _reward_type = fcE_SHOP_BUY_TYPE.Carat_Purchase;
      break;
    case fcE_REWARD_TYPE.CaratReward:
      _reward_type = fcE_SHOP_BUY_TYPE.Carat;
      break;
    }

    _tb.gameObject.SetActive(true);
    _label_info.gameObject.SetActive(false);

    _icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(type);
    _icon.MakePixelPerfect();

    _cur_type = fcE_CountingBox_Type.Purchase;
    _Init_Purchase(max_count);
  }

  //2015-12-31 : VIP 계산을 위해 추가
  public void Show(string contents, fcE_VIP_CONTENTS_TYPE vip_type, fcE_REWARD_TYPE type, int purchase_count, Callback_Int call = null)
  {
    this.gameObject.SetActive(true);
    _call = call;

    fcSingleton<fcUIManager>.Instance.SetUILabel(   this.gameObject, "Contents_Label", contents);

    switch( type )
    {
    case fcE_REWARD_TYPE.Gold:
      _reward_type = fcE_SHOP_BUY_TYPE.Gold;
      break;
    case fcE_REWARD_TYPE.CaratPurchase:
      _reward_type = fcE_SHOP_BUY_TYPE.Carat_Purchase;
      break;
    case fcE_REWARD_TYPE.CaratReward:
      _reward_type = fcE_SHOP_BUY_TYPE.Carat;
      break;
    }

    _tb.gameObject.SetActive(true);
    _label_info.gameObject.SetActive(false);

    _icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(type);
    _icon.MakePixelPerfect();

    

    // The unit price is zeroed so the cost comes entirely from the per-purchase stamina or mission
    // tables summed in _UpdateCost.
    _value = 0;

    _cur_type = fcE_CountingBox_Type.Purchase;
    // Set before _Init_Purchase because _Init_Purchase calls _UpdateCost, which reads _vip_type to
    // decide whether to add those table costs.
    _vip_type = vip_type;
    _Init_Purchase(purchase_count);
  }


  public void Show(fcE_STAMINA_TYPE type, bool is_shop = false)
  {
    // Hidden first, so the box stays closed on every early return below.
    this.gameObject.SetActive(false);

    // vip 체력 구매 가능 횟수 
    if( _PurchaseStaminaCheck(type) == true )
      return;

    // 체력 게이지 최대치 계산.
    if( MaxStaminaCheck(type, fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum(type)) == false )
      return;


    //상황에 따라 구매 못하는 체력.
    if( type == fcE_STAMINA_TYPE.BattleZone )
    {
      if( fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.BattlePointTotal) == true )
      {
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Time_Not_Purchase_Stamina");
        return;
      }
    }
    else if( type == fcE_STAMINA_TYPE.WorldBoss )
    {
      if( fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.WorldBossTotal) == true )
      {
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Time_Not_Purchase_Stamina");
        return;
      }
    }
    else if( type == fcE_STAMINA_TYPE.RankingMatch )
    {
      if( fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.RankingMatchTotal) == true )
      {
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Time_Not_Purchase_Stamina");
        return;
      }
    }
    else if( type == fcE_STAMINA_TYPE.DeathMatch )
    {
      if( fcSingleton<fcPlayerInfo>.Instance.IsMissionCalculationTime(fcE_RANKING_TYPE.DeathMatchTotal) == true )
      {
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Time_Not_Purchase_Stamina");
        return;
      }
    }

    fcDataInfoShop shop_data = null;
    
    // Finds the first shop row that sells stamina of this type.
    foreach(fcDataInfoBase shop_value in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
    {
      shop_data = (fcDataInfoShop)shop_value;
      if( shop_data._shop_sell_type != fcE_SHOP_SELL_TYPE.Stamina )
        continue;

      if( shop_data._stamina_type != type )
        continue;
      break;
    }
    
    if( shop_data == null )
      return;

    int purchase_count = 0;
    int vip_count = 0;

    // Must be set before the VIP Show call so that _UpdateCost can add the per-purchase stamina
    // prices.
    _stamina_type = type;
    purchase_count = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina_purchase_count[(int)type];
    // Normal stamina uses its own VIP right, and every other type shares StaminaPurchaseRight; the
    // same choice is repeated for vip_type below.
    vip_count = fcSingleton<fcDataManager>.Instance.GetVipContentsValue(fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip, type == fcE_STAMINA_TYPE.Normal ? fcE_VIP_CONTENTS_TYPE.NormalStaminaPurchaseRight : fcE_VIP_CONTENTS_TYPE.StaminaPurchaseRight);


    // Builds the prompt by appending templates; each placeholder is filled right after its
    // template is appended, before a later template that reuses {Value} is added.
    fcGameText.Reset();

    //구매할 수 있는 타입이 2개(일반,전투)
    //타입 text 미입력으로인해, 체력타입 text 가져와서 사용.
    string type_text = fcSingleton<fcGameText>.Instance.GetText("GT_" + shop_data._stamina_type.ToString());

    // Opened from the shop, the prompt skips the confirmation question and starts with the
    // contents line.
    if( is_shop == false )
    {
      //체력을 구매하시겠습니까? //{}구매.
      fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Stamina_Purchase_Message"));
      fcGameText.Replace("{Value}", type_text);
    }    

    int max_count = fcSingleton<fcDataManager>.Instance._other_data.GetMissionInfoStaminaMaximum(type);

    //{}{}을 {}개 채울수 있습니다.
    fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Stamina_Purchase_Contents"));
    fcGameText.Replace("{Value}", max_count.ToString());
    fcGameText.Replace("{Type}",  type_text);


    //구매 가능 횟수 : {value} / {max}
    fcGameText.Append("\n" + fcSingleton<fcGameText>.Instance.GetText("GT_Vip_PurchaseRight_Count"));
    fcGameText.Replace("{Value}", purchase_count.ToString());
    fcGameText.Replace("{Max}",   vip_count.ToString());

    fcE_VIP_CONTENTS_TYPE vip_type = type == fcE_STAMINA_TYPE.Normal ? fcE_VIP_CONTENTS_TYPE.NormalStaminaPurchaseRight : fcE_VIP_CONTENTS_TYPE.StaminaPurchaseRight;
    // The remaining purchase rights become the maximum count; for example, 5 allowed minus 2 used
    // lets the player pick up to 3.
    Show(
      fcGameText.p_temp_text, 
      vip_type, 
      fcE_REWARD_TYPE.CaratReward, 
      (vip_count - purchase_count),
      (int ct)=>
      {
        // The packet sends the chosen count and the _cost computed for it; a count of 0 sends
        // nothing.
        if( ct > 0 )
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq(shop_data, ct, _cost);
        return;
      });
  }


  // 최대치 계산.
  public bool MaxStaminaCheck(fcE_STAMINA_TYPE type, int add_value)
  {
    // Example: current 90, add 30 and a cap of 100 give 120, which exceeds the cap, so the error
    // message with the cap appears and false is returned.
    int cur_value = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina[(int)type];
    int sum_value = cur_value + add_value;

    if( fcSingleton<fcDataManager>.Instance._other_data._max_stamina_count < sum_value )
    {
      fcGameText.SetText("GT_MaxStamina_Error");
      fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data._max_stamina_count));
      fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK);
      return false;
    }

    return true;
  }

  /// <summary>
  /// Returns true when buying is blocked, meaning the used count has reached the allowed count; the
  /// error message is shown here.
  /// </summary>
  bool _PurchaseStaminaCheck(fcE_STAMINA_TYPE type)
  {
    int purchase_count = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina_purchase_count[(int)type];
    // When no VIP row matches, the allowed count is 0, so any used count of 0 or more blocks the
    // purchase.
    bool check = purchase_count >= _GetStaminaCount(type);

    if( check ==  true )
    {
      string message = fcSingleton<fcGameText>.Instance.GetText("GT_Vip_PurchaseRight_Error") + "\n";
      string type_text = fcSingleton<fcGameText>.Instance.GetText("GT_" + type.ToString()) + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Stamina");
      message = message.Replace("{Value}", type_text);
      message += fcSingleton<fcGameText>.Instance.GetText("GT_Vip_Level_Up_Please");
      fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(message, fcE_MESSAGE_BOX_TYPE.OK);
    }
    return check;
  }

  /// <summary>
  /// Looks up the VIP table row for the stamina right and the player's current VIP level and
  /// returns its integer value, or 0 when none matches.
  /// </summary>
  int _GetStaminaCount(fcE_STAMINA_TYPE type)
  {
    foreach(fcDataInfoBase value in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.VIP].Values)
    {
      fcDataInfoVIP vip_data = (fcDataInfoVIP)value;
      if( type == fcE_STAMINA_TYPE.Normal )
      {
        if( vip_data._vip_type != fcE_VIP_CONTENTS_TYPE.NormalStaminaPurchaseRight )
          continue;
      }
      else
      {
        if( vip_data._vip_type != fcE_VIP_CONTENTS_TYPE.StaminaPurchaseRight )
          continue;
      }

      if( vip_data._level != fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip )
        continue;
      return vip_data._int;
    }
    return 0;
  }


  public void Show(string contents, fcDataInfoShop data, int max, Callback_Int call)
  {
    this.gameObject.SetActive(true);
    fcSingleton<fcUIManager>.Instance.SetUILabel(   this.gameObject, "Contents_Label",              contents);

    // Unit price and currency come from the shop row, and a point type other than Count makes the
    // balance use an item count.
    _value      = data._shop_buy_value;
    _call       = call;
    _reward_type = data._shop_buy_type;
    _point_type = data._point_type;

    _tb.gameObject.SetActive(true);
    _label_info.gameObject.SetActive(false);

    _icon.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType(data._shop_buy_type, data._point_type, false);
    _icon.MakePixelPerfect();

    _cur_type = fcE_CountingBox_Type.Purchase;
    _Init_Purchase(max);
  }

  public void Show(string contents, fcItemInfo info, Callback_Int call, fcE_CountingBox_Type type)
  {
    this.gameObject.SetActive(true);
    fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Contents_Label",              contents);
    _call = call;

    // Item modes hide the price table and show a text line with the total effect or sell price
    // instead.
    _tb.gameObject.SetActive(false);
    _label_info.gameObject.SetActive(true);

    _cur_type = type;
    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_ok, "GT_OK");
    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_cancel, "GT_Cancel");


    if( type == fcE_CountingBox_Type.UseItem && info.p_data.p_is_use_buff_item == true )
    {
      // For a buff item, the maximum is the smaller of the stack size and _USE_POTION_MAX, and the
      // unit value is the item's parameter.
      _max_count = (int)((info._stack_count < _USE_POTION_MAX) ? info._stack_count : _USE_POTION_MAX);
      _value = info.p_data._int_param;
    }
    else if( type == fcE_CountingBox_Type.SellItem )
    {
      // Selling allows the whole stack, priced per item from the sell table.
      _max_count = (int)info._stack_count;
      _value = fcSingleton<fcDataManager>.Instance._other_data.GetSellItemPrice(info.p_key);
    }
    // Item modes skip _Init_Purchase, so the count is reset to 1 and the cost refreshed here.
    _counting = 1;
    _input.value = _counting.ToString();
    _label_info.text = string.Empty;

    _UpdateCost();
    if( _ts != null )
      _ts.Forward();
  }


  void _Process_Purchase()
  {
    // Checks the balance for the chosen currency against _cost; gold and carat shortfalls offer a
    // jump to the matching shop.
    if( _reward_type == fcE_SHOP_BUY_TYPE.Gold &&
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < _cost )
    {
      _FailPurchase("GT_Not_Enough_Carat_Go_Gold", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoGoldMessage);
      return;
    }
    else if( _reward_type == fcE_SHOP_BUY_TYPE.Carat &&
             fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat < _cost )
    {
      _FailPurchase("GT_Shop_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoCaratMessage);
      return;
    }
    else if( _reward_type == fcE_SHOP_BUY_TYPE.Carat_Purchase &&
             fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat < _cost )
    {
      _FailPurchase("GT_Shop_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, _GoCaratMessage);
      return;
    }
    else if( _point_type != fcE_ITEM_GAMEPOINT_TYPE.Count &&
      fcSingleton<fcPlayerInfo>.Instance.FindItemCount(_point_type) < _cost )
    {
      fcDataInfoItem have_item = fcSingleton<fcDataManager>.Instance._other_data.GetGamePointType(_point_type);

      if( have_item != null )
      {
        string message = fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Purchase_Error_2");
        message = message.Replace("{Value}", have_item.p_name);
        // The message is already built from text data, so it is shown as-is rather than looked up
        // as a key.
        _FailPurchase(message, fcE_MESSAGE_BOX_TYPE.OK, null, false);
      }
    }
    else
    {
      // Only an affordable purchase reaches the callback, which receives the chosen count.
      if( _call != null )
        _call(_counting);
    }
  }

  void _Process_Basic()
  {
    if( _call != null )
      _call(_counting);
  }


  void _Init_Purchase(int max = 0)
  {
    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_ok, "GT_OK");
    fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_cancel, "GT_Cancel");

    // A positive max is used as given; otherwise the maximum is how many units the balance covers.
    if( max > 0 )
      _max_count = max;
    else
    {
      int have = 0;
      if( _reward_type != fcE_SHOP_BUY_TYPE.None )
      {
        if( _reward_type == fcE_SHOP_BUY_TYPE.Gold )
          have = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold;
        else if( _reward_type == fcE_SHOP_BUY_TYPE.Carat )
          have = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat;
        else if( _reward_type == fcE_SHOP_BUY_TYPE.Carat_Purchase )
          have = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat;
      }
      // A game point type overrides the currency balance found above.
      if( _point_type != fcE_ITEM_GAMEPOINT_TYPE.Count )
        have = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(_point_type);
      
      // Example: a balance of 2500 at a unit price of 300 gives a maximum of 8.
      int maxcount = have/_value;
      _max_count = (maxcount >= 10000000) ? 9999999 : maxcount;
    }

    _input.value = "1";
    _counting = 1;

    _UpdateCost();
    if( _ts != null )
      _ts.Forward();
  }


  /// <summary>
  /// Recomputes the total for the current count and writes it to the price labels or the info line,
  /// depending on the mode.
  /// </summary>
  void _UpdateCost()
  {
    fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Info", true);

    if( _cur_type == fcE_CountingBox_Type.Purchase )
    {
      // Base cost is unit value times count; the VIP branch below then adds table prices for each
      // purchase in sequence.
      _cost = (int)_value * _counting;

      if( _vip_type != fcE_VIP_CONTENTS_TYPE.None )
      {
        //2015-12-31 : VIP 체력 구매 계산
        if( _stamina_type != fcE_STAMINA_TYPE.None )
        {
          int purchase_count = fcSingleton<fcPlayerInfo>.Instance.p_base_info._stamina_purchase_count[(int)_stamina_type];
          // Each unit is priced by its position in the day's purchases; with 2 already bought and
          // a count of 3, purchases 3, 4 and 5 are summed.
          for( int i = 1; i <= _counting; ++i )
            _cost += fcSingleton<fcDataManager>.Instance._other_data.GetStaminaPurchaseCost(_stamina_type, (purchase_count + i));
        }

        if( _vip_type == fcE_VIP_CONTENTS_TYPE.NormalMissionInitRight )
        {
          // Mission resets are priced the same way, starting after the selected mission's current
          // reset count.
          int cur_clear_count = fcSingleton<fcBattleRecordManager>.Instance.GetMissionInitCount(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._key);
          for( int i = 1; i <= _counting; ++i )
            _cost += fcSingleton<fcDataManager>.Instance._other_data.GetMissionInitCost(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._sub_mission_type, fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._clear_count_group_key, cur_clear_count + i);
        }
      }

      // Stays empty when affordable; when the balance is short the price text gets a color markup
      // prefix.
      string priceColor = string.Empty;

      if( _reward_type == fcE_SHOP_BUY_TYPE.Gold &&
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < _cost )
        priceColor = "[ff0000]";
      else if( _reward_type == fcE_SHOP_BUY_TYPE.Carat &&
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat < _cost )
        priceColor = "[ff0000]";
      else if( _reward_type == fcE_SHOP_BUY_TYPE.Carat_Purchase &&
        fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat < _cost )
        priceColor = "[ff0000]";

      // When the carat cost exceeds the reward carats, a second price line shows the paid-carat
      // part next to the reward-carat part.
      if( _reward_type == fcE_SHOP_BUY_TYPE.Carat &&
        _cost > fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat )
      {
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "RedCarat", true);

        int reward = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_reward_carat;
        int puchase = fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_purchase_carat;
        
        //선물 0이면 이펙트 감춤
        if( reward <= 0 )
        {
          fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Info", false);
        }

        // UseCaratCost may rewrite puchase and reward through ref; on success the red line shows
        // the adjusted value, otherwise the part the reward carats cannot cover, for example 150
        // minus 100 gives 50.
        if( fcSingleton<fcPlayerInfo>.Instance.UseCaratCost(_cost, ref puchase, ref reward) == true )
          fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "RedCost_Label", priceColor + fcSingleton<fcGameText>.Instance.GetNumberComma(puchase));
        else
          fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "RedCost_Label", priceColor + fcSingleton<fcGameText>.Instance.GetNumberComma(_cost - reward));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Cost_Label", priceColor + fcSingleton<fcGameText>.Instance.GetNumberComma(reward));
      }
      else
      {
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "RedCarat", false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Cost_Label", priceColor + fcSingleton<fcGameText>.Instance.GetNumberComma(_cost));
      }
      
      // Realigns the table after the labels and the optional red line change size.
      _tb.Reposition();
    }
    else if( _cur_type == fcE_CountingBox_Type.UseItem )
    {
      // Use mode shows count times per-item amount, for example 3 items at 10 gives 30.
      _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_Item_Use_Add_Time").Replace("{value}",(_counting * _value).ToString());
    }
    else if( _cur_type == fcE_CountingBox_Type.SellItem )
    {
      _label_info.text = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_SELL_PRICE").Replace("{price}", (_counting * _value).ToString());
    }
  }
  
  void _InputData()
  {
    // An empty text is ignored, so the count keeps its last value while the field is cleared.
    if( _input.value.Length > 0 )
    {
      string set_value = string.Empty;
      // Keeps only digits, which also drops the thousands separators written back below; "1,250"
      // parses as 1250.
      foreach( char check in _input.value )
      {
        if( check >= '0' && check <= '9' )
          set_value += check;
      }

      int count = Convert.ToInt32(set_value);
      // Positive values are clamped into 1.._max_count; with a maximum of 100, an input of 125
      // becomes 100.
      if( count > 0 )
      {
        if( count > _max_count )
          set_value = _max_count.ToString();
        if( count <= 1 )
          set_value = "1";
        count = Convert.ToInt32(set_value);
      }

      // Writes the formatted count back to both the label and the value, so the field shows the
      // clamped number.
      _input.label.text = fcSingleton<fcGameText>.Instance.GetNumberComma(count);
      _input.value = fcSingleton<fcGameText>.Instance.GetNumberComma(count);

      _counting = count;
      _UpdateCost();
    }
  }

  /// <summary>
  /// Shows the failure text, either as a text key or as literal text, then closes the box; call
  /// handles the message box answer.
  /// </summary>
  void _FailPurchase(string message, fcE_MESSAGE_BOX_TYPE type, Callback_1 call = null, bool fromGametext = true)
  {
    if( fromGametext == true )
      fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(message, type, call);
    else
      fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(message, type, call);
    this.Close();
  }

  void _GoGoldMessage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
  {
    switch( confirm )
    {
    case fcE_MESSAGE_BOX_CONFIRM_TYPE.OK:
      // The current scene is kept for return unless the player is in battle, then the gold shop
      // part opens.
      if(( int)fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.B_Battle )
      {
        fcSingleton<fcUIManager>.Instance.SetReservationScene(( fcE_UI_TYPE )fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart );
      }
      fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
      fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
      break;
    default:
      break;
    }
  }

  void _GoCaratMessage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
  {
    switch( confirm )
    {
    case fcE_MESSAGE_BOX_CONFIRM_TYPE.OK:
      if(( int )fcSingleton<fcUIManager>.Instance.m_iCurUIType != ( int )fcE_UI_TYPE.B_Battle )
      {
        fcSingleton<fcUIManager>.Instance.SetReservationScene(( fcE_UI_TYPE )fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart );
      }
      // The return scene is already set when this check stops the jump for a store without billing
      // support.
      if( fcSingleton<fcPurchaseManager>.Instance.IsBilling() == false )
      {
        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Shop_Purchase_Error_Not_Support");
        return;
      }
      fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
      fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Carat));
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// Cleanup runs only when the reverse tween finishes, so the state stays intact until then; the
  /// count and unit value are set again by each Show.
  /// </summary>
  public void Close()
  {
    _ts.Reverse(()=>
    {
      _call = null;
      _reward_type = fcE_SHOP_BUY_TYPE.None;
      _point_type = fcE_ITEM_GAMEPOINT_TYPE.Count;
      _vip_type = fcE_VIP_CONTENTS_TYPE.None;
      _stamina_type = fcE_STAMINA_TYPE.None;
      _cost = 0;
      this.gameObject.SetActive(false);
    });
  }
}
