/*
 * One grid cell for a skill stone. SetData resolves the skill data from the key, then fills the
 * icon, stone type sprite, grade badge, name, level and reinforce labels. Clicking the cell builds
 * a tooltip from the stone name and skill text, looked up against the other player's hero so that
 * hero's level and matching skill are used.
 */
using UnityEngine;

public class fcUIM_OtherPlayerInfo_AngelStone_Item : MonoBehaviour
{
	#region Member var...
	
	//-------------------------------------------------------------------------
	const string _btn_info				= "Angelstone";

	UITexture	_icon;
	UISprite	_angel_type;
	UISprite	_grade;
	fcDataInfoSkill _skill_data;

	BoxCollider _box;

	UILabel _skill_reinforce;
	UILabel _skill_transcendence;
	
	#endregion

	#region Properties...	
	//-------------------------------------------------------------------------
	
	
	public BoxCollider p_box	{	set { _box	=	value;	}	get{	return _box;	}  }
	
	#endregion
	#region System...
	
	private void Awake()
	{
		fcUIEventButton.EventClick( this.gameObject, _btn_info, fcE_SOUND_TYPE.Button );
		
		// All child references are found once here; SetData and the click handler use them without
		// checks, except the reinforce and ultimate labels, which are null-checked before use.
		fcGameObject.FindComponent<UITexture>			( this.gameObject,	"SkillIcon",			ref _icon,					false	);
		fcGameObject.FindComponent<UISprite>			( this.gameObject,	"SkillType",			ref _angel_type,			false	);
		fcGameObject.FindComponent<UISprite>			( this.gameObject,	"Grade",				ref _grade,					false	);
		fcGameObject.FindComponent<BoxCollider>			( this.gameObject,	_btn_info,				ref _box,					false	);
		fcGameObject.FindComponent<UILabel>				( this.gameObject,	"SkillReinforce",		ref _skill_reinforce,		false	);
		fcGameObject.FindComponent<UILabel>				( this.gameObject,	"UltimateLabel",		ref _skill_transcendence,	false	);
	}
		
	private void Event_Click( string strName )
	{
		if( strName == _btn_info )
		{
			// 스킬 정보 툴팁
			string skill_name = string.Empty;

			// Looks up the hero's own instance of this skill by key; the name and skill text calls
			// take it alongside the static data.
			fcSkill my_skill = fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_hero.p_skill_controller.FindSkill( _skill_data._key );

			skill_name += fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount( _skill_data, true, my_skill,null ) + "\n"; // 천사석 이름

			string tooltip_title = string.Empty;
			string tooltip		= _skill_data.ToGameText_Skill( fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_hero.p_level, my_skill, out tooltip_title, false );

			skill_name += tooltip;
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip( skill_name, _skill_data.p_name );
		}
	}
	
	#endregion

	#region Del...
	//-------------------------------------------------------------------------

	public void SetData( SkillInfo data)
	{
		_skill_data	=	fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( data.skill_key, fcE_DATAINFO_TYPE.Skill );
		
		//-----------------------------------------------------------
		
		fcSingleton<fcUIManager>.Instance.CreateTexture( _icon, _skill_data._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );


		//-----------------------------------------------------------
		
		switch(_skill_data._item_skillstone_type)
		{
		// Stone types other than Active and Passive leave the sprite unchanged.
		case fcE_ITEM_SKILLSTONE_TYPE.Active	: _angel_type.spriteName	=	"Icon_SkillStoneActive";			break;
		case fcE_ITEM_SKILLSTONE_TYPE.Passive	: _angel_type.spriteName	=	"Icon_SkillStonePassive";			break;
		}
		
		//-----------------------------------------------------------
		
		if(data.grade > 0 && data.grade <= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade ) 
		{
			// Grades above 6 share the Grade7 badge and show the excess in the transcendence
			// label, e.g. grade 9 gives Grade7 with 3. Grades 1 to 6 use their own sprite and
			// clear that label, and grades outside 1 to the configured maximum hide the badge.
			if(data.grade > 6)
			{
				_grade.spriteName	=	 "Grade7";
				if( _skill_transcendence != null )
				{
					_skill_transcendence.text = ( data.grade - 6 ).ToString();
				}
			}
			else
			{
				_grade.spriteName	=	"Grade" + data.grade;
				if( _skill_transcendence != null )
				{
					_skill_transcendence.text = string.Empty;
				}
			}
		}
		else _grade.gameObject.SetActive( false );
		
		// Runs in every case, including when the badge was just hidden.
		_grade.MakePixelPerfect();
		
		//-----------------------------------------------------------
		
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "SkillNameLabel", _skill_data.p_name, false );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "SkillLevel", "Lv." + data.level, false );

		//-----------------------------------------------------------

		if( _skill_reinforce != null )
		{
			// Cleared first so a level of 0 or less shows nothing; a level of 2 shows +2.
			_skill_reinforce.text = string.Empty;
			if( data != null && data.reinforce_level > 0  )
			{
				_skill_reinforce.text = "+" + data.reinforce_level;
			}
		}
		
	}

	#endregion
}
