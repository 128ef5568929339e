/*
 * Drives one cut-scene frame tree on a scene object. Unity's Awake parses the XML held in
 * _xml_data, Start then builds the playback lists, and each Update advances the timeline by the
 * frame's delta. Awake runs before Start, so the tree exists before Init reads it. Callers can
 * bind an outside object as the playback target, and the manager reads the target names and
 * preload lists from here.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcCutSceneEditor : MonoBehaviour
{
    public string _xml_data = string.Empty;

    fcCutSceneFrame _cut_scene_frame = new fcCutSceneFrame();

    void Awake()
    {
        _cut_scene_frame.LoadXml( _xml_data );
    }

    void Start()
    {
        _cut_scene_frame.Init();
    }

    void Update()
    {
        _cut_scene_frame.Update( Time.deltaTime, gameObject );
    }

    public List<string> GetPreloadListAll()
    {
        return _cut_scene_frame.GetPreloadListAll();
    }

    #region Target
    /// <summary>
    /// Releases the previous target to the scene root before storing the new one, even if it was
    /// never parented here, and a null target just clears it. TargetToThis moves the target onto
    /// this object, ThisToTarget moves this object onto the target, and any other value moves
    /// nothing. Parenting happens after the move.
    /// </summary>
    public void SetTarget(UnityEngine.GameObject target_object, bool is_attach, fcFrameTargetMoveType move_type, bool apply_rotation)
    {
        if (_cut_scene_frame.p_target_object != null)
        {
            _cut_scene_frame.p_target_object.transform.parent = null;
        }

        _cut_scene_frame.p_target_object = target_object;

        if (target_object != null)
        {
            switch (move_type)
            {
                case fcFrameTargetMoveType.TargetToThis:
                {
                    target_object.transform.position = gameObject.transform.position;
                    if (apply_rotation == true)
                    {
                        target_object.transform.rotation = gameObject.transform.rotation;
                    }
                }
                    break;

                case fcFrameTargetMoveType.ThisToTarget:
                {
                    gameObject.transform.position = target_object.transform.position;
                    if (apply_rotation == true)
                    {
                        gameObject.transform.rotation = target_object.transform.rotation;
                    }
                }
                    break;
            }

            if (is_attach == true)
            {
                target_object.transform.parent = gameObject.transform;
            }
        }
    }

    public UnityEngine.GameObject GetTarget()
    {
        return _cut_scene_frame.p_target_object;
    }
    #endregion

    /// <summary>
    /// Returns the p_target_name of each item under the child named after
    /// fcE_CutSceneType_OnlyOne.Target, or an empty array when there is no such child.
    /// </summary>
    public string[] GetUseTargetNames()
    {
        fcFrameType type = _cut_scene_frame.GetChild(fcE_CutSceneType_OnlyOne.Target.ToString()) as fcFrameType;
        if (type == null)
        {
            return new string[0];
        }

        List<string> list = new List<string>();
        for (int i = 0; i < type.Count; ++i)
        {
            fcFrameTarget target = type[i] as fcFrameTarget;
            list.Add(target.p_target_name);
        }

        return list.ToArray();
    }
}
