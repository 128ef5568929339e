/*
 * Shows one reward slot in the battle result list, holding either an item or an angel stone.
 * SetData reads the icon, name, grade and count from the data tables. SetIndex must come after
 * SetData: it assigns widget depths, builds the icon and labels from those cached values, and
 * hooks OnFinish to the scale tween. Show starts the tween, may scroll the list, and fades the
 * widgets in 0.1 seconds later. When the tween finishes, OnFinish re-enables clicking and spawns
 * the hit and grade effects.
 */
using UnityEngine;

[AddComponentMenu( "dorlaNix/UI/Battle/fcUIB_ResultShowItem" )]
public class fcUIB_ResultShowItem : MonoBehaviour 
{
	fcE_REWARD_TYPE _type;
	string _icon_name;
	string _item_name;

	int _count;
	fcE_ITEM_GRADE _grade;

	fcE_ITEM_SKILLSTONE_TYPE _run_type;
	int _angel_stone_key;

	TweenScale _ts;

	UISprite _bg;
	UISprite _as_bg;
	UISprite _grade_icon;

	UITexture _icon;
	UITexture _as_icon;

	UILabel _name;
	UILabel _lbl_count;

	fcEffectObject _eo;
	int _index;

	/// <summary>
	/// When true, SetIndex leaves the count label empty.
	/// </summary>
	bool _is_equip_item = false;
	
	#region Awake
	void Awake()
	{
		_ts = gameObject.GetComponent<TweenScale>();
		
		fcGameObject.FindComponent<UITexture>( gameObject, "Icon", ref _icon, false );
		fcGameObject.FindComponent<UITexture>( gameObject, "AngelStoneIcon", ref _as_icon, false );
		fcGameObject.FindComponent<UISprite>( gameObject, "AngelStoneBG", ref _as_bg, false );
		fcGameObject.FindComponent<UISprite>( gameObject, "GradeIcon", ref _grade_icon, false );

		fcGameObject.FindComponent<UISprite>( gameObject, "BG", ref _bg, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "ItemName", ref _name, false );
		fcGameObject.FindComponent<UILabel>( gameObject, "Count", ref _lbl_count, false );
		
		// Every widget starts transparent and the tween disabled, so nothing appears until Show
		// runs and Alpha sets them all to 1.
		_ts.duration = 0.4f;
		_ts.enabled = false;
		_icon.alpha = 0.0f;
		_as_icon.alpha = 0.0f;
		_bg.alpha = 0.0f;
		_as_bg.alpha = 0.0f;
		_name.alpha = 0.0f;
		_lbl_count.alpha = 0.0f;
		_grade_icon.alpha = 0.0f;
	}
	#endregion

	//==========================================================================================
	#region set
	public void SetData( fcRewardData rd )
	{
		_type = rd.type;
		_count = rd.count;
		
		// Reset on each call, so an earlier reward's equip flag and grade badge do not carry over.
		_is_equip_item = false;
		_grade_icon.gameObject.SetActive(false);
		
		if( rd.type == fcE_REWARD_TYPE.Item )
		{
			fcDataInfoItem data_item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( rd.value, fcE_DATAINFO_TYPE.Item );
			if( data_item == null ) return;
			
			_icon_name = data_item._resouce_icon;
			_grade = data_item.p_item_grade;
			// Wraps the name in the grade's color code and closes it with "[-]", the NGUI tag that
			// ends a color span.
			_item_name = fcItemManager.GetItemGradeColorString( data_item.p_item_grade, false ) + data_item.p_name + "[-]";
			_is_equip_item = data_item.p_is_equip_item;
			
			// Only Equip, Artifact and Avatar items get a grade badge.
			if( data_item.p_item_type == fcE_ITEM_TYPE.Equip ||
				data_item.p_item_type == fcE_ITEM_TYPE.Artifact ||
				data_item.p_item_type == fcE_ITEM_TYPE.Avatar )
			{
				_grade_icon.gameObject.SetActive(true);
				_grade_icon.spriteName = fcItemInfo.GetGradeSpriteName( data_item.p_item_grade, data_item.p_item_type );
				_grade_icon.MakePixelPerfect();
			}
		}
		else if( rd.type == fcE_REWARD_TYPE.AngelStone )
		{
			fcDataInfoSkill data_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( rd.value, fcE_DATAINFO_TYPE.Skill );
			if( data_skill == null ) return;
			
			_icon_name = data_skill._icon_name;
			_run_type = data_skill._item_skillstone_type;
			_item_name = data_skill.p_name;
			// Keeps the skill key so SetIndex can look the skill up again and build its
			// name-with-count text.
			_angel_stone_key = rd.value;
		}

		// The collider stays off until OnFinish, so the slot cannot be clicked while it animates.
		gameObject.GetComponent<Collider>().enabled = false;
	}
	#endregion

