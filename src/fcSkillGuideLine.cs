/*
 * Shows ground guide markers for skills being aimed, with at most one entry per attacking
 * character. Each entry is an instance of the Guide_Circle prefab whose texture and scale depend
 * on the skill type. Add, or DrawCircle for a fixed circle, creates or reuses the entry for an
 * attacker, looked up by battle uid. SetSkillInfo then picks the texture and size, and DrawGuide
 * places the object at the attacker. OnUpdate, which advances timers by Time.deltaTime, turns and
 * moves active markers and counts down timed circles. For the local player's hero it follows mouse
 * clicks and drags through _OnDrag and terrain picking. Entries whose attacker died are collected
 * during that loop and removed after it, because removing inside the foreach would break
 * enumeration.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcSkillGuideLine : fcSingleton<fcSkillGuideLine>
{
    /// <summary>
    /// Shared press timer for position picking: _OnDrag adds frame time while dragging and adds 1
    /// when the pick circle appears, so values above 1 mean the circle is showing.
    /// </summary>
    float _show_time = 0f;
    /// <summary>
    /// Added to each radius before drawing (range 3 becomes 3.2, then 6.4 after DrawGuide doubles
    /// it) and reused in _OnDrag as a 0.2 s drag delay.
    /// </summary>
    const float ADD_VALUE = 0.2f;
    string Guide_Circle = "e_range01";
    /// <summary>
    /// Prefix to which the sector angle from _param1 is appended, so 45 gives e_direction00_45.
    /// </summary>
    string Guide_Sector = "e_direction00_";
    string Guide_Direct = "e_range02";

    /// <summary>
    /// Sentinel show_time meaning a circle never expires; also the length of the terrain pick ray.
    /// </summary>
    const float Init_Time = 1000f;

    /// <summary>
    /// Per-attacker marker state; the flags tell OnUpdate and _OnDrag how to move the marker.
    /// </summary>
    class fcGuideInfo
    {
        public fcCharacter attacker;
        public fcSkill use_skill;
        public GameObject go_Guide;
        public Vector3 target_pos = Vector3.zero;
        public bool pick_pos = false;
        public bool dir_move = false;
        public bool teleport = false;
        public bool not_update = false;
        public float show_time = 0f;
        
        /// <summary>
        /// Keeps attacker and go_Guide, so the entry and its object are reused by the next Add.
        /// </summary>
        public void Reset() 
        {                       
            use_skill = null;
            target_pos = Vector3.zero;
            pick_pos = false;
            dir_move = false;
            teleport = false;
            not_update = false;
            show_time = 0f;
        }
    }

    List<fcGuideInfo> _guide_info_list = new List<fcGuideInfo>();
    List<fcGuideInfo> _delete_info_list = new List<fcGuideInfo>();
       
    public void Add(fcCharacter attacker, fcSkill skill, Vector3 target_pos)
    {
        // A failed check destroys any existing marker for this attacker instead of only hiding it.
        if (false == Check(attacker, skill)) 
        {
            Remove(attacker);
            return;
        }

        fcGuideInfo info = GetInfo(attacker);
        if (null == info)
        {
            info = new fcGuideInfo();

            info.attacker = attacker;
            _guide_info_list.Add(info);
        }
        else
        {
            // An existing entry is cleared of old skill flags before the new skill's are set.
            info.Reset();
        }

        info.dir_move = false;
        info.use_skill = skill;
        info.target_pos = target_pos;

        SetSkillInfo(info);
    }

    bool Check(fcCharacter attacker, fcSkill skill) 
    {
        // Allies of the player other than the player hero get no marker; enemies and the player
        // hero pass when the skill has _show_guideline set.
        if(attacker != fcPlayerInfo.Instance.m_PlayerHero){
            if(attacker.p_team_id == fcPlayerInfo.Instance.m_PlayerHero.p_team_id){
                return false;
            }
        }
        
        if (false == skill.p_data_skill._show_guideline)
            return false;

        return true;
    }
    
    /// <summary>
    /// Deactivates the marker but keeps the entry and its object for reuse.
    /// </summary>
    public void Hide(fcCharacter attacker) 
    {
        fcGuideInfo info = GetInfo(attacker);
       
        if(null != info){       
            if (null != info.go_Guide)
                info.go_Guide.SetActive(false);
            
            info.Reset();
        }
    }

    /// <summary>
    /// Destroys the marker object and drops the entry from the list.
    /// </summary>
    void Remove(fcCharacter attacker)
    {
        fcGuideInfo info = GetInfo(attacker);

        if (null != info)
        {
            if (null != info.go_Guide)
                GameObject.Destroy(info.go_Guide);

            _guide_info_list.Remove(info);
        }
    }

    /// <summary>
    /// Destroys every marker and empties the list; _delete_info_list is left as is.
    /// </summary>
    public void Clear() 
    {
        foreach (fcGuideInfo info in _guide_info_list)
            GameObject.Destroy(info.go_Guide);

        _guide_info_list.Clear();
    }
   
    void SetSkillInfo(fcGuideInfo info) 
    {
        if (null == info.use_skill)
            return;

        // Skill types without a case here draw nothing and leave the marker as it was.
        switch (info.use_skill.p_data_skill._skill_type)
        {
            case fcE_SKILL_TYPE.Position:
                {
                    // Position markers are drawn only for player-hero characters.
                    if (!info.attacker.p_data_character.p_IsPlayerHero)
                        break;

                    // Restarts the shared pick timer only when the local player's own hero aims.
                    if (info.attacker.p_battle_uid == fcPlayerInfo.Instance.m_PlayerHero.p_battle_uid)
                        _show_time = 0f;

                    info.pick_pos = true;

                    // Example: _distance 5 gives 5.2, drawn as a circle 10.4 across.
                    float scale = info.use_skill.p_data_skill._distance + ADD_VALUE;
                    DrawGuide(info, new Vector3(scale, 0f, scale), Guide_Circle);
                }
                break;

            case fcE_SKILL_TYPE.Aura://지속형 스킬 - 오라, 강제이동
            case fcE_SKILL_TYPE.ForceMove:
                {
                    // ForceMove with _param1 equal to 1 or 3 draws no circle.
                    if (info.use_skill.p_data_skill._skill_type == fcE_SKILL_TYPE.ForceMove &&  (info.use_skill.p_data_skill._param1 == 1f || info.use_skill.p_data_skill._param1 == 3f))
                        break;

                    float scale = info.use_skill.p_data_skill._damage_range + ADD_VALUE;
                    DrawGuide(info, new Vector3(scale, 0f, scale), Guide_Circle);
                }
                break;

            case fcE_SKILL_TYPE.RangeMoving:
            case fcE_SKILL_TYPE.MovingShoot://이동 범위(돌진) 스킬, 타겟이동(이동사격)스킬
                {
                    Vector3 scale = Vector3.zero;
                    string tex = Guide_Direct;

                    if (false == info.attacker.p_data_character.p_IsPlayerHero)
                    {
                        // 보스 가이드라인 처리
                        float distance = info.use_skill.p_data_skill._distance;
                        // Boss example: _damage_range 1 and _distance 6 give width 2 and length 7,
                        // doubled to 4 × 14.
                        scale.x = info.use_skill.p_data_skill._damage_range * 2;
                        scale.z = distance + info.use_skill.p_data_skill._damage_range;
                        scale.y = 0f;
                    }
                    else
                    {
                        // param1 != 0이면 사실 이동형임
                        if (info.use_skill.p_data_skill._bullet_info._bullet_speed == 0f && info.use_skill.p_data_skill._param1 > 0f)
                        {
                            // A player skill with zero bullet speed and a positive _param1 is
                            // drawn as a teleport circle of radius _param1 that follows the
                            // attacker.
                            tex = Guide_Circle;

                            float val = info.use_skill.p_data_skill._param1 + ADD_VALUE;
                            scale.x = scale.z = val;
                            scale.y = 0f;
                            info.teleport = true;

                            DrawGuide(info, scale, tex);
                            return;
                        }

                        if (fcPlayerInfo.Instance.p_ready_skill != null)
                            info.dir_move = true;

                        float distance = info.use_skill.p_data_skill._distance;
                        scale.x = info.use_skill.p_data_skill._damage_range * 2;
                        // The player's strip adds twice the damage range to its length, while the
                        // boss strip above adds it once.
                        scale.z = distance + info.use_skill.p_data_skill._damage_range * 2;
                        scale.y = 0f;
                    }
                                        
                    DrawGuide(info, scale, tex);


                    // Shifts the strip along the facing by radius minus damage range; radius 0.5
                    // and range 1 move it 0.5 backward.
                    Vector3 offset = info.attacker.p_dir.normalized * (info.attacker.p_fRadiusSize - info.use_skill.p_data_skill._damage_range);
                    info.go_Guide.transform.localPosition += offset;
                }
                break;

            case fcE_SKILL_TYPE.Range://부채꼴 범위 스킬
                {
                    int degree = (int)info.use_skill.p_data_skill._param1;
                    float scale = info.use_skill.p_data_skill._damage_range + ADD_VALUE;

                    // The sector texture is chosen by the integer angle, so _param1 must match a
                    // preloaded angle.
                    DrawGuide(info, new Vector3(scale, 0f, scale), Guide_Sector + degree.ToString());

                    if (fcPlayerInfo.Instance.p_ready_skill != null)
                        info.dir_move = true;
                }
                break;
        }
    }

    void DrawGuide(fcGuideInfo info, Vector3 scale, string tex)
    {
        // A zero scale draws nothing and creates no object.
        if (scale.magnitude == 0f)
            return;

        // Doubled, so a radius of 3.2 becomes a 6.4 object scale.
        scale *= 2f;
                
        if (null == info.go_Guide)
        {
            info.go_Guide = fcResourceManager.Instance.LoadPrefabAndInstantiate("Guide_Circle");
            // The orange enemy tint is applied only when the object is first created.
            if (info.attacker.p_team_id != fcPlayerInfo.Instance.m_PlayerHero.p_team_id)
                info.go_Guide.GetComponent<Renderer>().material.color = new Color(1f, 0.56f, 0f);
        }

        string texture_name = tex + ".png";
        // The texture is reloaded only when the current texture's name differs from the wanted
        // file name.
        if (null == info.go_Guide.GetComponent<Renderer>().material.mainTexture
            || info.go_Guide.GetComponent<Renderer>().material.mainTexture.name != texture_name)
            info.go_Guide.GetComponent<Renderer>().material.mainTexture = fcResourceManager.Instance.Load(texture_name) as Texture2D;

        info.go_Guide.SetActive(true);
        info.go_Guide.transform.localScale = scale;
        // Placed at the attacker; callers such as DrawCircle and OnUpdate may move it afterward.
        info.go_Guide.transform.position = info.attacker.p_Position;
    }

    /// <summary>
    /// Draws a fixed circle at pos; not_update stops OnUpdate from moving it, and the default
    /// show_time of Init_Time keeps it shown until hidden.
    /// </summary>
    public void DrawCircle(fcCharacter attacker, fcSkill skill, float scale, Vector3 pos, float show_time = Init_Time)
    {
        if (false == Check(attacker, skill))
        {
            Hide(attacker);
            return;
        }

        fcGuideInfo info = GetInfo(attacker);
        if (null == info)
        {
            info = new fcGuideInfo();
            _guide_info_list.Add(info);
        }

        info.use_skill = skill;
        // Setting attacker lets GetInfo find a newly added entry on later calls.
        info.attacker = attacker;
        DrawGuide(info, new Vector3(scale, 0f, scale), Guide_Circle);

        if (null != info.go_Guide)
            info.go_Guide.transform.position = pos;

        info.not_update = true;
        info.show_time = show_time;
    }

    fcGuideInfo GetInfo(fcCharacter attacker) 
    {
        // Matches by battle uid and returns null when no entry exists.
        return _guide_info_list.Find(item => item.attacker.p_battle_uid == attacker.p_battle_uid);
    }

    public void OnUpdate()
    {
        // Attackers that are no longer alive are queued here for removal after the loop.
        foreach (fcGuideInfo info in _guide_info_list)
        {
            //중간에 가이드 표시한 사람이 죽었거나 나갔으면
            if (null != info.attacker && false == info.attacker.p_live)
                _delete_info_list.Add(info);
            
            // Fixed circles are only timed and never repositioned here.
            if (info.not_update)
            {
                // A show_time of 2 hides the marker after about 2 s; Init_Time never counts down.
                if (info.show_time != Init_Time)
                {
                    info.show_time -= Time.deltaTime;
                    if (info.show_time <= 0f)
                        Hide(info.attacker);
                }

                continue;
            }
                        
            if (null == info.go_Guide || false == info.go_Guide.activeSelf)
                continue;
            
            // For the local hero, when _OnDrag did not place the marker and no skill is readied,
            // it points at target_pos.
            if (info.attacker.p_battle_uid == fcPlayerInfo.Instance.m_PlayerHero.p_battle_uid)
            {
                if (false == _OnDrag(info) && fcPlayerInfo.Instance.p_ready_skill == null)
                {
                    Vector3 look = info.target_pos;
                    // Using the attacker's height keeps the forward vector level.
                    look.y = info.attacker.m_GameObject.transform.localPosition.y;
                    info.go_Guide.transform.forward = look - info.attacker.m_GameObject.transform.localPosition;
                }
            }
            else
            {
                //다른 유저는 내가 누르는 위치 보다 상대가 직접 조작한 위치 기준으로 스킬 팅김
                Vector3 look = info.target_pos;
                look.y = info.attacker.m_GameObject.transform.localPosition.y;
                info.go_Guide.transform.forward = look - info.attacker.m_GameObject.transform.localPosition;
                // Other players' markers follow the attacker and point at their reported target.
                info.go_Guide.transform.localPosition = info.attacker.p_Position;
            }
        }

        //가이드 지우기
        foreach (fcGuideInfo info in _delete_info_list)
            Remove(info.attacker);

        // Emptied so dead entries are not removed twice on the next frame.
        _delete_info_list.Clear();
    }
    
    /// <summary>
    /// Returns true when it has placed the marker itself; false tells OnUpdate to aim it at
    /// target_pos.
    /// </summary>
    bool _OnDrag(fcGuideInfo info)
    {
        // With neither drag mode, only teleport circles are moved, to stay on the attacker.
        if (false == info.dir_move && false == info.pick_pos)
        {
            if (info.teleport)
                info.go_Guide.transform.localPosition = info.attacker.p_Position;
                        
            return false;
        }

        // A click confirms a pick only after its circle has shown (timer above 1), and sets
        // not_update so OnUpdate stops driving this marker.
        if (fcMouseEvent.L_button_click)
        {
            if (info.pick_pos && _show_time > 1f)
            {
                info.pick_pos = false;
                _show_time = 0f;
            }
            else if (info.dir_move)
                info.dir_move = true;
            
            info.not_update = true;
        }

        Vector3 dir = info.attacker.p_dir;

        if (fcMouseEvent.L_button_drag)
        {
            if (info.dir_move)
            {
                // The drag direction is flattened to the ground from the attacker to the picked
                // terrain point.
                dir = GetPickingPos() - info.attacker.p_Position;

                dir.y = 0f;
                info.go_Guide.transform.forward = dir;

                Vector3 offset = Vector3.zero;
                if (info.use_skill.p_data_skill._skill_type == fcE_SKILL_TYPE.RangeMoving ||
                    info.use_skill.p_data_skill._skill_type == fcE_SKILL_TYPE.MovingShoot)
                    offset = dir.normalized * (info.attacker.p_fRadiusSize - info.use_skill.p_data_skill._damage_range);
            
                info.go_Guide.transform.localPosition = info.attacker.p_Position + offset;
            }
            else if (info.pick_pos)
            {
                _show_time += Time.deltaTime;
                // After 0.2 s of dragging, the damage-range circle is drawn once; adding 1 marks
                // it as shown, and the marker then follows the cursor.
                if (_show_time > ADD_VALUE)
                {
                    if (_show_time <= 1f)
                    {
                        _show_time += 1f;
                        // DrawCircle finds this same entry and resizes it; not_update is then
                        // cleared so OnUpdate keeps calling _OnDrag.
                        DrawCircle(info.attacker, info.use_skill, info.use_skill.p_data_skill._damage_range, info.attacker.p_Position, 10000f);
                        info.not_update = false;
                    }

                    info.go_Guide.transform.localPosition = GetPickingPos();
                }
                else
                    info.go_Guide.transform.localPosition = info.attacker.p_Position;
         
                return false;
            }
        }
        else
        {
            // When not dragging, the marker rests on the attacker and faces its direction.
            info.go_Guide.transform.localPosition = info.attacker.p_Position;
            info.go_Guide.transform.forward = info.attacker.p_dir;
        }

        return true;
    }

    Vector3 GetPickingPos()
    {
        // Returns the hit point on the pick-terrain layer within 1000 units, or Vector3.zero on a
        // miss.
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, Init_Time, fcLayer.Instance.p_pick_terrain))
            return hit.point;

        return Vector3.zero;
    }

    /// <summary>
    /// Lists the textures and prefab the markers load; only sector angles 20, 45, 90 and 180 are
    /// included.
    /// </summary>
    public List<string> PreloadBattleResource()
    {
        List<string> list = new List<string>();
        list.Add(Guide_Circle + ".png");
        list.Add(Guide_Direct + ".png");
        list.Add(Guide_Sector + "20"  + ".png");
        list.Add(Guide_Sector + "45"  + ".png");
        list.Add(Guide_Sector + "90"  + ".png");
        list.Add(Guide_Sector + "180" + ".png");
        list.Add("Guide_Circle.prefab");
        
        return list;
    }
}
