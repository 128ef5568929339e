/*
 * List entry for one country in a flag picker. SetData copies the flag record's key and name and
 * draws the flag and the name label. Pressing the background marks the entry selected and hands it
 * to the guild list search window's FlagClose.
 */
using UnityEngine;

public class fcUIM_Guild_CountryItem : MonoBehaviour 
{
	const string _btn_bg = "BG";

	GameObject _go_select;
	UITexture _flag;

	int _country_code;
	string _country_name = string.Empty;

	public int p_country_code { get { return _country_code; } set { _country_code = value; } }
	public string p_country_name { get { return _country_name; } set { _country_name = value; } }

	
	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_bg, fcE_SOUND_TYPE.Button);
		_go_select = fcGameObject.FindChild(gameObject, "Select");
		_go_select.SetActive(false);
		fcGameObject.FindComponent<UITexture>(gameObject, "Flag", ref _flag);
	}

	void Event_Click(string strName)
	{
		if (strName == _btn_bg)
			SetFlag();
	}

	public void SetData(fcDataInfoFlag data)
	{
		_country_name = data._country_name;
		_country_code = data._key;

		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, _country_code);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", _country_name);
	}

	public void SetSelectUI(bool select)
	{
		_go_select.SetActive(select);
	}

	/// <summary>
	/// Turns on only this item's marker; clearing the previously selected item is left to the
	/// caller, as the scroll view does.
	/// </summary>
	public void SetFlag()
	{
		SetSelectUI(true);
		fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_search_window.FlagClose(this);
	}
}
