/*
 * Runs the guild creation popup. It gathers a name, a join type and a layered symbol into one
 * fcPacket_CreateGuildReq that is kept for the window's lifetime. Awake caches the icon textures,
 * hooks the buttons, defaults the join type to AUTO and groups guild icon data by icon type for
 * random picks. SetData runs on each opening: it plays the open tween, rolls a random symbol and
 * resets the join type to AUTO. Create checks the name and gold before sending, and Close plays
 * the tween backwards before restoring the title bar and the list's scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_GuildList_CreateWindow : MonoBehaviour
{
	const string _btn_exit = "Btn_Exit";
	const string _btn_more = "Btn_More";
	const string _btn_accept = "Btn_Accept";
	const string _btn_disable = "Btn_Disable";
	const string _btn_auto = "Btn_Auto";
	const string _btn_create = "Btn_Create";
	const string _bg = "FullBG";
	
	UIInput _input;
	protected fcUITween _ts;
	
	fcUIM_Guild_GuildIcon _icon_making;
	public fcUIM_Guild_GuildIcon p_icon_making { get { return _icon_making; } set { _icon_making = value; } }
	
	/// <summary>
	/// One texture per symbol layer, sized by the icon type count and found under the names
	/// "Icon_0" followed by the layer index plus one.
	/// </summary>
	UITexture[] _icon = new UITexture[(int)fcE_GUILD_ICON_TYPE._MAX_TYPE_];
	
	/// <summary>
	/// Reused across openings: each button press overwrites just its own field, and the name and
	/// language are written only when Create sends the packet.
	/// </summary>
	fcPacket_CreateGuildReq _guild_info = new fcPacket_CreateGuildReq();
	
	List<GameObject> _select = new List<GameObject>();
	
	/// <summary>
	/// Icon data grouped by icon type. Each type's list holds distinct entries, which
	/// _GetRandomIcon picks from.
	/// </summary>
	Dictionary<int,List<fcDataInfoGuildIcon>> _ran_list = new Dictionary<int, List<fcDataInfoGuildIcon>>();
	
	void Awake()
	{
		for(int i = 0;i < _icon.Length;i++)
		{
			fcGameObject.FindComponent<UITexture>(this.gameObject, "Icon_0" + (i + 1),ref _icon[i]);	
		}
		
		fcGameObject.FindComponent<UIInput>(this.gameObject, "Input",ref _input);
		_ts = fcGameObject.FindComponent<fcUITween>(this.gameObject,"BG",ref _ts);
		
		fcUIEventButton.EventClick(this.gameObject, _btn_exit,fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_more,fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_accept,fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_disable,fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_auto,fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_create,fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _bg,fcE_SOUND_TYPE.Button);
		
		_input.characterLimit = 12;
		
		_SelectButton(_btn_auto);
		
		_guild_info.join_type = (byte)fcE_GUILD_JOIN_TYPE.AUTO;
		
		_SetLabel();
		
		fcGameObject.FindChilds(this.gameObject, "Select",ref _select);
		
		// Builds _ran_list once from every guild icon data entry. A type gets its list on first
		// sight, and an entry already in the list is skipped.
		foreach(fcDataInfoGuildIcon data in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.GuildIcon].Values)
		{
			int type = (int)data._icon_type;
			if(!_ran_list.ContainsKey(type))
			{
				_ran_list.Add(type,new List<fcDataInfoGuildIcon>());
			}			
			
			if(!_ran_list[type].Contains(data))
			{
				_ran_list[type].Add(data);
			}
		}
	}	
	
	void Event_Click(string strName)
	{
		if(strName == _btn_exit || _bg == strName)
		{
			Close();
		}
		else if(strName == _btn_more)
		{
			// The icon editor is created once under the guild list UI's transform and reused on
			// later presses.
			if(_icon_making == null)
			{
				_icon_making = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Guild_GuildIcon>(fcSingleton<fcUIManager>.Instance.p_guild_list_ui.transform,"UIM_Guild_Icon",true);
			}
			
			_icon_making.gameObject.SetActive(true);			
			// The callback replays this window's open tween, copies the editor's p_icon_list into
			// the packet's symbol and redraws the layer textures from it.
			_icon_making.SetData(()=>{
				if(_ts != null)
				{
					_ts.Forward(null);
				}
				
				_guild_info.symbol = p_icon_making.p_icon_list;
				fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon,_guild_info.symbol);
			});
			
			
		}
		else if(strName == _btn_auto)
		{
			_SelectButton(_btn_auto);
			_guild_info.join_type = (byte)fcE_GUILD_JOIN_TYPE.AUTO;
		}
		else if(strName == _btn_accept)
		{
			_SelectButton(_btn_accept);
			_guild_info.join_type = (byte)fcE_GUILD_JOIN_TYPE.ACCEPT;
		}
		else if(strName == _btn_disable)
		{
			_SelectButton(_btn_disable);
			_guild_info.join_type = (byte)fcE_GUILD_JOIN_TYPE.DISABLE;
		}
		else if(strName == _btn_create)
		{
			// Names must be 2 to 12 characters inclusive. For example, 13 characters shows the
			// first message with {Value} 12, and 1 character shows the second with {Value} 2. The
			// gold check is reached only for a valid name.
			if(_input.value.Length > 12)
			{
				fcGameText.SetText("GT_Name_System_Message_01");
				fcGameText.Replace("{Value}",12.ToString());
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text,fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}	
			else if(_input.value.Length < 2)
			{
				fcGameText.SetText("GT_Name_System_Message_02");
				fcGameText.Replace("{Value}",2.ToString());
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcGameText.p_temp_text,fcE_MESSAGE_BOX_TYPE.OK);
				return;			
			}
			else if(fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_gold < fcSingleton<fcDataManager>.Instance._other_data._goldcost_for_create_guild)
			{
				// Too little gold offers an OK/Cancel box whose answer goes to _GoGoldMessage, and
				// nothing is sent.
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Enough_Carat_Go_Gold",fcE_MESSAGE_BOX_TYPE.OK_CANCEL,_GoGoldMessage);
				return;
			}
			
			// The name and the system language's enum name are encoded into the packet with length
			// arguments 16 and 20 before the request is sent.
			fcNetManager.EncodeString(ref _guild_info.guild_name,_input.value,16);
			fcNetManager.EncodeString(ref _guild_info.language,Application.systemLanguage.ToString(),20);
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_CreateGuildReq(_guild_info);
			fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);
			Close();
		}
	}
	/// <summary>
	/// Only OK acts. Outside the guild UI, it first reserves the current UI type and part, then
	/// switches to the shop and opens the part configured for the gold shop type.
	/// </summary>
	void _GoGoldMessage(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
	{
		if(confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
		{
			if(fcSingleton<fcUIManager>.Instance.m_iCurUIType != (int)fcE_UI_TYPE.M_Guild)
			{
				fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType,fcSingleton<fcUIManager>.Instance.m_iCurPart);
			}		
			
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop,0);				
			fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene((fcE_UI_PART)fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.Gold));
		}
	}
	
	void _SetLabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Title_Label","GT_Guild_CreateGuild");
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GuildName_Label","GT_Guild_GuildName");
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GuildIcon_Label","GT_Guild_GuildIcon");
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GuildType_Label","GT_Guild_Type");
		
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_more,"GT_More");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_accept,"GT_Guild_ACCEPT");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_disable,"GT_Guild_DISABLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_auto,"GT_Guild_AUTO");
		
		// The create button's label is the comma-formatted gold cost of creating a guild.
		string number = fcSingleton<fcGameText>.Instance.GetNumberComma(fcSingleton<fcDataManager>.Instance._other_data._goldcost_for_create_guild);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_create,number,false);	
	}
	
	/// <summary>
	/// Each cached "Select" child is active only when its parent's name equals TabName, which marks
	/// the chosen join type button.
	/// </summary>
	void _SelectButton(string TabName)
	{
		foreach(GameObject obj in _select)
		{
			obj.SetActive(obj.transform.parent.name == TabName ? true : false);
		}
	}
	
	public void SetData()
	{
		if(_ts != null)
		{
			_ts.Forward(null);
		}
		
		_RanIcon();
		
		_SelectButton(_btn_auto);
		_guild_info.join_type = (byte)fcE_GUILD_JOIN_TYPE.AUTO;
	}
	
	void _RanIcon()
	{
		_guild_info.symbol = _GetRandomIcon();
		fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon,_guild_info.symbol);
	}
	
	/// <summary>
	/// Picks one random key per icon type from _ran_list. The loop stops one short of the array
	/// length, so the last slot stays 0, as does any type with no data. For example, with three
	/// types, slots 0 and 1 get random keys and slot 2 stays 0. Random.Next(0, Count) yields an
	/// index from 0 to Count - 1.
	/// </summary>
	short[] _GetRandomIcon()
	{
		short[] _ran_icon = new short[(int)fcE_GUILD_ICON_TYPE._MAX_TYPE_];
		
		System.Random _random= new System.Random();
		for(int i = 0;i < _ran_icon.Length - 1;i++)
		{
			if(!_ran_list.ContainsKey(i))
			{
				continue;
			}
			
			int ran = _random.Next(0,_ran_list[i].Count);
			_ran_icon[i] = (short)_ran_list[i][ran]._key;
		}
		return _ran_icon;		
	}
	
	/// <summary>
	/// Restoring the title bar collider, showing the list's scroll view and deactivating this
	/// window all wait until the reverse tween completes.
	/// </summary>
	public void Close()
	{
		_ts.Reverse(()=>{
			
			fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider(true);
			fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_scroll.gameObject.SetActive(true);
			this.gameObject.SetActive(false);
		});	
	}
}
