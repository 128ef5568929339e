/*
 * Shows a minimap that can be toggled. Show loads the mission's minimap texture and works out a
 * world-to-pixel scale from the stage bounds and the texture size. Each frame, Update places the
 * hero icon and one icon per tracked character by subtracting the map origin and applying that
 * scale. AddData and DeleteData keep the tracked list and a same-team list. Enemies other than
 * guild towers are shown only within a set radius of the hero or a living teammate. SetPingObject
 * adds ping effects, which the next Show clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIB_Minimap : MonoBehaviour {
	#region VARIABLE
	private UITexture _bg;
	private fcUITween _tw;
	
	public fcUIB_Radar	m_radar;

	/// <summary>
	/// Pixels per world unit on each axis; Show sets it, and it is zero until the map has been
	/// shown.
	/// </summary>
	private Vector2 _rate;
	private Quaternion _rotate;
	private UISprite _hero_icon;
	private Vector3 _scale;
	#endregion

	#region MAP_INFO
	private List<fcMobInfo> _mob_info_list = new List<fcMobInfo>();
	private List<fcMobInfo> _remove_list = new List<fcMobInfo>();
	private List<fcCharacter> _my_team = new List<fcCharacter>();

	private Vector2 _map_size = Vector2.zero;
	private Vector3 _map_pos;
	#endregion

	private List<fcEffectObject> _ping_list = new List<fcEffectObject>();

	#region PROPERTY
	public bool p_is_show { get { return gameObject.activeSelf; } }
	#endregion

	void Awake(){
		fcGameObject.FindComponent<UISprite>(gameObject, "Hero", ref _hero_icon);
		fcGameObject.FindComponent<UITexture>(gameObject, "BG", ref _bg);
		fcGameObject.FindComponent<fcUITween>(gameObject, "UI", ref _tw, true);

		// The map container is turned 130° about z, and _rotate holds the same rotation so the
		// hero's direction arrow lines up with the turned map.
		_tw.transform.Rotate(0,0,130);
		_rotate = Quaternion.AngleAxis(130,new Vector3(0f,0f,1f));
		// Recorded once and multiplied into _rate, so positions account for the background's local
		// scale.
		_scale = _bg.transform.localScale;
		gameObject.SetActive(false);
	}

	public bool Toggle()
	{
		bool is_on = !gameObject.activeSelf;
		Show(is_on);
		return is_on;
	}

	/// <summary>
	/// Showing clears old pings and reloads the texture only when the mission's minimap name
	/// differs from the loaded one. Hiding waits for the reverse tween before deactivating.
	/// </summary>
	private void Show(bool show)
	{
		if(show == true){
			foreach(fcEffectObject ping in _ping_list)
			{
				if(ping != null)
				{
					fcSingleton<fcEffectManager>.Instance.DestroyEffect(ping);
				}
			}
			_ping_list.Clear();

			fcDataInfoMission _mission_info = fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data;
			if (_mission_info == null)
			{
				return;
			}

			Vector2 _origin_map_pos = Vector2.zero;
			fcSingleton<fcStageManager>.Instance.GetMiniMapSize(ref _origin_map_pos, ref _map_size);

			_map_pos.x = _origin_map_pos.x;
			// The world's z axis becomes the minimap's y axis.
			_map_pos.z = _origin_map_pos.y;

			//Set Texture
			bool _bTextureChange = false;
			if (_bg.mainTexture != null)
			{
				if (_mission_info._mini_map != _bg.mainTexture.name)
				{
					_bg.mainTexture = null;
					_bTextureChange = true;
				}
			}
			else
			{
				_bTextureChange = true;
			}

			if (_bTextureChange == true)
			{
				fcSingleton<fcUIManager>.Instance.CreateTexture(_bg, _mission_info._mini_map, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
			}
			
			// Example: a 256-px-wide background over a 512-unit map at scale 1 gives 0.5, so a
			// world offset of 100 places an icon at 50 px.
			_rate.x = _bg.width / _map_size.x;
			_rate.y = _bg.height / _map_size.y;
			_rate.x *= _scale.x;
			_rate.y *= _scale.y;

			gameObject.SetActive(true);
			_tw.Forward(delegate() {});
		}
		else
		{
			_tw.Reverse(delegate() { gameObject.SetActive(false); });			
		}
	}
	
	public void ResetData()
	{
		foreach(fcMobInfo mob_info in _mob_info_list){
			if(mob_info.item != null)
				GameObject.Destroy(mob_info.item);
		}
		
		_mob_info_list.Clear();
		_my_team.Clear();
	} 
	
	public void AddData(fcCharacter character)
	{
		// The player's own hero is drawn by the hero icon, so it is never tracked, and characters
		// already in the list are ignored.
		if(character.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid)
		{
			return ;
		}

		fcMobInfo _mob_info = _mob_info_list.Find(delegate(fcMobInfo item)
		{
			return item.mob == character;
		});
		
		if(_mob_info != null) 
		{
			return ;
		}

		GameObject _item = fcSingleton<fcUIManager>.Instance.CreateUI(_hero_icon.gameObject.transform.parent, "MinimapItem");
		_item.SetActive(true);
		
		UISprite _icon = null;
		fcGameObject.FindComponent<UISprite>(_item, "Icon", ref _icon);
		if (_icon != null)
		{
			_icon.spriteName = m_radar.GetSprite(character);
			_icon.MakePixelPerfect();
		}

		fcMobInfo _mobInfo = new fcMobInfo(_item, character);
		_mob_info_list.Add(_mobInfo);
		
		if (character.p_team_id == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id)
		{
			// Only same-team characters up to Wizard + 1 in the type enum, plus guild towers,
			// count as teammates for the visibility radius in CheckDistance.
			if (character.p_data_character._character_type <= fcE_CHARACTER_TYPE.Wizard + 1 || character.p_data_character._character_type == fcE_CHARACTER_TYPE.GuildTower)
			{
				_my_team.Add(character);
			}
		}
	}
	
	public void DeleteData(fcCharacter character)
	{
		fcMobInfo _mob_info = _mob_info_list.Find(delegate(fcMobInfo item)
		{
			return item.mob == character;
		});
		
		if(_mob_info != null) 
		{
			if(_mob_info.item != null) 
			{
				GameObject.Destroy(_mob_info.item);
			}
			_mob_info_list.Remove(_mob_info);
		}

		// Removed from the team list even when the character had no minimap entry.
		_my_team.Remove(character);
	}
	
	void	Update () {
		//캐릭터의 미니맵내에서의 좌표계산.
		Vector3 hero_pos	= fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position;
		hero_pos	= hero_pos - _map_pos;
		hero_pos.x  = hero_pos.x * _rate.x;
		hero_pos.z  = hero_pos.z * _rate.y;
	
		//캐릭터의 미니맵내에서의 방향  계산. 
		Vector3		dir		= -fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_dir;
		_hero_icon.gameObject.transform.up = _rotate * new Vector3(dir.x, dir.z, 0);//카메라 회전을 고려.
		_hero_icon.gameObject.transform.localPosition = new Vector3(hero_pos.x, hero_pos.z, 0f);
		
		// Enemies are visible within 80% of the radar's first radius.
		float _temp = fcUIB_Radar._RADIUS_1 * 0.8f;
		_remove_list.Clear();
		foreach(fcMobInfo mob_info in _mob_info_list)
		{
			// Entries are gathered in _remove_list and removed after the loop, because the foreach
			// cannot change the list it is walking. Dead player heroes are only hidden; other dead
			// characters are removed.
			if (mob_info.item == null)
			{
				_remove_list.Add(mob_info);
			}
			else if (mob_info.mob.p_live == false)
			{
				if (mob_info.mob.p_IsPlayerHero == true)
				{
					mob_info.item.SetActive(false);
				}
				else
				{
					_remove_list.Add(mob_info);
				}
			}
			else
			{
				if(mob_info.mob.p_team_id != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id
				   && mob_info.mob.p_data_character._character_type != fcE_CHARACTER_TYPE.GuildTower)
				{
					// An enemy is hidden when it is out of range, unless the hero is an observer,
					// or whenever IsTarget(true, true) returns false.
					if ((CheckDistance(mob_info.mob, _temp) == false 
						&& fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_is_observer == false)
					    || mob_info.mob.IsTarget(true, true) == false)
					{
						//check distance from player or friend
						mob_info.item.SetActive(false);
						continue;
					}
				}

				mob_info.item.SetActive(true);
				Vector3 pos	= mob_info.mob.p_Position;
				pos			= pos - _map_pos;
				pos.x  = pos.x * _rate.x;
				pos.z  = pos.z * _rate.y;

				mob_info.item.transform.localPosition = new Vector3(pos.x, pos.z, 0f);
			}
		}

		foreach(fcMobInfo mob_info in _remove_list)
		{
			if(mob_info.item != null)
			{
				GameObject.Destroy(mob_info.item);
			}
			_mob_info_list.Remove(mob_info);
		}
		_remove_list.Clear();
	}

	/// <summary>
	/// Compares 2D server positions and returns true when the mob is within the radius of the hero
	/// or of any living teammate.
	/// </summary>
	private bool CheckDistance(fcCharacter mob, float temp)
	{
		Vector2 pos = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_server_position - mob.p_server_position;
		if (pos.magnitude <= temp)
		{
			return true;
		}
		
		foreach (fcCharacter target in _my_team)
		{			
			if (target.p_live == false)
			{
				continue;
			}

			pos = target.p_server_position - mob.p_server_position;
			if (pos.magnitude <= temp)
			{
				return true;
			}
		}

		return false;
	}

	#region PUBLIC_FUNCTION
	public void	Clear() {
		_mob_info_list.Clear();
	}

	public void ShowHeroIcon(bool is_show)
	{
		if (_hero_icon != null)
		{
			_hero_icon.gameObject.SetActive(is_show);
		}
	}

	/// <summary>
	/// Only while the map is shown: a MiniMapPing effect is attached to the first entry with that
	/// battle uid, then stored so the next Show destroys it.
	/// </summary>
	public void SetPingObject(int battle_uid)
	{
		if(p_is_show == false)
		{
			//not show minimap, not exist minimap object.
			return;
		}

		foreach(fcMobInfo item in _mob_info_list)
		{
			if(item.mob.p_battle_uid != battle_uid)
			{
				continue;
			}

			if(item.item == null)
			{
				//not exist minimap object.
				continue;
			}

			fcEffectObject mini_ping = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.MiniMapPing, item.item, 100);
			_ping_list.Add(mini_ping);
			break;
		}
	}
	#endregion
}
