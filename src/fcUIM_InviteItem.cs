/*
 * Renders one player row in the invite list: level and name, frame, hero icon, and either the
 * guild name and icon or a no-guild marker. SetData must run before any click, because a click
 * passes the stored user name to the data's callback and then highlights the row.
 */
using UnityEngine;

public class fcUIM_InviteItem : MonoBehaviour
{
	GameObject _none_guild;
	GameObject _select_bg;

	Data _data_info;
    UITexture _frame = null;

    /// <summary>
    /// Guild icon layers, filled from the children Icon_01 to Icon_04.
    /// </summary>
    UITexture[] _icon = new UITexture[4];

    void Awake()
    {
        // Clicks on the row's own GameObject are routed to Event_Click under its name.
        fcUIEventButton.EventClick( this.gameObject , this.name, fcE_SOUND_TYPE.Button );

        for (int i = 0; i < 4; i++)
		{
			fcGameObject.FindComponent<UITexture>( this.gameObject, "Icon_0" + (i + 1), ref _icon[i] , false );
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Guild_Label", "GT_Guild_NotGuild", true);

		_none_guild = fcGameObject.FindChild (this.gameObject, "None_Guild");
		_none_guild.SetActive (false);

		_select_bg = fcGameObject.FindChild (this.gameObject, "SelectBG");
		_select_bg.SetActive (false);

		fcGameObject.FindComponent<UITexture>( this.gameObject , "Frame" , ref _frame , false );
    }

    void Event_Click(string strName)
    {
        if (strName == this.name)
		{
			// The callback runs before the highlight; in the invite window it clears every row's
			// highlight, so this row ends up as the only one selected.
			if (_data_info._call_back != null)
			{
				_data_info._call_back(_data_info._user_name);
			}

			ShowSelectLine( true );
        }
    }

    public void SetData(Data data_info)
    {
        _data_info = data_info;
        
		// Shown as "Lv.12 Name" for level 12.
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Name_Label", "Lv." + data_info._level + " " + data_info._user_name, false);

		fcSingleton<fcUIManager>.Instance.SetFrameDataUI( _frame , data_info._frame  );

		GameObject go_icon = fcGameObject.FindChild(this.gameObject, "Icon");

		// A hero key of zero or less keeps the default icon.
		if (data_info._hero_key > 0)
		{
			fcGameObject.FindChild (this.gameObject, "default_Icon").SetActive (false);
			fcSingleton<fcUIManager>.Instance.CreateTexture (go_icon, fcDataManager.GetHeroIconName (data_info._hero_key), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		}

		// The guild name's Length is read, so it must not be null.
		if (data_info._guild_name.Length > 0)
		{
			fcGameObject.FindChild (this.gameObject, "Icon").SetActive (true);

			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Guild_Label", data_info._guild_name, false);

            fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon, data_info._guild_icon);
		}
		else
		{
			_none_guild.SetActive(true);
		}

        
    }
	
	public void ShowSelectLine( bool is_show )
	{
		_select_bg.SetActive (is_show);
	}

    public class Data
    {
        public string _user_name = string.Empty;
		public string _guild_name = string.Empty;
		public int _level;
        public int _hero_key;        
		public short[] _guild_icon;
		public Callback_string _call_back;
		public int _frame;
		public ulong _player_no;

        /// <summary>
        /// Parameter order differs from field order: the guild name comes before the icon, and the
        /// callback comes last.
        /// </summary>
        public Data(string user_name, int level, int hero_key, string guild_name, short[] guild_icon , int frame , ulong player_no , Callback_string call_back )
        {
			_user_name = user_name;
			_level = level;
			_hero_key = hero_key;
			_guild_name = guild_name;
			_guild_icon = guild_icon;
			_call_back = call_back;
			_frame = frame;
			_player_no = player_no;
        }
    }
}
