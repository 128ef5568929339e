/*
 * Loads a mission's map data file and its companion map info XML, then builds the scene those
 * files describe. The scene work covers lightmaps, background objects, light probes, fog, obstacle
 * effects and the camera. It also builds lists of resource names to preload, and drives per-sector
 * state: background music, obstacle fades, event prefabs, cut scenes, and fading out objects that
 * stand between the camera and the hero. LoadMapInfo must succeed before the preload methods or
 * CreateGameObject run, because they read _map_info and _map_data. CreateGameObject fills
 * _obstacle_list, and UpdateObstacleAndSound sets _current_sector_index, which the event methods
 * then use to pick groups. Destroy releases the map and resets the shared state.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 레벨 전체를 관리하는 매니저.
/// </summary>
public class fcStageManager : fcSingleton<fcStageManager>
{
    /// <summary>
    /// Obstacle effect prefab used when the map info names none, or when the named prefab fails to
    /// load in _CreateObstacleEffect.
    /// </summary>
    private const string _default_obstacle_effect = "e_NaviWall.prefab";

    // <-- member
    private fcMapInfo _map_info;
    public fcMapInfo p_map_info { get { return _map_info; } }

    private fcMapData _map_data;
    public fcMapData p_map_data { get { return _map_data; } }

    private fcDataInfoMission _data_mission;
    public fcDataInfoMission p_data_mission { get { return _data_mission; } }

    private GameObject _camera;
    /// <summary>
    /// One slot per fcMapInfoObstacle element, at the same index as
    /// GetElementList&lt;fcMapInfoObstacle&gt;() returns; a slot is null where no effect was
    /// created. It stays null until CreateGameObject runs, and UpdateObstacleAndSound stops early
    /// while it is null.
    /// </summary>
    private GameObject[] _obstacle_list;
    /// <summary>
    /// Set by UpdateObstacleAndSound; ActiveMapEvent and PlayCutScene use it to choose which
    /// sector's event groups to act on, while groups with sector index 0 are treated as global.
    /// </summary>
    private int _current_sector_index;

    /// <summary>
    /// Every background instance created by CreateGameObject, static or not; Destroy destroys them,
    /// and GetTerrainPosition refuses to raycast while this is empty.
    /// </summary>
    private List<GameObject> _background_list = new List<GameObject>();
    /// <summary>
    /// Objects currently faded out by UpdateObjectHide, kept so they can be faded back in once no
    /// ray hits them.
    /// </summary>
    private List<GameObject> _hide_object_list = new List<GameObject>();

    /// <summary>
    /// Set through SetCameraStartPosition before CreateGameObject, which snaps it to the terrain
    /// surface and places the camera there.
    /// </summary>
    private Vector3 _camera_start_pos = Vector3.zero;

    /// <summary>
    /// Name of the BGM track this manager last started; empty means none. _bgm2_sound_name is a
    /// second, independent track handled the same way.
    /// </summary>
    private string _bgm_sound_name = string.Empty;
    private string _bgm2_sound_name = string.Empty;

    /// <summary>
    /// When it holds two or more points, CreateGameObject folds them so index 0 is the minimum and
    /// index 1 the maximum; otherwise it is emptied.
    /// </summary>
    private List<Vector2> _map_size = new List<Vector2>();
    /// <summary>
    /// Event prefab instances keyed by event hash code; the sector dictionary is destroyed and
    /// rebuilt on every sector change, while the global one is kept for groups with sector index 0.
    /// </summary>
    private Dictionary<uint, GameObject> _sector_event_objects = new Dictionary<uint, GameObject>();
    private Dictionary<uint, GameObject> _global_event_objects = new Dictionary<uint, GameObject>();
    // --> member

    /// <summary>
    /// 맵 정보를 로딩합니다.
    /// </summary>
    public bool LoadMapInfo(fcDataInfoMission data_mission)
    {
        // The mission is stored before loading, so it stays set even when the load fails.
        _data_mission = data_mission;
        return LoadMapInfo(_data_mission._mession_res);
    }

    public bool LoadMapInfo(string file_name)
    {
        // Per-map collections are reset before any early return, so a failed load still leaves
        // them empty.
        _background_list.Clear();
        _sector_event_objects.Clear();
        _global_event_objects.Clear();

        _obstacle_list = null;
        _map_size.Clear();
        _hide_object_list.Clear();

        // #-- init
        this._current_sector_index = 0;


        // #-- Load Map Data
        if (file_name.Length == 0)
        {
            // On an empty name, the previous _map_data and _map_info are left in place.
            return false;
        }
        
        // The field is replaced before Load runs, so after a failed load it holds the object that
        // failed.
        this._map_data = new fcMapData();

        if (this._map_data.Load(file_name, true) == false)
        {
            return false;
        }

        // #-- Load Map Info
        this._map_info = new fcMapInfo();

        // The info file name comes from the map data, with the folder and extension dropped: for
        // example "maps/a.dat" gives "a.xml".
        string map_info_filename = Path.GetFileNameWithoutExtension(this._map_data._map_info_load_name) + ".xml";
        if (this._map_info.Load(map_info_filename, true) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds one model prefab name for each enemy directly under the given node, e.g. a model path
    /// "chr/m01.fbx" becomes "m01.prefab"; enemies whose data key has no character data are
    /// skipped.
    /// </summary>
    private void _AddPreloadEnemy(fcMapInfoBase parent, List<string> preload_list)
    {
        fcMapInfoEnemy[] enemy_list = parent.GetChilds<fcMapInfoEnemy>();
        foreach (fcMapInfoEnemy _map_enemy in enemy_list)
        {
            fcDataInfoCharacter data_character = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(_map_enemy._data_key, fcE_DATAINFO_TYPE.Character);
            if (data_character == null)
            {
                continue;
            }

            preload_list.Add(Path.GetFileNameWithoutExtension(data_character.p_model) + ".prefab");
        }
    }

    /// <summary>
    /// 맵이 로딩 될 때 함게 로딩 되어지는 게임 오브젝트들의 팩스 이름을 리스트를 반환 합니다.
    /// </summary>
    public List<string> PreloadGameObject()
    {
        // Names are reduced to a file name plus ".prefab", except light maps and light probes,
        // which are added as stored. Duplicates are not removed.
        List<string> result = new List<string>();

        // With no map info, the result is an empty list; nothing below is read.
        if (this._map_info == null)
        {
            return result;
        }

        if (this._map_info._camera_name.Length > 0)
        {
            result.Add(Path.GetFileNameWithoutExtension(this._map_info._camera_name) + ".prefab");
        }

        if (this._map_info._ibl_name.Length > 0)
        {
            result.Add(Path.GetFileNameWithoutExtension(this._map_info._ibl_name) + ".prefab");
        }

        foreach (string _light_map_name in this._map_info._light_map_names)
        {
            if (_light_map_name.Length > 0)
            {
                result.Add(_light_map_name);
            }
        }

        foreach (fcMapInfoObject _map_object in _map_info._objects)
        {
            if (_map_object._name.Length > 0)
            {
                result.Add(Path.GetFileNameWithoutExtension(_map_object._name) + ".prefab");
            }
        }

        if (_map_info._light_probes_name.Length > 0)
        {
            result.Add(_map_info._light_probes_name);
        }

        // #-- Obstacle Effect
        if (_map_info._obstacle_effect_name.Length > 0)
        {
            result.Add(Path.GetFileNameWithoutExtension(_map_info._obstacle_effect_name) + ".prefab");
        }
        else
        {
            result.Add(_default_obstacle_effect);
        }

        // #-- AddPreloadEnemy
        foreach (fcMapInfoSector _map_sector in this._map_data._sector_list)
        {
            _AddPreloadEnemy(_map_sector, result);

            fcMapInfoEnemyGroup[] enemy_group_list = _map_sector.GetChilds<fcMapInfoEnemyGroup>();
            foreach (fcMapInfoEnemyGroup _map_enemy_group in enemy_group_list)
            {
                _AddPreloadEnemy(_map_enemy_group, result);
            }
        }
        // The player hero's model is always appended last.
        result.Add(Path.GetFileNameWithoutExtension(fcPlayerInfo.Instance.m_PlayerHero.p_model) + ".prefab");

        return result;
    }

    /// <summary>
    /// Collects a character's base skill resources, hit sounds and AI file (name plus ".bytes").
    /// Through _PreloadSkillEffect and _PreloadCharacterSummonEffect this recurses into every
    /// character that its skills summon.
    /// </summary>
    private void _PreloadCharacterEffect(List<string> preload_list, fcDataInfoCharacter data_character)
    {
        foreach (fcDataInfoSkill _data_skill in data_character._base_skill_list)
        {
            _PreloadSkillEffect(preload_list, _data_skill);
        }

        // #-- Character Common Effect
        if (data_character._hit_sound_name_list.Count > 0)
        {
            foreach (string _hit_sound_name in data_character._hit_sound_name_list)
            {
                preload_list.Add(_hit_sound_name);
            }
        }

        if (data_character._ai_file.Length > 0)
        {
            preload_list.Add(data_character._ai_file + ".bytes");
        }
    }

    /// <summary>
    /// Adds the hit effect and skill effect as ".prefab" names, the hit sounds as stored, and the
    /// icon as a ".png" name with its extension replaced, then descends into summons.
    /// </summary>
    private void _PreloadSkillEffect(List<string> preload_list, fcDataInfoSkill data_skill)
    {
        if (data_skill._hitEffect.Length > 0)
        {
            preload_list.Add(Path.GetFileNameWithoutExtension(data_skill._hitEffect) + ".prefab");
        }

        if (data_skill._hit_sound_name_list.Count > 0)
        {
            foreach (string _hit_sound_name in data_skill._hit_sound_name_list)
            {
                preload_list.Add(_hit_sound_name);
            }
        }

        if (data_skill._skill_effect.Length > 0)
        {
            preload_list.Add(Path.GetFileNameWithoutExtension(data_skill._skill_effect) + ".prefab");
        }

        if (data_skill._icon_name.Length > 0)
        {
            preload_list.Add(Path.GetFileNameWithoutExtension(data_skill._icon_name) + ".png");
        }

        // #-- Preload Character Summon Effect
        _PreloadCharacterSummonEffect(preload_list, data_skill);
    }

    /// <summary>
    /// Checks each abnormal and one level of its sub-abnormals. For a Summon type, _value is cast
    /// to int and used as the summoned character's data key, and that character's effects and frame
    /// data are added. Here the skill icon gets ".png" appended to the stored name without
    /// stripping an extension, unlike _PreloadSkillEffect.
    /// </summary>
    private void _PreloadCharacterSummonEffect(List<string> preload_list, fcDataInfoSkill data_skill)
    {
        foreach (fcDataInfoAbnormal data_abnormal in data_skill._abnormal_list)
        {
            if (data_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Summon)
            {
                fcDataInfoCharacter data_char = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>((int)data_abnormal._value, fcE_DATAINFO_TYPE.Character);
                if (data_char != null)
                {
                    _PreloadCharacterEffect(preload_list, data_char);
                    _PreloadFrameData(preload_list, Path.GetFileNameWithoutExtension(data_char.p_model) + ".prefab");
                }
            }

            if (data_abnormal.p_is_skill_icon && data_skill._icon_name.Length > 0)
            {
                preload_list.Add(data_skill._icon_name + ".png");
            }

            foreach (fcDataInfoAbnormal _sub_abnormal in data_abnormal._sub_abnormal_list)
            {
                if (_sub_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Summon)
                {
                    fcDataInfoCharacter data_char = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>((int)_sub_abnormal._value, fcE_DATAINFO_TYPE.Character);
                    if (data_char != null)
                    {
                        _PreloadCharacterEffect(preload_list, data_char);
                        _PreloadFrameData(preload_list, Path.GetFileNameWithoutExtension(data_char.p_model) + ".prefab");
                    }
                }

                if (_sub_abnormal.p_is_skill_icon && data_skill._icon_name.Length > 0)
                {
                    preload_list.Add(data_skill._icon_name + ".png");
                }
            }
        }
    }

    /// <summary>
    /// Loads the prefab and, if it carries fcFrameData, adds every resource its frame character
    /// lists. The parsed fcFrameCharacter is cached in fcFrameDataManager under the prefab name, so
    /// later calls for the same prefab reuse it instead of parsing the XML again. Destroy clears
    /// that cache.
    /// </summary>
    public static void _PreloadFrameData(List<string> preload_list, string res_name)
    {
        GameObject load_resource = fcResourceManager.Instance.LoadPrefab(res_name);
        if (load_resource == null)
        {
            return;
        }

        // An instance is created and immediately destroyed; the list contents come from the loaded
        // prefab, not from this instance.
        GameObject instance = GameObject.Instantiate(load_resource) as GameObject;
        GameObject.Destroy(instance);

        fcFrameData frame_data = load_resource.GetComponent<fcFrameData>();
        if (frame_data == null)
        {
            return;
        }

        // A cached entry is used as is; otherwise the frame XML is parsed and sorted before its
        // list is read and the result is registered.
        fcFrameCharacter frame_data_character = fcFrameDataManager.Instance.GetFrameCharacter(load_resource.name);
        if (frame_data_character != null)
        {
            preload_list.AddRange(frame_data_character.GetPreloadListAll());
        }
        else
        {
            fcFrameCharacter new_character = new fcFrameCharacter();
            new_character.LoadXml(frame_data.m_strFrameXml);
            new_character.CollectFrameSort();
			preload_list.AddRange(new_character.GetPreloadListAll());

            fcFrameDataManager.Instance.AddFrameCharacter(load_resource.name, new_character);
        }
    }

    /// <summary>
    /// 전투에서 필요한 리소스 이름을 리스트를 반환 합니다.
    /// </summary>
    public List<string> PreloadBattleResource()
    {
        // Needs _map_data loaded, since it reads the sector list without a null check. It walks
        // enemies the same way PreloadGameObject does, but gathers their skill effects, sounds, AI
        // files and frame data.
        List<string> result = new List<string>();

        foreach (fcMapInfoSector _map_sector in _map_data._sector_list)
        {
            fcMapInfoEnemy[] enemy_list = _map_sector.GetChilds<fcMapInfoEnemy>();

            foreach (fcMapInfoEnemy _map_enemy in enemy_list)
            {
                fcDataInfoCharacter data_character = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(_map_enemy._data_key, fcE_DATAINFO_TYPE.Character);
                if (data_character == null)
                {
                    continue;
                }

                _PreloadCharacterEffect(result, data_character);
                _PreloadFrameData(result, Path.GetFileNameWithoutExtension(data_character.p_model) + ".prefab");
            }

            fcMapInfoEnemyGroup[] enemy_group_list = _map_sector.GetChilds<fcMapInfoEnemyGroup>();
            foreach (fcMapInfoEnemyGroup _map_enemy_group in enemy_group_list)
            {
                fcMapInfoEnemy[] group_enemy_list = _map_enemy_group.GetChilds<fcMapInfoEnemy>();

                foreach (fcMapInfoEnemy _map_enemy in group_enemy_list)
                {
                    fcDataInfoCharacter data_character = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(_map_enemy._data_key, fcE_DATAINFO_TYPE.Character);
                    if (data_character == null)
                    {
                        continue;
                    }

                    _PreloadCharacterEffect(result, data_character);
                    _PreloadFrameData(result, Path.GetFileNameWithoutExtension(data_character.p_model) + ".prefab");
                }
            }

            // #-- Sector BGM
            if (_map_sector._BGM.Length > 0)
            {
                result.Add(_map_sector._BGM);
            }

            if (_map_sector._BGM2.Length > 0)
            {
                result.Add(_map_sector._BGM2);
            }
        }

        // #-- Main BGM
        if (_map_data._bgm_name.Length > 0)
        {
            result.Add(_map_data._bgm_name);
        }

        if (_map_data._bgm2_name.Length > 0)
        {
            result.Add(_map_data._bgm2_name);
        }

        // The player hero's hit sounds, battle skill resources and frame data are added after all
        // map content.
        if (fcPlayerInfo.Instance.m_PlayerHero.p_data_character._hit_sound_name_list.Count > 0)
        {
            foreach (string _hit_sound_name in fcPlayerInfo.Instance.m_PlayerHero.p_data_character._hit_sound_name_list)
            {
                result.Add(_hit_sound_name);
            }
        }

        foreach (fcSkill _skill in fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.GetBattleSkillList().Values)
        {
            _PreloadSkillEffect(result, _skill.p_data_skill);
        }

        _PreloadFrameData(result, Path.GetFileNameWithoutExtension(fcPlayerInfo.Instance.m_PlayerHero.p_model) + ".prefab");

        return result;
    }

    /// <summary>
    /// Builds the visual wall for one obstacle, or returns null when both sector gates are 0 or no
    /// effect prefab loads. The wall is stretched along the obstacle's longer horizontal axis and
    /// turned 90 degrees when that axis is z. For example, scale (2, 3, 8) gives scale 8, angle 90,
    /// localScale (8, 3, 1) and a yaw of 90 plus the obstacle's rotation. Equal x and z take the z
    /// branch.
    /// </summary>
    private GameObject _CreateObstacleEffect(fcMapInfoObstacle obstacle)
    {
        if (obstacle._sector_gate[0] == 0 && obstacle._sector_gate[1] == 0)
        {
            return null;
        }

        float angle = 0.0f;
        float scale = 1.0f;
        if (obstacle._scale.x > obstacle._scale.z)
        {
            scale = obstacle._scale.x;
        }
        else
        {
            scale = obstacle._scale.z;
            angle = 90f;
        }

        string effect_name = _default_obstacle_effect;
        if (_map_info._obstacle_effect_name.Length > 0)
        {
            effect_name = _map_info._obstacle_effect_name;
        }
        
        GameObject game_object = fcResourceManager.Instance.LoadPrefabAndInstantiate(effect_name);
        // If the configured effect fails to load, the default effect is tried before giving up.
        if(game_object == null)
        {
			game_object = fcResourceManager.Instance.LoadPrefabAndInstantiate(_default_obstacle_effect);

			if(game_object == null)
			{
				return null;
			}
        }
        game_object.transform.localScale = new Vector3(scale, obstacle._scale.y, 1.0f);
        game_object.transform.position = obstacle._position;
        game_object.transform.rotation = Quaternion.Euler(new Vector3(0.0f, angle + obstacle._rotation, 0.0f));

        // Texture tiling along x grows with wall length, one repeat per 4 units: a base x scale of
        // 1 and a wall scale of 8 give 2. Renderer.material gives each renderer its own material
        // instance, so other walls are not affected.
        Renderer[] renderer_list = game_object.GetComponentsInChildren<Renderer>();
        foreach (Renderer _renderer in renderer_list)
        {
            if (_renderer.material == null)
                continue;

            Vector2 uv9 = _renderer.material.GetTextureScale("_MainTex");
            uv9.x *= (scale * 0.25f);
            _renderer.material.SetTextureScale("_MainTex", uv9);
        }

        return game_object;
    }

    /// <summary>
    /// Builds the loaded map into the scene; it does nothing without map info. The steps run in
    /// order: IBL, lightmaps, background objects, light probes, low-quality hiding, ambient light
    /// and fog, obstacles, map size, camera, and finally the current sector's sound and obstacles.
    /// </summary>
    public void CreateGameObject(fcE_SUB_MISSION_TYPE sub_mission_type)
    {
        if (this._map_info == null)
        {
            return;
        }

        // #-- Load IBL
        fcResourceManager.Instance.LoadPrefabAndInstantiate(this._map_info._ibl_name);

        // The lightmap array is replaced only when it is shorter than the map's list. For example,
        // with 5 existing and 3 listed, slots 0 to 2 are overwritten and slots 3 and 4 are kept.
        // With 1 existing and 3 listed, a new array of 3 is made. Only lightmapFar is set on each
        // entry.
        int light_map_line_count = this._map_info._light_map_names.Count;
        LightmapData[] lightmap_data_array = LightmapSettings.lightmaps;

        if (lightmap_data_array.Length < light_map_line_count)
        {
            lightmap_data_array = new LightmapData[light_map_line_count];
        }

        if (lightmap_data_array.Length > 0 && light_map_line_count > 0)
        {
            for (int i = 0; i < light_map_line_count; i++)
            {
                LightmapData lightmap_data = new LightmapData();
                lightmap_data.lightmapFar = fcResourceManager.Instance.Load(this._map_info._light_map_names[i]) as Texture2D;

                lightmap_data_array[i] = lightmap_data;
            }

            LightmapSettings.lightmaps = lightmap_data_array;
        }

        // Static instances are parented under one static root so StaticBatchingUtility.Combine can
        // batch them together; non-static instances are left unparented but still tracked in
        // _background_list.
        if (this._map_info._objects.Count > 0)
        {
            // #-- Object Root
            GameObject object_root = new GameObject("Object Root");
            object_root.isStatic = true;
            
            // #-- Load Background Object
            foreach (fcMapInfoObject _map_object in this._map_info._objects)
            {
                GameObject game_object = fcResourceManager.Instance.LoadPrefab(_map_object._name);
                if (game_object == null)
                {
                    continue;
                }

                Quaternion rotation = Quaternion.Euler(_map_object._rotation);
                GameObject instance_object = UnityEngine.Object.Instantiate(game_object, _map_object._position, rotation) as GameObject;
                if (instance_object == null)
                {
                    continue;
                }
                
                // preload resource
                fcTrigger_AttachEffect attachEffect = instance_object.GetComponent<fcTrigger_AttachEffect>();
                if (attachEffect != null)
                {
                    fcResourceManager.Instance.LoadPrefab(attachEffect._maker_effect);
                }
				fcTrigger_FootStep footStepEffect = instance_object.GetComponent<fcTrigger_FootStep>();
                if (footStepEffect != null)
                {
                    fcResourceManager.Instance.LoadPrefab(footStepEffect.foot_effect);
					fcResourceManager.Instance.LoadPrefab(footStepEffect.foot_print);
                }

                instance_object.transform.localScale = _map_object._scale;

                // Lightmap indexes and offsets are paired with MeshRenderers by their order in
                // GetComponentsInChildren; the loop stops at whichever is shorter, the renderer
                // list or the index list, and the offset list is read at the same index.
                MeshRenderer[] mesh_renderer_list = instance_object.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < mesh_renderer_list.Length && i < _map_object._lightmap_indexs.Count; i++)
                {
                    mesh_renderer_list[i].lightmapIndex = _map_object._lightmap_indexs[i];
                    mesh_renderer_list[i].lightmapScaleOffset = _map_object._lightmap_offsets[i];
                }
        
                // Lights inside background prefabs are switched off, leaving the baked lightmaps
                // and light probes to light the scene.
                Light[] light_array = instance_object.GetComponentsInChildren<Light>();
                foreach (Light _light in light_array)
                {
                    _light.gameObject.SetActive(false);
                }

                if (instance_object.isStatic)
                {
                    instance_object.transform.parent = object_root.transform;
                }
                _background_list.Add(instance_object);
            }

            StaticBatchingUtility.Combine(object_root);
        }

        // #-- Load Light Probe
        if (_map_info._light_probes_name.Length > 0)
        {
            LightProbes light_probes = fcResourceManager.Instance.Load(_map_info._light_probes_name) as LightProbes;
            if (light_probes != null)
            {
                // An instantiated copy of the loaded probes is assigned, not the loaded asset
                // itself.
                LightmapSettings.lightProbes = GameObject.Instantiate(light_probes) as LightProbes;
            }
        }

        // #-- Option Check
        if (fcUserConfig.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.Low)
        {
            // Only objects tagged exactly "Hide_LowQualty", spelled as here, are deactivated, and
            // only at Low base quality.
            GameObject[] object_list = GameObject.FindGameObjectsWithTag("Hide_LowQualty");
            foreach (GameObject _object in object_list)
            {
                _object.SetActive(false);
            }
        }

        // #-- Use Fog
        RenderSettings.ambientLight = this._map_info._ambient_color;
        if (this._map_info._use_fog && fcUserConfig.Instance._option_info._game_quality_use_fog)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = this._map_info._fog_color;
            RenderSettings.fogMode = this._map_info._fog_mode;
            RenderSettings.fogDensity = this._map_info._fog_density;
            RenderSettings.fogStartDistance = this._map_info._fog_linear_start;
            RenderSettings.fogEndDistance = this._map_info._fog_linear_end;
        }

        // #-- Obstacle List
        List<fcMapInfoObstacle> map_info_list = this._map_info.GetElementList<fcMapInfoObstacle>();

        // The array always has one slot per obstacle element, even in NonePVPZone, where every
        // slot stays null; ActiveObstacle can still create an effect for a slot later.
        this._obstacle_list = new GameObject[map_info_list.Count];

        _map_size.Clear();

        if (sub_mission_type != fcE_SUB_MISSION_TYPE.NonePVPZone)
        {
            for (int i = 0; i < map_info_list.Count; i++)
            {
                this._obstacle_list[i] = _CreateObstacleEffect(map_info_list[i]);
            }
        }

        // Reduces the collected points to a bounding box: with points (3,7), (1,9) and (5,2),
        // index 0 becomes (1,2) and index 1 becomes (5,9).
        if (_map_size.Count > 1)
        {
            Vector2 min = _map_size[0];
            Vector2 max = _map_size[0];

            for (int i = 1; i < _map_size.Count; i++)
            {
                min.x = Mathf.Min(_map_size[i].x, min.x);
                min.y = Mathf.Min(_map_size[i].y, min.y);

                max.x = Mathf.Max(_map_size[i].x, max.x);
                max.y = Mathf.Max(_map_size[i].y, max.y);
            }

            _map_size[0] = min;
            _map_size[1] = max;
        }
        else
        {
            // #-- Clear...
            _map_size.Clear();
        }

        // #-- Camera
        this._camera = fcResourceManager.Instance.LoadPrefabAndInstantiate(this._map_info._camera_name);
        if (this._camera != null)
        {
            // The start position is snapped down to the terrain; if the raycast misses, or no
            // background exists yet, it keeps its stored value.
            this.GetTerrainPosition(this._camera_start_pos, out this._camera_start_pos);
            this._camera.transform.position = this._camera_start_pos;

            fcCameraControl camera_control = this._camera.GetComponent<fcCameraControl>();
            if (camera_control == null)
            {
                camera_control = this._camera.AddComponent<fcCameraControl>();
            }

            Camera main_camera = this._camera.GetComponentInChildren<Camera>();
            if (main_camera != null)
            {
                main_camera.gameObject.AddComponent<fcMouseEvent>();

                // #-- Camera Zoom
                main_camera.nearClipPlane = 5.0f;
                if (sub_mission_type != fcE_SUB_MISSION_TYPE.WorldBoss)
				{
					fcCameraBattleZoom.Init_CameraZoom(main_camera);
				}

                main_camera.backgroundColor = this._map_info._fog_color;
                //PostEffect
                fcIBL.SetPostImageProcess(main_camera.gameObject, true);
            }
        }

        // #-- Obstacle & Sound
        if (fcBattleManager.Instance.p_current_sector_index > 0)
        {
            fcSoundManager.Instance.RemoveAll();
            UpdateObstacleAndSound(fcBattleManager.Instance.p_current_sector_index, fcBattleManager.Instance.p_prev_sector_index);
        }
    }

    /// <summary>
    /// Needs _map_data loaded; unlike GetSectorSpawn, there is no null check here.
    /// </summary>
    public fcMapInfoSector FindSector(int sector)
    {
        return _map_data.FindSector(sector);
    }

    public Vector3 GetSectorSpawn(int sector)
    {
        if (this._map_data == null)
        {
            return Vector3.zero;
        }

        // Always asks for spawn point 0 of the sector; with no map data it returns the origin.
        return this._map_data.GetSectorSpawn(sector, 0);
    }

    /// <summary>
    /// Fades objects blocking the view of the player's hero, and of its target by default.
    /// </summary>
    public void Update()
    {
        UpdateObjectHide(fcPlayerInfo.Instance.m_PlayerHero);
    }

    public void SetCameraStartPosition(Vector3 pos)
    {
        _camera_start_pos = pos;
    }

    /// <summary>
    /// Fades out both BGM tracks over 0.5 seconds, drops the map references, destroys background
    /// instances, turns fog off and clears the frame data cache. Objects in _hide_object_list are
    /// forgotten without being faded back in.
    /// </summary>
    public void Destroy()
    {
        if (_bgm_sound_name.Length > 0)
        {
            fcSoundManager.Instance.RemoveSound(_bgm_sound_name, 0.5f);
            _bgm_sound_name = string.Empty;
        }

        if (_bgm2_sound_name.Length > 0)
        {
            fcSoundManager.Instance.RemoveSound(_bgm2_sound_name, 0.5f);
            _bgm2_sound_name = string.Empty;
        }

        _data_mission = null;

        _camera = null;
        _map_info = null;
        _map_data = null;

        _hide_object_list.Clear();

        if (_background_list.Count > 0)
        {
            foreach (GameObject _game_object in _background_list)
            {
                GameObject.Destroy(_game_object);
            }

            _background_list.Clear();
        }
        RenderSettings.fog = false;
        
        fcFrameDataManager.Instance.Clear();

        _sector_event_objects.Clear();
        _global_event_objects.Clear();
    }

    /// <summary>
    /// 지형 View 포지션.
    /// </summary>
    public bool GetTerrainPosition(Vector3 pos, out Vector3 result_pos)
    {
        // The input is copied to result_pos first, so callers get the unchanged position whenever
        // the method returns false.
        result_pos = pos;

        if (this._background_list.Count == 0)
        {
            return false;
        }

        RaycastHit hit;
        // The ray starts at height 500 and runs 1000 units down on the terrain pick layer, so only
        // surfaces between y = 500 and y = -500 are found. For example, pos (10, 0, 20) casts from
        // (10, 500, 20).
        Ray ray = new Ray(new Vector3(pos.x, 500.0f, pos.z), new Vector3(0.0f, -1.0f, 0.0f));
        if (Physics.Raycast(ray, out hit, 1000.0f, fcSingleton<fcLayer>.Instance.p_pick_terrain))
        {
            result_pos = hit.point;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Casts rays from the character, and from its target when check_taget is true, toward the main
    /// camera on the hide-object mask. Previously hidden objects that no ray hits are faded back
    /// in, then newly hit objects are faded out. Each fade takes 0.5 seconds, and particle systems
    /// are played or stopped to match.
    /// </summary>
    public void UpdateObjectHide(fcCharacter character, bool check_taget = true)
    {
        if (Camera.main == null || character == null)
        {
            return;
        }

        List<RaycastHit> hit_list = new List<RaycastHit>();

        hit_list.AddRange(Physics.RaycastAll(character.p_Position, (Camera.main.transform.position - character.p_Position).normalized, Mathf.Infinity, fcSingleton<fcLayer>.Instance.p_mask_hide_object));

        if (check_taget && character.p_Target != null)
        {
            hit_list.AddRange(Physics.RaycastAll(character.p_Target.p_Position, (Camera.main.transform.position - character.p_Target.p_Position).normalized, Mathf.Infinity, fcSingleton<fcLayer>.Instance.p_mask_hide_object));
        }

        // #-- 이전에 숨가진 오브젝트가 숨겨졌다면 되돌린다.
        {
            bool is_find = false;
            for (int i = 0; i < _hide_object_list.Count; i++)
            {
                is_find = false;
                foreach (RaycastHit _hit in hit_list)
                {
                    // Hits are compared by the GameObject of the hit collider's transform, the
                    // same object that is stored when hiding.
                    if (_hide_object_list[i] == _hit.transform.gameObject)
                    {
                        is_find = true;
                    }
                }

                if (is_find == false)
                {
                    Transform hide_transform = _hide_object_list[i].transform;
                    Renderer[] hide_renderer = hide_transform.GetComponentsInChildren<Renderer>();
                    foreach (Renderer _renderer in hide_renderer)
                    {
                        fcTimer_ObjectAlpha.Begin(_renderer.gameObject, 0.5f, true);
                    }

                    ParticleSystem[] particle_systems = hide_transform.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem art in particle_systems) art.Play();

                    fcTimer_ObjectAlpha.Begin(_hide_object_list[i], 0.5f, true);
                    // Removing shifts the next element into slot i, so i is stepped back to check
                    // that element too.
                    _hide_object_list.Remove(_hide_object_list[i]);

                    i--;
                }
            }
        }

        foreach (RaycastHit _hit in hit_list)
        {
            // The Contains check also stops an object hit by both the character's ray and the
            // target's ray from being faded out twice.
            if (_hide_object_list.Contains(_hit.transform.gameObject) == false)
            {
                Transform hide_transform = _hit.transform;
                Renderer[] hide_renderer = hide_transform.GetComponentsInChildren<Renderer>();
                foreach (Renderer _renderer in hide_renderer)
                {
                    fcTimer_ObjectAlpha.Begin(_renderer.gameObject, 0.5f, false);
                }

                ParticleSystem[] particles = hide_transform.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem prt in particles) prt.Stop();
                
                fcTimer_ObjectAlpha.Begin(hide_transform.gameObject, 0.5f, false);

                _hide_object_list.Add(hide_transform.gameObject);
            }
        }
    }

    /// <summary>
    /// Picks the track for one BGM channel and returns the name to store. A non-empty sector sound
    /// wins; "stop", compared case-insensitively, removes the current track and returns empty.
    /// Otherwise the main sound is used, and if both are empty the current track is kept. For
    /// example, current "A", sector empty and main "B" removes A and plays B. Whatever is chosen is
    /// started only if it is not already playing.
    /// </summary>
    private string _UpdatePlaySound(string current_sound, string sector_sound, string main_sound)
    {
        if (sector_sound.Length > 0)
        {
            if (string.Compare(sector_sound, "stop", true) == 0)
            {
                if (current_sound.Length > 0)
                {
                    fcSoundManager.Instance.RemoveSound(current_sound, 0.5f);
                }

                return string.Empty;
            }
            else
            {
                if (current_sound != sector_sound && current_sound.Length > 0)
                {
                    fcSoundManager.Instance.RemoveSound(current_sound, 0.5f);
                }
            }

            current_sound = sector_sound;
        }
        else if (main_sound.Length > 0)
        {
            if (current_sound != main_sound && current_sound.Length > 0)
            {
                fcSoundManager.Instance.RemoveSound(current_sound, 0.5f);
            }
            current_sound = main_sound;
        }

        if (current_sound.Length > 0 &&
            fcSoundManager.Instance.IsPlayingSound(current_sound) == false)
        {
            fcSoundManager.Instance.PlaySound(current_sound, false);
        }

        return current_sound;
    }

    /// <summary>
    /// Switches to sector index and applies both BGM channels first, since they need only map data.
    /// Obstacles and events follow only after CreateGameObject has built _obstacle_list.
    /// </summary>
    public void UpdateObstacleAndSound(int index, int prev_sector_index)
    {
        _current_sector_index = index;

        if (this._map_data != null)
        {
            fcMapInfoSector current_sector = _map_data.FindSector(index);

            _bgm_sound_name = _UpdatePlaySound(_bgm_sound_name, current_sector != null ? current_sector._BGM : string.Empty, _map_data._bgm_name);
            _bgm2_sound_name = _UpdatePlaySound(_bgm2_sound_name, current_sector != null ? current_sector._BGM2 : string.Empty, _map_data._bgm2_name);
        }

        if (this._obstacle_list == null)
        {
            return;
        }
       
        // Fades out the obstacles on the gate between the previous and new sector. When both
        // indexes are equal, every obstacle touching that sector is faded out.
        this.ActiveObstacle(prev_sector_index, index, false);
		

		// All objects from the previous sector's events are destroyed before the new sector's are
		// built.
		foreach (GameObject _event_object in _sector_event_objects.Values)
		{
			GameObject.Destroy(_event_object);
		}
		_sector_event_objects.Clear();
		

		for (int i = 0; i < _map_data._event_group_list.Count; i++)
		{
			fcMapEventGroupData _group_data = _map_data._event_group_list[i];
			if (_group_data._sector_index != _current_sector_index)
			{
				continue;
			}
			for (int m = 0; m < _group_data._event_data_list.Count; m++)
			{
				fcMapEventData _event_data = _group_data._event_data_list[m];
				// Only prefab events that have both a display type and a state set are created.
				if (_event_data._display_type == fcE_MapEvent_Display_Type.None || _event_data._state == fcE_MapEvent_State.None)
				{
					continue;
				}

				if (_event_data._display_type != fcE_MapEvent_Display_Type.Prefab || _event_data._display_name.Length == 0)
				{
					continue;
				}

				GameObject _event_object = null;
				// Because the dictionary was just cleared, this only finds an object when the same
				// hash code appears twice in this sector; the first object is reused, and Add is
				// never given a duplicate key.
				if (_sector_event_objects.TryGetValue(_event_data._hash_code, out _event_object))
				{
					_event_object.SetActive(true);
				}
				else
				{
					GameObject load_prefab = fcResourceManager.Instance.LoadPrefab(_event_data._display_name);
					if (load_prefab != null)
					{
						GameObject game_object = (UnityEngine.GameObject)GameObject.Instantiate(load_prefab, _event_data._position, Quaternion.identity);

						_sector_event_objects.Add(_event_data._hash_code, game_object);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns an empty array when there is no map info or no bounds; otherwise it returns a copy
	/// of the stored points.
	/// </summary>
	public Vector2[] GetMapInfoSize()
	{
		if(_map_info == null)
		{
			return new Vector2[0];
		}

		if(_map_size.Count == 0)
		{
			return new Vector2[0];
		}

		return _map_size.ToArray();
	}

	/// <summary>
	/// Fades one obstacle wall in or out over 1 second. The index is shared between the obstacle
	/// element list and _obstacle_list, and both must exist; an index out of range does nothing.
	/// </summary>
	public void ActiveObstacle(int obstacle_index, bool active)
	{
		List<fcMapInfoObstacle> map_info_list = this._map_info.GetElementList<fcMapInfoObstacle>();

		if(obstacle_index < 0 || obstacle_index >= map_info_list.Count)
		{
			return;
		}

		fcMapInfoObstacle obstacle = map_info_list[obstacle_index];

		if(obstacle == null)
		{
			return;
		}

		if(this._obstacle_list[obstacle_index] != null)
		{
			fcTimer_ObjectAlpha _timer_object_alpha = this._obstacle_list[obstacle_index].GetComponent<fcTimer_ObjectAlpha>();
			if(_timer_object_alpha != null)
			{
				// If the wall's fade component already has the requested visibility, nothing is
				// restarted.
				if(_timer_object_alpha.p_is_show == active)
				{
					return;
				}
			}

			foreach (Transform _child in _obstacle_list[obstacle_index].transform)
			{
				fcTimer_ObjectAlpha.Begin(_child.gameObject, 1.0f, active);
			}

			fcTimer_ObjectAlpha.Begin(_obstacle_list[obstacle_index], 1.0f, active);
		}
		else if(active == true)
		{
			this._obstacle_list[obstacle_index] = _CreateObstacleEffect(obstacle);
		}
	}

	/// <summary>
	/// Applies ActiveObstacle to each obstacle whose two sector gates match. With two different
	/// gates, both must appear: gates (2,3) match an obstacle [3,2] but not [2,5]. With the same
	/// gate twice, such as (2,2), any obstacle containing 2 matches, including [2,5].
	/// </summary>
	public void ActiveObstacle(int gate_index_first, int gate_index_second, bool active)
	{
        bool is_single_gate = (gate_index_first == gate_index_second);

        List<fcMapInfoObstacle> map_info_list = this._map_info.GetElementList<fcMapInfoObstacle>();

        for (int i = 0; i < map_info_list.Count; i++)
        {
            fcMapInfoObstacle obstacle = map_info_list[i];

            if (obstacle == null)
            {
                continue;
            }

            bool exist_first = false;
            bool exist_second = false;

            for (int index = 0; index < 2; index++)
            {
                if (exist_first == false)
                {
                    exist_first = (gate_index_first == obstacle._sector_gate[index]);
                }

                if (exist_second == false)
                {
                    exist_second = (gate_index_second == obstacle._sector_gate[index]);
                }
            }

            bool process = false;

            if (is_single_gate)
            {
                process = (exist_first || exist_second);
            }
            else
            {
                process = (exist_first && exist_second);
            }

            if (process)
            {
                ActiveObstacle(i, active);
            }
        }
    }

	/// <summary>
	/// Shows or hides prefab events with the given hash code in one group. An existing object is
	/// toggled. A missing one is only created when activating and is then registered in the given
	/// dictionary. Unlike the sector rebuild, the event state is not checked here.
	/// </summary>
	private void _ActiveMapEvent(uint hash_code, bool active, fcMapEventGroupData group_data, Dictionary<uint, GameObject> event_objects)
	{
		for (int i = 0; i < group_data._event_data_list.Count; i++)
		{
			fcMapEventData _event_data = group_data._event_data_list[i];
			
			if (hash_code != _event_data._hash_code)
			{
				continue;
			}

			if (_event_data._display_type == fcE_MapEvent_Display_Type.None)
			{
				continue;
			}

			if (_event_data._display_type != fcE_MapEvent_Display_Type.Prefab || _event_data._display_name.Length == 0)
			{
				continue;
			}

			GameObject _event_object = null;
			if (event_objects.TryGetValue(_event_data._hash_code, out _event_object))
			{
				_event_object.SetActive(active);
			}
			else if (active)
			{
                GameObject load_prefab = fcResourceManager.Instance.LoadPrefab(_event_data._display_name);
                if (load_prefab != null)
                {
					GameObject game_object = (UnityEngine.GameObject)GameObject.Instantiate(load_prefab, _event_data._position, Quaternion.identity);

					event_objects.Add(_event_data._hash_code, game_object);
				}
			}
		}
	}

	/// <summary>
	/// Group sector index 0 uses the global dictionary and the current sector uses the sector
	/// dictionary; groups of other sectors are ignored.
	/// </summary>
	public void ActiveMapEvent(uint hash_code, bool active)
	{
		if(_map_data == null)
		{
			return;
		}

		for (int i = 0; i < _map_data._event_group_list.Count; i++)
		{
			fcMapEventGroupData _group_data = _map_data._event_group_list[i];
			if (_group_data._sector_index == 0)
			{
				_ActiveMapEvent(hash_code, active, _group_data, _global_event_objects);
			}
			else if (_group_data._sector_index == _current_sector_index)
			{
				_ActiveMapEvent(hash_code, active, _group_data, _sector_event_objects);
			}
		}
	}

	/// <summary>
	/// For each event with the given hash code, plays its first CutScene execution, found by
	/// comparing the stored type string with the enum name. The cut scene is placed at the event
	/// position, or at a scene object named in _string_param1 if one is found. That object's
	/// rotation is used only when _bool_param is set. The return ends this group only, so the
	/// caller still checks other groups.
	/// </summary>
	private void _PlayCutScene(uint hash_code, fcMapEventGroupData group_data, Dictionary<uint, GameObject> event_objects)
	{
		for (int i = 0; i < group_data._event_data_list.Count; i++)
		{
			fcMapEventData _event_data = group_data._event_data_list[i];

			if (hash_code != _event_data._hash_code)
			{
				continue;
			}

            for (int j = 0; j < _event_data._executions.Count; j++)
            {
                if (_event_data._executions[j]._execution_type == fcE_MapEvent_Execution_Type.CutScene.ToString())
                {
                    Quaternion rotation = Quaternion.identity;
					Vector3 position = _event_data._position;

					if(_event_data._executions[j]._string_param1.Length > 0)
					{
						GameObject game_object = GameObject.Find(_event_data._executions[j]._string_param1);
						if(game_object != null)
						{
							position = game_object.transform.position;

							if(_event_data._executions[j]._bool_param)
							{
								rotation = game_object.transform.rotation;
							}
						}
					}

                    fcCutSceneManager.Instance.PlayCutScene(_event_data._executions[j]._string_param, _event_data._executions[j]._float_param, position, rotation);
                    return;
                }
            }
		}
	}

	/// <summary>
	/// Groups are chosen the same way as in ActiveMapEvent: sector index 0 plus the current sector.
	/// </summary>
	public void PlayCutScene(uint hash_code)
	{
		if(_map_data == null)
		{
			return;
		}

		for (int i = 0; i < _map_data._event_group_list.Count; i++)
		{
			fcMapEventGroupData _group_data = _map_data._event_group_list[i];
			if (_group_data._sector_index == 0)
			{
				_PlayCutScene(hash_code, _group_data, _global_event_objects);
			}
			else if (_group_data._sector_index == _current_sector_index)
			{
				_PlayCutScene(hash_code, _group_data, _sector_event_objects);
			}
		}
	}

    /// <summary>
    /// The track names are kept, so PlayBGM can restart the same music later. When an IBL instance
    /// exists, its exposure updates are stopped too.
    /// </summary>
    public void StopBGM()
    {
        if (_bgm_sound_name.Length > 0)
        {
            fcSoundManager.Instance.RemoveSound(_bgm_sound_name, 0.5f);
        }

        if (_bgm2_sound_name.Length > 0)
        {
            fcSoundManager.Instance.RemoveSound(_bgm2_sound_name, 0.5f);
        }

		if(fcIBL.Instance != null)
		{
			fcIBL.Instance.StopUpdateExposure();
		}
    }

    /// <summary>
    /// Restarts either stored track that is not already playing; empty names are skipped.
    /// </summary>
    public void PlayBGM()
    {
        if (_bgm_sound_name.Length > 0 &&
            fcSoundManager.Instance.IsPlayingSound(_bgm_sound_name) == false)
        {
            fcSoundManager.Instance.PlaySound(_bgm_sound_name, false);
        }

        if (_bgm2_sound_name.Length > 0 &&
            fcSoundManager.Instance.IsPlayingSound(_bgm2_sound_name) == false)
        {
            fcSoundManager.Instance.PlaySound(_bgm2_sound_name, false);
        }
    }

    /// <summary>
    /// Treats the first two mini-map size elements as opposite corners and projects them onto the
    /// XZ plane. For example, (0,0,0) and (100,0,-40) give center (50,-20) and size (100,40). It
    /// returns false with fewer than two elements, ignores extra ones, and needs _map_info loaded.
    /// </summary>
    public bool GetMiniMapSize(ref Vector2 center_pos, ref Vector2 size)
    {
        List<fcMapInfoMiniMapSize> mini_map_size_list = _map_info.GetElementList<fcMapInfoMiniMapSize>();
        if (mini_map_size_list.Count < 2)
        {
            return false;
        }

        Vector3 diff = mini_map_size_list[1]._position - mini_map_size_list[0]._position;

        Vector3 mini_map_center = mini_map_size_list[0]._position + diff * 0.5f;
        center_pos.x = mini_map_center.x;
        center_pos.y = mini_map_center.z;

        size.x = Mathf.Abs(diff.x);
        size.y = Mathf.Abs(diff.z);

        return true;
    }

    /// <summary>
    /// Same corner-to-center and size calculation as GetMiniMapSize, using the first two camera
    /// bound elements.
    /// </summary>
    public bool GetCameraBound(ref Vector2 center_pos, ref Vector2 size)
    {
        List<fcMapInfoCameraBound> camera_bound_list = _map_info.GetElementList<fcMapInfoCameraBound>();
        if (camera_bound_list.Count < 2)
        {
            return false;
        }
        
        Vector3 diff = camera_bound_list[1]._position - camera_bound_list[0]._position;

        Vector3 mini_map_center = camera_bound_list[0]._position + diff * 0.5f;
        center_pos.x = mini_map_center.x;
        center_pos.y = mini_map_center.z;

        size.x = Mathf.Abs(diff.x);
        size.y = Mathf.Abs(diff.z);

        return true;
    }
}
