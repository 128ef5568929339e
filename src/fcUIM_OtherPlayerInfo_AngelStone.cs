/*
 * Fills another player's profile panel with a grid of their equipped skill stones and a label
 * showing their summed skill battle point. Awake finds the item root, scroll view and info window,
 * and hides the window. SetSkills is the entry point: it rebuilds the grid through _CreateItem,
 * then writes the point label. The item list is the only state kept between calls, and it is used
 * to remove the previous grid. The info button opens the info window for the same hero the grid
 * reads from.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Panel on another player's profile that lists the equipped skill stones in a grid and shows their
/// total battle point. Items are rebuilt on each call.
/// </summary>
public class fcUIM_OtherPlayerInfo_AngelStone : MonoBehaviour
{
	#region Member var...

	//-------------------------------------------------------------------------

	private const string _btn_angelstone_info = "Btn_ShowAngelStone";

	private UIScrollView _scroll;
	private GameObject _go_item;


	/// <summary>
	/// These three layout fields drive the row wrap in _CreateItem; with a count of zero or less,
	/// every item starts its own row at x 0.
	/// </summary>
	public int _width_count; // 폭에 몇개수 있는지
	public int _Width_space; // 스킬의 폭
	public int _height_space; // 스킬의 높이



	private fcUIM_OtherPlayerInfo_AngelStoneInfoWindow _info_window;
	private List<fcUIM_OtherPlayerInfo_AngelStone_Item> _items = new List<fcUIM_OtherPlayerInfo_AngelStone_Item>();

	#endregion

	#region Properties...

	//-------------------------------------------------------------------------

	public fcUIM_OtherPlayerInfo_AngelStoneInfoWindow p_info_window
	{
		get
		{
			return _info_window;
		}
		set
		{
			_info_window = value;
		}
	}

	#endregion


	private void Awake()
	{
		fcUIEventButton.EventClick( this.gameObject, _btn_angelstone_info, fcE_SOUND_TYPE.Button );

		_go_item = fcGameObject.FindChild( this.gameObject, "Items" );
		fcGameObject.FindComponent<UIScrollView>	( this.gameObject, 	"ScrollView",			ref _scroll,		false	);
		fcGameObject.FindComponent<fcUIM_OtherPlayerInfo_AngelStoneInfoWindow>	( this.gameObject, 	"AngelStoneInfoWindow",			ref _info_window,		false	);
		// The window starts hidden and opens only from the info button click.
		_info_window.gameObject.SetActive( false );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _btn_angelstone_info , "GT_SkillDeck_Tile", true );
	}

	private void Event_Click( string strName )
	{
		if( strName == _btn_angelstone_info )
		{
			( ( fcUIM_OtherPlayerInfo_AngelStoneInfoWindow ) _info_window ).gameObject.SetActive( true );
			( ( fcUIM_OtherPlayerInfo_AngelStoneInfoWindow ) _info_window ).Show( fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_hero );
		}
	}



	//-------------------------------------------------------------------------

	public void SetSkills()
	{
		_CreateItem();

		int total_point = 0;
		// Falls back to 0 when the other window has no hero, so the label still shows a number.
		total_point = fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_hero != null ? fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_hero.p_skill_controller.GetAllSkillBattlePoint() : 0;

		fcGameText.SetText( "GT_Skill_Battle_Point" );
		fcGameText.Append( "\n" + fcSingleton<fcGameText>.Instance.GetNumberComma( total_point ) );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "AngelStonePoint_Label", fcGameText.p_temp_text, false );
	}

	private void _CreateItem()
	{
		// Items from an earlier call are detached and destroyed, so the grid is rebuilt for the
		// current player.
		foreach( var old in _items ) { if( old == null ) continue; old.transform.parent = null; Destroy( old.gameObject ); }
		_items.Clear();
		
		//-----------------------------------------------------------

		foreach( var p in fcSingleton<fcUIManager>.Instance.p_titlebar.p_other_window.p_skills )
		{
			// Only grades from 1 up to the configured maximum get an item, the same range the
			// item's SetData treats as a valid grade.
			if( p.grade == 0 ) continue;
			if( p.grade > fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade ) continue;
			fcUIM_OtherPlayerInfo_AngelStone_Item item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_OtherPlayerInfo_AngelStone_Item>( _go_item.transform, "UIM_OtherPlayerInfo_SkillItem", true );
			item.SetData( p );
			_items.Add( item );
		}


		//-----------------------------------------------------------
		int count		 =	0;
		float width_pos	 =	0;
		float height_pos = 	0;

		// The layout walks the children of the item root. The old items were unparented above
		// because Unity's Destroy takes effect only at the end of the frame, so they would
		// otherwise still be laid out here. Example with width count 3, width space 100 and height
		// space 120: the first three items sit at x 0, 100 and 200 on y 0, and the fourth wraps to
		// x 0, y -120.
		foreach( Transform t in _go_item.transform )
		{
			if( count >= _width_count )
			{
				width_pos	=	0;
				count		= 	0;
				height_pos	-=	_height_space;
			}
			
			t.transform.localPosition	= 	new Vector3( width_pos, height_pos, 0 );
			
			width_pos		+=	_Width_space;
			
			count++;
		}


		//-----------------------------------------------------------

		_scroll.ResetPosition();
	}
}
