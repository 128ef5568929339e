/*
 * Shows the party members' 3D models in the party lobby, one per player number. Each model is
 * posed at a spawn point found as a child named after the mission type and slot index.
 * CreateCharacter replaces any existing model for the player: it builds the model from the
 * high-resolution base body plus the models of equipped and avatar items, then starts an idle
 * animation. DeleteCharacter destroys a model. _hero_list, keyed by player number, is the only
 * record of which models exist, and InitHero restarts every listed model's idle animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Party_View : MonoBehaviour
{
    /// <summary>
    /// Camera that renders the models; InitHero enables post-image processing on it.
    /// </summary>
    Camera _lobby_camera;
    /// <summary>
    /// Working reference to the model being built; set in CreateCharacter and reset to null at its
    /// end.
    /// </summary>
    GameObject _view_character;
    Dictionary<ulong, GameObject> _hero_list = new Dictionary<ulong, GameObject>();

    public Dictionary<ulong, GameObject> p_hero_list { get { return _hero_list; } set { _hero_list = value; } }

    void Awake()
    {
		fcGameObject.FindComponent<Camera>(this.gameObject, "LobbyCamera", ref _lobby_camera );
        // Renders the background and default layers plus every character layer.
        // p_mask_character_all is used as a mask as it is, while the other two are layer numbers
        // shifted into bits.
        _lobby_camera.cullingMask = (1 << fcSingleton<fcLayer>.Instance.p_back_ground) | (fcSingleton<fcLayer>.Instance.p_mask_character_all) | (1 << fcSingleton<fcLayer>.Instance.p_default);
    }

    /// <summary>
    /// Builds or rebuilds a member's model. Nothing happens without a character, its character data
    /// or a model name, or when the prefab fails to load.
    /// </summary>
    public void CreateCharacter(fcPartyMemeberInfo data, int index, fcE_MISSION_TYPE mission_type, bool is_update_equip = false)
    {
        if (data.character == null)
        {
            return;
        }

        if (data.character.p_data_character == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(data.character.p_model))
        {
            return;
        }

        // Any existing model for the player is destroyed first, so the check below always passes
        // and the model is rebuilt from scratch.
        if (_hero_list.ContainsKey(data.player_info.player_no))
        {
            DeleteCharacter(data.player_info.player_no);
        }
        if (_hero_list.ContainsKey(data.player_info.player_no) == false)
        {
            GameObject resource = fcSingleton<fcResourceManager>.Instance.LoadPrefab(data.character.p_model);

            if (resource == null)
            {
                return;
            }

            // Spawn point lookup: for example, mission Raid and slot 2 give the child 2 under the
            // child Raid.
            GameObject target_position = fcGameObject.FindChild(fcGameObject.FindChild(this.gameObject, mission_type.ToString()), index.ToString());

            // The spawn point's scale is multiplied by a per-character-type view scale, e.g. 1.0
            // times 1.2 gives 1.2 on each axis.
            float view_scale = fcSingleton<fcDataManager>.Instance._other_data.GetHeroCharacterViewScale(fcE_CHARACTER_VIEW_TYPE.RaidParty, data.character.p_data_character._character_type);

            _view_character = CombineCharacter.Instantiate(resource);
            _view_character.transform.parent = this.gameObject.transform;
            _view_character.transform.localPosition = target_position.transform.localPosition;
            _view_character.transform.localRotation = target_position.transform.localRotation;
            _view_character.transform.localScale = new Vector3(target_position.transform.localScale.x * view_scale, target_position.transform.localScale.y * view_scale, target_position.transform.localScale.z * view_scale);
            _view_character.name = data.character.p_model;

            // 높은해상도의 아바타를 사용합니다
            CombineCharacter.Change_HighResouceModel(ref _view_character);

            CombineCharacter.Change_BaseParts(ref _view_character, CombineCharacter.Load_HighResouceModel(data.character.p_basebody));

            _hero_list.Add(data.player_info.player_no, _view_character);

            // The shadow gets a shader that takes its alpha texture from the material's main
            // texture.
            fcShadow fc_shadow = _view_character.GetComponentInChildren<fcShadow>();
            if(fc_shadow)
            {
                Material shadow_mt = fc_shadow.gameObject.GetComponent<Renderer>().material;
                shadow_mt.shader = Shader.Find("FC_Map/Texture_Alpha");
                shadow_mt.SetTexture("_AlphaTex", shadow_mt.mainTexture);
            }
        }
        
        data.character.m_GameObject = _view_character;

        List<string> equiped_list = new List<string>();
        if (_view_character)
        {
            // Model names go into an array indexed by each enum value's byte value; the array
            // length is the number of equipment types.
            Array enum_list = Enum.GetValues(typeof(fcE_ITEM_EQUIP_TYPE));
            string[] equip_array = new string[enum_list.Length];

            foreach (fcE_ITEM_EQUIP_TYPE equip_type in enum_list)
            {
                fcItemInfo info = data.character.p_equip_manager.FindItem((byte)equip_type, fcE_ITEM_TYPE.Equip);

                if(info == null)
                {
                    continue;
                }

                equip_array[(byte)equip_type] = info.p_data.p_model;
            }

            enum_list = Enum.GetValues(typeof(fcE_ITEM_AVATAR_TYPE));

            // An avatar item that has a model overwrites the equipment model at the same index, so
            // the avatar is drawn instead of the equipment.
            foreach (fcE_ITEM_AVATAR_TYPE avatar_type in enum_list)
            {
                fcItemInfo info = data.character.p_equip_manager.FindItem((byte)avatar_type, fcE_ITEM_TYPE.Avatar);

                if(info == null)
                {
                    continue;
                }

                string temp = info.p_data.p_model;
                if(string.IsNullOrEmpty(temp))
                {
                    continue;
                }

                equip_array[(byte)avatar_type] = temp;
            }
            
            for (int i = 0; i < equip_array.Length; ++i)
            {
                if (string.IsNullOrEmpty(equip_array[i]))
                {
                    continue;
                }

                string item_key = equip_array[i];

                // Each model name is loaded and equipped once, even if several slots use it.
                if(!equiped_list.Contains(item_key))
                {
                    equiped_list.Add(item_key);

                    SkinnedMeshRenderer skinnedMeshRenderer = CombineCharacter.Load_HighResouceModel(item_key);

                    if (skinnedMeshRenderer == null)
                    {
                        continue;
                    }

                    CombineCharacter.Equip(ref _view_character, skinnedMeshRenderer, true);
                }
            }

            // The hide-helmet option applies only to the local player's model; all other models
            // pass false.
            bool useOption = data.player_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no ? fcSingleton<fcUserConfig>.Instance._option_info._hide_helmet : false;

            CombineCharacter.HideHelmat(ref _view_character, useOption);

            // Plays the first animation whose name contains _Idle.
            foreach (AnimationState state in _view_character.GetComponent<Animation>())
            {
                if (state.name.Contains("_Idle") == false)
                    continue;

                _view_character.GetComponent<Animation>().Play(state.name);
                break;
            }
        }

        _view_character = null;

        // Restarts idle animations on all models, not only the new one.
        InitHero();
    }

    /// <summary>
    /// Destroys the player's model and then every fcShadow object under this view, including the
    /// shadows of models that remain.
    /// </summary>
    public void DeleteCharacter(ulong player_no)
    {
        if (!_hero_list.ContainsKey(player_no))
            return;
        
        Destroy(_hero_list[player_no]);

        _hero_list.Remove(player_no);

		fcShadow[] parent_list = this.gameObject.GetComponentsInChildren<fcShadow>();
		foreach(fcShadow parent in parent_list)
		{
			Destroy(parent.gameObject);
		}
    }

    /// <summary>
    /// Restarts each listed model on its first _Idle animation, then enables post-image processing
    /// on the lobby camera.
    /// </summary>
    public void InitHero()
    {
        foreach (GameObject go in _hero_list.Values)
        {
            foreach (AnimationState state in go.GetComponent<Animation>())
            {
                if (!state.name.Contains("_Idle"))
                    continue;

                go.GetComponent<Animation>().Play(state.name);
                break;
            }
        }

        fcIBL.SetPostImageProcess(_lobby_camera.gameObject, true);
    }
}
