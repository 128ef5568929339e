/*
 * Plays a cut-scene prefab over the battle and puts the scene back afterwards. PlayCutScene swaps
 * the main camera for the prefab's cameras, records the transform, animation and active state of
 * every object the cut scene names and of each player hero, and starts a countdown. Update counts
 * it down and calls EndCutScene, which restores what was recorded, destroys the instance and
 * reactivates the camera. The backup list, camera reference and flags are shared between these
 * calls, so EndCutScene undoes only the latest PlayCutScene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class fcCutSceneManager : fcSingleton<fcCutSceneManager>
{
    /// <summary>
    /// Snapshot of one object taken before the cut scene so EndCutScene can restore it. It includes
    /// the dominant animation clip, every clip's speed, and the own active flag of each object and
    /// renderer in its hierarchy.
    /// </summary>
    private class fcInnerBackupInfo
    {
        public GameObject _target_object = null;
        public Vector3 _position = Vector3.zero;
        public Quaternion _rotation = Quaternion.identity;
        public Vector3 _scale = Vector3.one;
        public string _last_animation = string.Empty;
        public float _last_animation_time = 0f;
        public List<KeyValuePair<AnimationState, float>> _animation_speed = new List<KeyValuePair<AnimationState, float>>();
        public List<KeyValuePair<Renderer, bool>> _renderer_active = new List<KeyValuePair<Renderer, bool>>();
        public List<KeyValuePair<GameObject, bool>> _game_object_active = new List<KeyValuePair<GameObject, bool>>();
    }

    private List<fcInnerBackupInfo> _backup_list = new List<fcInnerBackupInfo>();
    private GameObject _play_cut_scene;

    private float _play_time = 0;
    public bool p_is_cut_scene { get { return _is_cut_scene; } }

    private Camera _backup_camera;
    private bool _is_cut_scene = false;


    /// <summary>
    /// Walks the hierarchy depth first, recording activeSelf rather than activeInHierarchy so that
    /// restoring writes back each object's own flag. Renderers are recorded only where the object
    /// has one.
    /// </summary>
    private void _BackupActive(GameObject parent, List<KeyValuePair<GameObject, bool>> game_object_active, List<KeyValuePair<Renderer, bool>> renderer_active)
    {
        game_object_active.Add(new KeyValuePair<GameObject, bool>(parent, parent.activeSelf));
        Renderer renderer = parent.GetComponent<Renderer>();

        if (renderer != null)
        {
            renderer_active.Add(new KeyValuePair<Renderer, bool>(renderer, renderer.enabled));
        }

        foreach (Transform child_trans in parent.transform)
        {
            _BackupActive(child_trans.gameObject, game_object_active, renderer_active);
        }
    }

    public void PlayCutScene(string cut_scene_name, float play_time, Vector3 position, Quaternion rotation)
    {
        GameObject obj = fcSingleton<fcResourceManager>.Instance.LoadPrefab(cut_scene_name);

        // A missing prefab returns before any camera, quality or backup state changes.
        if (obj == null)
        {
            return;
        }

        // 카메라 끄고 부부컷 씬에 있는 카메라로 대체
        _backup_camera = Camera.main; // 메인카메라인 BattleCamera 세팅

        // The camera is only deactivated, not destroyed, and the reference is kept so EndCutScene
        // can turn it back on.
        if (_backup_camera != null)
        {
            _backup_camera.gameObject.SetActive( false );
        }

        // 부부컷 생성
        _play_cut_scene = UnityEngine.Object.Instantiate( obj, position, rotation) as GameObject;

        // animation weight value
        QualitySettings.blendWeights = BlendWeights.TwoBones;

        // ratio camera setting
        List<Camera> cut_scene_camera_list = new List<Camera>();
        fcGameObject.FindComponentsInchild<Camera>( _play_cut_scene, ref cut_scene_camera_list );

        // copy refrence camera
        if ( _backup_camera != null )
        {
            // Every cut-scene camera takes the main camera's background colour, then gets its own
            // mask, aspect rect and post effect below.
            foreach ( Camera cur in cut_scene_camera_list )
            {
                cur.backgroundColor = _backup_camera.backgroundColor;
            }
        }

        // layermask setting
        foreach ( Camera cur in cut_scene_camera_list )
        {
            // Builds the mask from named layers 0 to 30 that are not in the excluded list. For
            // example, an allowed layer at index 8 adds 1 << 8 = 256.
            cur.cullingMask = 0;
            for ( int i = 0; i < 31; ++i )
            {
                string layer_name = LayerMask.LayerToName(i);

                if ( layer_name.Length == 0 )
                    continue;

                if ( 
                    layer_name == "UI" || layer_name == "UI_NORMAL" || // 컷씬에서 보여지지 말아야할 레이어
                        layer_name == "UI_GLOBAL" || layer_name == "Character" || layer_name == "NotPicking" ||
                        layer_name == "Default" )
                    continue;

                cur.cullingMask |= 1 << (i & 31); // 보여줘야 하는 모든 레이어
            }

            // camera ratio
            fcAspectUtility.SetCameraRect( cur );

            // image filter for cut scene
            fcIBL.SetPostImageProcess( cur.gameObject );
        }

        fcCutSceneEditor [] editor_list = _play_cut_scene.GetComponentsInChildren<fcCutSceneEditor>();

        // The dictionary only removes duplicate names, since several editors may use the same
        // target.
        Dictionary<string, string> game_object_map = new Dictionary<string, string>();
        foreach (fcCutSceneEditor edt in editor_list)
        {
            string[] target_name = edt.GetUseTargetNames();
            foreach (string key in target_name)
            {
                if (game_object_map.ContainsKey(key))
                {
                    continue;
                }

                game_object_map.Add(key, key);
            }
        }

        List<GameObject> backup_target = new List<GameObject>();
        foreach (string name in game_object_map.Values)
        {
            // GameObject.Find returns only active objects, so inactive or missing targets are not
            // backed up.
            GameObject target_obj = GameObject.Find(name);
            if (target_obj != null)
            {
                backup_target.Add(target_obj);
            }
        }

        // Player heroes are backed up even if no editor names them, so a hero that is also a named
        // target is recorded twice.
        foreach (fcCharacter character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
        {
            if (character.p_IsPlayerHero == false)
            {
                continue;
            }

            if (character.m_GameObject == null)
            {
                continue;
            }

            backup_target.Add(character.m_GameObject);
        }

        _backup_list.Clear();
        foreach (GameObject target_object in backup_target)
        {
            fcInnerBackupInfo backup_info = new fcInnerBackupInfo();
            backup_info._target_object = target_object;
            backup_info._position = target_object.transform.position;
            backup_info._rotation = target_object.transform.rotation;
            backup_info._scale = target_object.transform.localScale;

            float anim_weight = -1f;
            Animation target_animation = target_object.GetComponent<Animation>();
            if (target_animation != null)
            {
                // The clip to resume is the enabled state with the highest weight. The start value
                // of -1 lets a zero-weight state qualify, and ties keep the first one found.
                foreach (AnimationState anim in target_animation)
                {
                    if (anim.enabled && (anim.weight > anim_weight))
                    {
                        anim_weight = anim.weight;
                        backup_info._last_animation = anim.name;
                        backup_info._last_animation_time = anim.time;
                    }

                    backup_info._animation_speed.Add(new KeyValuePair<AnimationState, float>(anim, anim.speed));
                }
            }

            _BackupActive(target_object, backup_info._game_object_active, backup_info._renderer_active);
            _backup_list.Add(backup_info);
        }

        foreach (fcCharacter character in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
        {
            if (character.p_IsPlayerHero == false)
            {
                continue;
            }

            if (character.m_GameObject == null)
            {
                continue;
            }

            // Heroes switch to BattleIdle only after all backups are taken, so the recorded clip
            // is the one that was playing before the cut scene.
            character.m_AnimationController.Play("BattleIdle", string.Empty, 1, 0);
        }

        // play_time is in seconds, since Update subtracts Time.deltaTime from it.
        _play_time = play_time;
        _is_cut_scene = true;

        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
        {
            fcSingleton<fcUIManager>.Instance.p_battle_ui.LoadCutSceneUI(true);
        }
    }

    /// <summary>
    /// Does nothing without a live instance. The cut scene ends on the first frame that the
    /// remaining time drops below zero.
    /// </summary>
    public void Update()
    {
        if ( _play_cut_scene == null )
        {
            return;
        }

        _play_time -= Time.deltaTime;
        if ( _play_time < 0 )
        {
            EndCutScene();
        }
    }

    /// <summary>
    /// 카메라끄고 on, UI Off
    /// 캐릭터 본위치 복귀
    /// 캐릭터 애니메이션 원래 모션 플레이, speed 원래값으로 복귀
    /// </summary>
    public void EndCutScene()
    {
        // Blend weights go back to one bone only on High quality; otherwise the two-bone setting
        // from PlayCutScene stays.
        if ( fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.High )
        {
            QualitySettings.blendWeights = BlendWeights.OneBone;
        }

        _play_time = 0;
        if (_play_cut_scene != null)
        {
            foreach (fcInnerBackupInfo restore_info in _backup_list)
            {
                if (restore_info == null)
                {
                    continue;
                }

                if (restore_info._target_object == null)
                {
                    continue;
                }

                // Unparenting comes before the instance is destroyed, because a target attached
                // under the cut scene through SetTarget would otherwise be destroyed with it.
                restore_info._target_object.transform.parent = null;
                restore_info._target_object.transform.position = restore_info._position;
                restore_info._target_object.transform.rotation = restore_info._rotation;
                restore_info._target_object.transform.localScale = restore_info._scale;
             
                    foreach (KeyValuePair<GameObject, bool> active_info in restore_info._game_object_active)
                    {
                        if (active_info.Key != null)
                        {
                            active_info.Key.SetActive(active_info.Value);
                        }
                    }

                    foreach (KeyValuePair<Renderer, bool> active_info in restore_info._renderer_active)
                    {
                        if (active_info.Key != null)
                        {
                            active_info.Key.enabled = active_info.Value;
                        }
                    }

                foreach (KeyValuePair<AnimationState, float> speed_info in restore_info._animation_speed)
                {
                    if (speed_info.Key != null)
                    {
                        speed_info.Key.speed = speed_info.Value;
                    }
                }

                Animation target_animation = restore_info._target_object.GetComponent<Animation>();
                if (target_animation != null)
                {
                    // Replays the recorded clip and jumps to its saved time, so the object resumes
                    // where the cut scene interrupted it.
                    target_animation.Play(restore_info._last_animation);
                    AnimationState target_state = target_animation[restore_info._last_animation];
                    if (target_state != null)
                    {
                        target_state.time = restore_info._last_animation_time;
                    }
                }
            }

            UnityEngine.Object.Destroy(_play_cut_scene);
            _play_cut_scene = null;
        }
        _backup_list.Clear();


        if (_backup_camera != null)
        {
            if (_backup_camera.gameObject != null)
            {
                _backup_camera.gameObject.SetActive(true);
            }

            _backup_camera = null;
        }


        // The UI end call is gated on _is_cut_scene, so a second EndCutScene finds nothing to
        // restore and does not end the UI again.
        if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && _is_cut_scene) { fcSingleton<fcUIManager>.Instance.p_battle_ui.EndCutSceneUI(); }
        _is_cut_scene = false;
    }
}