	//==========================================================================================
	#region set index
	public void SetIndex( int index )
	{
		_index = index;
		// Each slot uses three depth values. For index 2: background 6, icon and name 7, angel
		// stone background 8.
		int depth = index * 3; // 범위 : index * 3 ~ index * 3 + 2

		_icon.gameObject.SetActive( false );
		_as_icon.gameObject.SetActive( false );
		_as_bg.gameObject.SetActive( false );

		_bg.depth = depth;
		_name.depth = depth + 1;
		
		if( _type == fcE_REWARD_TYPE.AngelStone )
		{
			_as_icon.gameObject.SetActive( true );
			_as_bg.gameObject.SetActive( true );
			// The background sprite name is built from the skill stone type's enum name.
			_as_bg.spriteName = "BTN_" + _run_type.ToString() + "SkillStoneBG";
			fcSingleton<fcUIManager>.Instance.CreateTexture( _as_icon, _icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			
			_as_bg.depth = depth + 2;
			_as_icon.depth = depth + 1;
			
			fcDataInfoSkill data_skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( _angel_stone_key, fcE_DATAINFO_TYPE.Skill );
			if( data_skill == null ) return;
			
			_name.text = fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount( data_skill, false, null, null );
		}
		else
		{
			_icon.gameObject.SetActive( true );
			_icon.depth = depth + 1;
			fcSingleton<fcUIManager>.Instance.CreateTexture( _icon, _icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
			
			_name.text = _item_name;
		}
		
		if( !_is_equip_item )
		{
			_lbl_count.text = _count.ToString();
		}
		else
		{
			_lbl_count.text = string.Empty;
		}
		
		EventDelegate.Add( _ts.onFinished, OnFinish );
	}
	#endregion

	//==========================================================================================
	#region show
	public void Show( fcUIScrollViewMove move, int max_cout )
	{
		_ts.enabled = true;
		// Grade_R and above get the legend slot frame; lower grades get the plain slot.
		_bg.spriteName = _grade >= fcE_ITEM_GRADE.Grade_R ? "ItemLegendSlot" : "ItemSlot";
		_bg.MakePixelPerfect();

		if( max_cout > fcUIB_Result_ShowItem.SHOW_ITEM_COUNT )
		{
			int line = ( _index - 1 ) / ( fcUIB_Result_ShowItem.SHOW_ITEM_COUNT - 1 );
			int next_line_index = fcUIB_Result_ShowItem.SHOW_ITEM_COUNT * line - ( line - 1 );
			// The list also scrolls on the last slot, so the final item comes into view.
			if( next_line_index == _index || _index == max_cout - 1 )
			{
				move.Move( _index );
			}
		}

		// Alpha is invoked by name, so it must keep that exact method name. The widgets turn
		// visible 0.1 seconds after the scale tween starts.
		Invoke( "Alpha", 0.1f );
	}

	public void Alpha()
	{
		_icon.alpha = 1.0f;
		_as_icon.alpha = 1.0f;
		_bg.alpha = 1.0f;
		_as_bg.alpha = 1.0f;
		_name.alpha = 1.0f;
		_lbl_count.alpha = 1.0f;
		_grade_icon.alpha = 1.0f;
	}
	#endregion

	//==========================================================================================
	#region on finish
	void OnFinish()
	{
		// Destroys any earlier grade effect before a new one is made, so repeated finishes do not
		// stack effects.
		if( _eo != null )
		{
			Destroy( _eo.gameObject );
		}

		gameObject.GetComponent<Collider>().enabled = true;

		fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.UIDropItemBoxItemHit_Box, gameObject, 100 );

		// Grade_A gets effect 1, Grade_R gets effect 2, and Grade_SR or higher gets effect 3;
		// other grades get only the hit-box effect.
		if( _grade == fcE_ITEM_GRADE.Grade_A )
		{
			_eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.UIDropItemBoxItemGrade1, gameObject, 100 );
		}
		else if( _grade == fcE_ITEM_GRADE.Grade_R )
		{
			_eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.UIDropItemBoxItemGrade2, gameObject, 100 );
		}
		else if( _grade >= fcE_ITEM_GRADE.Grade_SR )
		{
			_eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.UIDropItemBoxItemGrade3, gameObject, 100 );
		}
	}
	#endregion
}
