/*
 * Shows one skill stone in the hero skill-stone screen and keeps it in step with the parent
 * screen. Awake caches the widgets, hides the marker and notify badges, and builds a gray copy of
 * the icon material by looking up a shader named after the original plus "_Gray". SetStoneInfo
 * puts the slot in one of three states: hidden for a missing skill, a disabled line filler that
 * cannot be clicked, or a live slot that stores the parent and skill data and calls UpdateInfo.
 * UpdateInfo greys unowned skills, shows the marker when the parent's selected skill is this one,
 * and decides the notify badge.
 */
using UnityEngine;

public class fcUIM_HeroInfo_StoneSlot_New : MonoBehaviour {
    UITexture _skill_icon;					// 스킬 아이콘
    UILabel _skill_level;					// 스킬 레벨
    UISprite _skill_grade;					// 스킬 등급
    UISprite _skill_type_icon;				// 스킬 타입 아이콘
    UILabel _skill_name;					// 스킬 이름
    UISlider _stone_progress;				// 강화치 
    UISprite _forground_image;				// 전경
    UISprite _background_plane;				// 배경
    UILabel _reinforce;						// 스킬강화 레벨

    fcUIM_HeroInfo_Scene_SkillStone _parent_ui = null;
    fcSkill _skill = null;
    fcDataInfoSkill _data_skill = null;
    GameObject _marker = null;
    GameObject _notify = null;
    Material _org = null;
    Material _gray = null;
    GameObject _disable_obj = null;

    GameObject _go_info = null;
    
    UILabel _transcendence_text = null;
    public fcSkill p_skill {
        get {
            return _skill;
        }
    }

    public int p_skill_key {
        get {
            return _data_skill != null ? _data_skill._key : 0;
        }
    }

    void Awake() {
        fcGameObject.FindComponent(gameObject, "SkillIcon", ref _skill_icon);
        fcGameObject.FindComponent(gameObject, "SkillLevel", ref _skill_level);
        fcGameObject.FindComponent(gameObject, "Grade", ref _skill_grade);
        fcGameObject.FindComponent(gameObject, "SkillType", ref _skill_type_icon);
        fcGameObject.FindComponent(gameObject, "SkillNameLabel", ref _skill_name);
        fcGameObject.FindComponent(gameObject, "GradeGaugeInfo", ref _stone_progress);
        fcGameObject.FindComponent(gameObject, "SkillForeground", ref _forground_image);
        fcGameObject.FindComponent(gameObject, "DescBG", ref _background_plane);
        fcGameObject.FindComponent(gameObject, "SkillReinforce", ref _reinforce);

        _marker = fcGameObject.FindChild(gameObject, "Marker");
        _marker.SetActive(false);

        _notify = fcGameObject.FindChild(gameObject, "Notify");
        _notify.SetActive(false);

        _go_info = fcGameObject.FindChild(gameObject, "Info");

        _disable_obj = fcGameObject.FindChild(gameObject, "Disable");
        if (_disable_obj != null){
            _disable_obj.SetActive(false);
        }
        
        // The original material is kept so UpdateInfo can switch between it and the gray copy on
        // each refresh.
        _org = _skill_icon.material;

        _gray = Instantiate(_org);
        _gray.shader = Shader.Find(_org.shader.name + "_Gray");

        fcGameObject.FindComponent(gameObject, "UltimateLabel", ref _transcendence_text);
        if (_transcendence_text != null) {
            _transcendence_text.text = string.Empty;
        }

        ResetUILabel();
    }

    public void ResetUILabel() {
        if (_disable_obj != null) {
            fcSingleton<fcUIManager>.Instance.SetUILabel(_disable_obj, "Title", "GT_Hero_Info_View_Skill_Incomplete", true);
        }
    }

