/*
 * Shows one reward icon, either a skill stone or an item, and shows a tooltip for it on click.
 * SetRewardData stores the data and chooses between a loaded texture and a frame sprite. OnClick
 * reads the stored data back to build the tooltip text.
 */
using UnityEngine;

public class fcUIM_Reward_Item : MonoBehaviour 
{
	fcDataInfoSkill _data_skill = null;
	fcDataInfoItem _data_item = null;
	
	UITexture _icon;
	UISprite _sprit;
	
	void Awake()
	{
		fcGameObject.FindComponent<UITexture>(gameObject, "AngelStoneIcon", ref _icon);
		fcGameObject.FindComponent<UISprite>(gameObject, "Icon", ref _sprit);
	}
	
    /// <summary>
    /// An empty icon name hides the texture object, leaving only the sprite.
    /// </summary>
    void CreateTexture(string icon)
	{
		if(icon.Length > 0)
		{
			fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		}	
		else
		{
			_icon.gameObject.SetActive(false);
		}
	}
	
    void SetSprite(string name)
	{
		_sprit.spriteName = name;
		_sprit.MakePixelPerfect();
	}
	
    public void SetRewardData(fcDataInfoSkill skill)
    {        
		_data_skill = skill;
		// The field is stored before the null check, so passing null clears the skill that OnClick
		// would use.
		if(skill == null)
			return;
		
		CreateTexture(skill._icon_name);
		SetSprite("BTN_"+skill._item_skillstone_type+"SkillStoneBG");        
	}

    public void SetRewardData(fcDataInfoItem item)
    {    
		_data_item = item;
		if(item == null)
			return;
		
		// Checks run in this order, so an item that is both an artifact and equipment gets the
		// artifact frame. Graded frames add one to the grade value, so a grade value of 0 picks
		// BTN_Item1.
		if(item.p_is_artifact == true)
		{
			CreateTexture(string.Empty);
			SetSprite("BTN_Atifact"+((int)item.p_item_grade+1));			
		}
		else if(item.p_is_equip_item == true)
		{
			CreateTexture(string.Empty);
			SetSprite("BTN_Item"+((int)item.p_item_grade+1));			
		}
		else if(item.p_is_avatar == true)
		{
			CreateTexture(string.Empty);
			SetSprite("BTN_SubWeapon");			
		}
		else if(item.p_is_sell_item == true)
		{
			CreateTexture(string.Empty);
			SetSprite("BTN_Reward");			
		}
		else
		{
			CreateTexture(item._resouce_icon);
			SetSprite("NormalIcon");			
		}
		
	}	
	
	void OnClick()
	{
		// Skill data takes priority over item data when both are set.
		if(_data_skill != null)
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcUIM_Stage_Normal.GetRewardDesc(_data_skill));
		}
		else if(_data_item != null)
		{
			if(_data_item.p_is_artifact == true)
			{				
				// Each graded tooltip starts with the grade's color string, and the {Grade}
				// placeholder is replaced with the grade text.
				string desc = fcItemManager.GetItemGradeColorString(_data_item.p_item_grade) + fcSingleton<fcGameText>.Instance.GetText("GT_Reward_Item_Artifact");
				desc = desc.Replace("{Grade}", _data_item.GetString_GradeType());
				
				fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(desc);
			}
			else if(_data_item.p_is_equip_item == true)
			{
				string desc = fcItemManager.GetItemGradeColorString(_data_item.p_item_grade);
				// Ancient equipment uses the PVP reward text instead of the regular equipment
				// text.
				if(_data_item._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient)
				{
					desc += fcSingleton<fcGameText>.Instance.GetText("GT_Reward_Item_Equip_PVP");
				}
				else
				{
					desc += fcSingleton<fcGameText>.Instance.GetText("GT_Reward_Item_Equip");
				}
				                            
				desc = desc.Replace("{Grade}", _data_item.GetString_GradeType());
				
				fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(desc);
			}
			else if(_data_item.p_is_avatar == true)
			{
				string desc = fcItemManager.GetItemGradeColorString(_data_item.p_item_grade) + fcSingleton<fcGameText>.Instance.GetText("GT_Reward_Item_Avatar");
				desc = desc.Replace("{Grade}", _data_item.GetString_GradeType());
				
				fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(desc);
			}
			else if(_data_item.p_is_sell_item == true)
			{
				string desc = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_TYPE_Sellitem");
				
				desc += "\n\n";
				desc += fcSingleton<fcGameText>.Instance.GetText("GT_Sell_Item_Desc");
	
				fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(desc);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcUIM_Stage_Normal.GetRewardDesc(_data_item));
			}
		}
	}
}
