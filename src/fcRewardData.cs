/// <summary>
/// Describes one reward as a type, a value and a count, and shows it as a tooltip. The value's
/// meaning depends on the type: a skill key for AngelStone, an item key for Item, and a stamina
/// type for Stamina. ShowContents clears the shared fcGameText buffer first. For an angel stone it
/// then sets the player's character-type label and appends the stone's name and skill text for the
/// hero's level. For an item it appends the name and either use info or the description, and for
/// stamina, gold or carat types it appends the localized label. Every type except AngelStone and
/// Item also gets a comma-formatted " x" count. The tooltip receives the built text plus the extra
/// string from the skill text, which stays empty for other types.
/// </summary>
public class fcRewardData
{
	public fcE_REWARD_TYPE type;
	public int value;
	public int count;

	public fcRewardData(fcE_REWARD_TYPE type_param = fcE_REWARD_TYPE.None, int value_param = 0, int count_param = 0)
	{
		type = type_param;
		value = value_param;
		count = count_param;
	}

	public void Reset()
	{
		type = fcE_REWARD_TYPE.None;
		value = 0;
		count = 0;
	}

	public void ShowContents()
	{
		fcGameText.Reset();
		string _temp_str = string.Empty;

		if(type == fcE_REWARD_TYPE.AngelStone)
		{
			var _data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(value, fcE_DATAINFO_TYPE.Skill);
			var _skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(_data._key);
			fcGameText.SetText("GT_CHARACTER_TYPE_" + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type);
			fcGameText.Append("\n\n");
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount(_data, true, null, null) + "\n");
			string _temp = _data.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, _skill, out _temp_str, false);
			fcGameText.Append(_temp);
		}
		else if (type == fcE_REWARD_TYPE.Item)
		{
			var _data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(value, fcE_DATAINFO_TYPE.Item);
			fcGameText.Append("-" + _data.p_name + "\n");
			if (_data.p_is_use_item)
			{
				fcGameText.Append(_data.GetUseItemInfo(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_character_type, false));
			}
			else
			{
				fcGameText.Append(_data._desc);
			}
		}
		else if (type == fcE_REWARD_TYPE.Stamina)
		{
			fcE_STAMINA_TYPE _stamine_type = (fcE_STAMINA_TYPE)value;
			string _temp = fcSingleton<fcGameText>.Instance.GetText("GT_" + _stamine_type.ToString(), true);
			fcGameText.Append(_temp + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Stamina", true));
		}
		else if(type == fcE_REWARD_TYPE.Gold)
		{
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Gold", true));
		}
		else if (type == fcE_REWARD_TYPE.CaratPurchase)
		{
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_CaratPurchase", true));
		}
		else if (type == fcE_REWARD_TYPE.CaratReward)
		{
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_CaratReward", true));
		}

		if(type != fcE_REWARD_TYPE.AngelStone && type != fcE_REWARD_TYPE.Item)
		{
			fcGameText.Append(" x" + fcSingleton<fcGameText>.Instance.GetNumberComma(count));
		}

		fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcGameText.p_temp_text, _temp_str);
	}
}