    /// <summary>
    /// Slots without skill data ignore clicks, and a click also does nothing until SetStoneInfo has
    /// given the slot a parent.
    /// </summary>
    public void OnClick() {
        if (_data_skill == null) {
            return;
        }
        if (_parent_ui != null) {
            _parent_ui.SelectedSkillData(_data_skill);
            _parent_ui.ResetMarkerStoneSlot();
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_SkillStone, 43);
            _marker.SetActive(true);
        }
    }

    public void SetStoneInfo(fcDataInfoSkill data_skill, fcUIM_HeroInfo_Scene_SkillStone parent_ui, bool is_line) {
        if (data_skill == null && is_line == false) {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        // A line slot has its info hidden, the Disable overlay shown and its collider off, so it
        // cannot be clicked. It keeps whatever skill data it held before.
        if (is_line) {
            _go_info.SetActive(false);
            _disable_obj.SetActive(true);
            gameObject.GetComponent<Collider>().enabled = false;
        } else {
            _go_info.SetActive(true);
            _disable_obj.SetActive(false);
            gameObject.GetComponent<Collider>().enabled = true;

            _parent_ui = parent_ui;
            _data_skill = data_skill;

            // The player may not own this skill. UpdateInfo treats a null skill the same as grade
            // zero and shows the slot grayed.
            _skill =
                fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(data_skill._key);

            fcUIM_HeroInfo_Scene_SkillStone.SetSkillBaseInfo(_skill_icon, _skill_type_icon, _skill_name, _skill, data_skill);

            UpdateInfo();
        }
    }

    public void UpdateInfo() {
        if (_data_skill == null) {
            return;
        }

        fcUIM_HeroInfo_Scene_SkillStone.SetSkillMyInfo(_skill_grade, _skill_level, _stone_progress, _reinforce, _transcendence_text, _skill, _data_skill);


        UILabel skill_value = null;
        fcGameObject.FindComponent(_stone_progress.gameObject, "ValueLabel", ref skill_value);
        Color text_color = Color.white;
        Color image_color = Color.white;
        Material mat = _org;

        // A skill the hero lacks, or has at grade zero or below, is drawn with the gray material,
        // gray images and light gray text.
        if (_skill == null || _skill.p_skill_grade <= 0) {
            mat = _gray;
            image_color = Color.gray;
            text_color = new Color(0.8f, 0.8f, 0.8f);
        }

        _skill_icon.material = mat;
        _forground_image.color = image_color;
        _background_plane.color = image_color;
        _skill_type_icon.color = image_color;
        _skill_grade.color = image_color;
        _skill_name.color = text_color;
        skill_value.color = text_color;
        
        // Needs _parent_ui, which only the live path of SetStoneInfo sets.
        if (_parent_ui.p_selected_skill_data == _data_skill) {
            _marker.SetActive(true);
        }
        else {
            _marker.SetActive(false);
        }

        bool enable_notify = false;

        // The badge shows when the next grade is within the configured maximum and the progress
        // bar is full. Grades up to 6 qualify directly; beyond that, the transcendence check must
        // also pass. For example, grade 3 with a full bar goes to 4 and lights the badge, while
        // grade 6 goes to 7 and depends on IsSkillTranscendence.
        if (_skill != null &&
            _skill.p_skill_grade + 1 <= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade &&
            _stone_progress.value >= 1.0f) {
            if (_skill.p_skill_grade + 1 > 6) {
                if (fcUIM_HeroInfo_Scene_SkillStone.IsSkillTranscendence(_skill.p_skill_grade + 1, _skill.p_data_skill._item_skillstone_type) == true) {
                    enable_notify = true;
                }
            }
            else {
                enable_notify = true;
            }
        }

        _notify.SetActive(enable_notify);

        // 아직 스킬 잠금이 풀리지 않고 장착했을 경우
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < 10 &&
            (_skill != null && _skill.p_skill_grade > 0 && _skill.p_skill_level < fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level)) {
            _notify.SetActive(true);
        }
    }

    public void ResetMarker(bool active = false) {
        if(_marker != null) {
            _marker.SetActive(active);
        }
    }
}
