/*
 * Offers six item category filter buttons: all, weapon, armour, accessory, artifact and
 * consumable. When a button is clicked, the filter value and the label text of that button are
 * passed to the _update_filter delegate. ResetUILabel, run from Awake, registers the buttons, sets
 * their localized labels and stores each filter value.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_Filter : MonoBehaviour
{
	/// <summary>
	/// Receives the chosen filter value (0 to 5) and the label text shown on that button.
	/// </summary>
	public delegate void UpdateFilter( int value, string text );

	private static readonly int _btn_count = 6;

	// 0 : 전체보기
	// 1 : 검 
	// 2 : 방어구
	// 3 : 장신구
	// 4 : 성물
	// 5 : 소모품

	private GameObject[] _lst_button = new GameObject[ _btn_count ];
	private UILabel[] _lst_label = new UILabel[ _btn_count ];
	/// <summary>
	/// The filter value for each button; here it equals the button's index.
	/// </summary>
	private int[] _lst_value = new int[ _btn_count ];

	private UIPlayTween _play_tween = null;

	public UpdateFilter _update_filter = null;

	void Awake()
	{
		ResetUILabel();
	}

	/// <summary>
	/// Reports whether a tween target exists and is currently shown.
	/// </summary>
	public bool IsTweenTagetEnable()
	{
		return _play_tween != null && _play_tween.tweenTarget.activeSelf;
	}

	/// <summary>
	/// Hides the tween target and rewinds all of its tweeners, so the next play starts from the
	/// beginning.
	/// </summary>
	public void ResetTween()
	{
		if( IsTweenTagetEnable() == false )
			return;

		_play_tween.tweenTarget.SetActive( false );
		UITweener[] tweeners = _play_tween.tweenTarget.GetComponents< UITweener >();
		foreach( UITweener item in tweeners )
		{
			item.ResetToBeginning();
		}
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// Each block registers one button, looks up its "Label" child, sets the localized text and
	/// stores the value, then advances tabIndex. The order defines the index for all three arrays.
	/// </summary>
	public void ResetUILabel()
	{
		int tabIndex = 0;

		_lst_button[ tabIndex ] = fcUIEventButton.EventClick( this.gameObject, "Btn_Show_All", fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent< UILabel >( _lst_button[ tabIndex ], "Label", ref _lst_label[ tabIndex ] );
		if( _lst_label[ tabIndex ] != null )
		{
			_lst_label[ tabIndex ].text = fcSingleton< fcGameText >.Instance.GetText( "GT_ITEM_FILTER_ALL" );
		}
		_lst_value[ tabIndex ] = 0;
		tabIndex++;

		_lst_button[ tabIndex ] = fcUIEventButton.EventClick( this.gameObject, "Btn_Show_Weapon", fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent< UILabel >( _lst_button[ tabIndex ], "Label", ref _lst_label[ tabIndex ] );
		if( _lst_label[ tabIndex ] != null )
		{
			_lst_label[ tabIndex ].text = fcSingleton< fcGameText >.Instance.GetText( "GT_ITEM_TYPE_Weapon" );
		}
		_lst_value[ tabIndex ] = 1;
		tabIndex++;
		
		_lst_button[ tabIndex ] = fcUIEventButton.EventClick( this.gameObject, "Btn_Show_Armor", fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent< UILabel >( _lst_button[ tabIndex ], "Label", ref _lst_label[ tabIndex ] );
		if( _lst_label[ tabIndex ] != null )
		{
			_lst_label[ tabIndex ].text = fcSingleton< fcGameText >.Instance.GetText( "GT_ITEM_TYPE_Armor" );
		}
		_lst_value[ tabIndex ] = 2;
		tabIndex++;

		_lst_button[ tabIndex ] = fcUIEventButton.EventClick( this.gameObject, "Btn_Show_Accessory", fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent< UILabel >( _lst_button[ tabIndex ], "Label", ref _lst_label[ tabIndex ] );
		if( _lst_label[ tabIndex ] != null )
		{
			_lst_label[ tabIndex ].text = fcSingleton< fcGameText >.Instance.GetText( "GT_ITEM_TYPE_Accessory" );
		}
		_lst_value[ tabIndex ] = 3;
		tabIndex++;

		_lst_button[ tabIndex ] = fcUIEventButton.EventClick( this.gameObject, "Btn_Show_Artifacts", fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent< UILabel >( _lst_button[ tabIndex ], "Label", ref _lst_label[ tabIndex ] );
		_lst_label[ tabIndex ].text = fcSingleton< fcGameText >.Instance.GetText( "GT_ITEM_TYPE_Artifacts" );
		_lst_value[ tabIndex ] = 4;
		tabIndex++;

		_lst_button[ tabIndex ] = fcUIEventButton.EventClick( this.gameObject, "Btn_Show_Consumable", fcE_SOUND_TYPE.Button );
		fcGameObject.FindComponent< UILabel >( _lst_button[ tabIndex ], "Label", ref _lst_label[ tabIndex ] );
		if( _lst_label[ tabIndex ] != null )
		{
			_lst_label[ tabIndex ].text = fcSingleton< fcGameText >.Instance.GetText( "GT_ITEM_TYPE_Consumable" );
		}
		_lst_value[ tabIndex ] = 5;
		tabIndex++;
	}

	/// <summary>
	/// Finds the button whose GameObject name equals the clicked name, closes the tween, and
	/// reports its value and label; _update_filter must be assigned before any click.
	/// </summary>
	void Event_Click( string event_name )
	{
		for( int i = 0; i < _lst_button.Length; ++i )
		{
			if( _lst_button[ i ].name == event_name )
			{
				ResetTween();
				_update_filter( _lst_value[ i ], _lst_label[ i ].text );
			}
		}
	}
}
