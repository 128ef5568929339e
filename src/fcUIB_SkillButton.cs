/*
 * Drives one battle skill button. Awake caches the icon, the cooldown sprite and its label, and
 * builds a gray copy of the icon material. SetData binds a skill, or none, and refreshes the icon,
 * alpha and hotkey letter. While a skill is bound, Update redraws the cooldown fill and countdown
 * each frame, swaps to the gray material when the hero's IsUseSkillMana check fails, and drains a
 * half-second click lockout. Holding for 0.3 s opens a tooltip and swallows the click that ends
 * that hold; any other click runs the skill through the battle UI.
 */
using System.Collections.Generic;

using UnityEngine;


public class fcUIB_SkillButton : MonoBehaviour
{
	#region Members

	UISprite _cool_time;
	/// <summary>
	/// Click lockout in seconds: Run sets it to 0.5 and Update subtracts frame time, clamping at 0,
	/// so a second click within half a second is ignored.
	/// </summary>
	float _skill_button_delay;
	UITexture _icon;
	fcSkill _skill_info;
    UILabel _lbl_cool_time;
    /// <summary>
    /// Icon's original material; _gray is the alternative UpdateCooltime switches to.
    /// </summary>
    Material _org;
    Material _gray;
    GameObject _go_direction;

    /// <summary>
    /// Records whether the end of the current cooldown has been signalled, so the finish effect
    /// plays once per cooldown rather than every frame.
    /// </summary>
    bool _cooltime_done = true;
	/// <summary>
	/// Slot number read by UpdateHotKey: 5 shows "F" and 1 to 4 show "Q", "W", "E", "R".
	/// </summary>
	public int _index;
	/// <summary>
	/// Set when a hold opens the tooltip and consumed by the next OnClick, so releasing the hold
	/// does not also fire the skill.
	/// </summary>
	bool _show_tooltip;

	#endregion

	#region Interface

	public UITexture p_icon { get { return _icon; } }

	public fcSkill p_skill_info { get { return _skill_info; } }
	/// <summary>
	/// Reads _skill_info directly, so SetData must have bound a non-null skill first.
	/// </summary>
	public bool p_is_condition_skill { get { return _skill_info.p_data_skill.p_apply_condition_skill; } }

	#endregion

	#region Protected

	void Awake()
	{
        // FIND COMPONENT..
        fcGameObject.FindComponent<UITexture>(gameObject, "Icon", ref _icon);
        _org = _icon.material;
        // Instantiate gives this button its own material, so replacing the shader with the name
        // plus "_Gray" leaves the shared original untouched.
        _gray = Instantiate(_org);
        _gray.shader = Shader.Find(_org.shader.name + "_Gray");

        fcGameObject.FindComponent<UISprite>(gameObject, "Cooltime", ref _cool_time);
        fcGameObject.FindComponent<UILabel>(gameObject, "Label_Cooltime", ref _lbl_cool_time);

		// RESET..
        _lbl_cool_time.text = string.Empty;
		_cool_time.fillAmount = 0;

        _go_direction = fcGameObject.FindChild(gameObject, "Direction");
	}

	#endregion

	#region Public

	public void SetData( fcSkill info )
	{
		_skill_info = info;

		// TEXTURE..
		if( _skill_info != null )
		{
            fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, _skill_info.p_data_skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
            // Restores the normal material in case the previously bound skill left the icon gray.
            _icon.material = _org;
            UpdateCooltime();

			_cool_time.gameObject.SetActive( true );
			// SetAlpha skips the cooldown sprite, so only the other labels and sprites brighten
			// here or dim to 0.2 in the null branch.
			SetAlpha( 1 );
		}
		else
		{
			_icon.mainTexture = null;

			_cool_time.gameObject.SetActive( false );
			SetAlpha( .2f );
		}

        UpdateHotKey();
	}

    public void UpdateHotKey()
    {
        if (fcSingleton<fcUserConfig>.Instance.p_enable_hot_key)
        {
            _go_direction.SetActive(true);
            if (_index == 5)
                fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Direction", "F");
            else 
            {
                string[] direction = new string[] { "Q", "W", "E", "R" };
                // Slots 1 to 4 map to array positions 0 to 3.
                fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Direction", direction[_index - 1]);
            }
        }
        else
            _go_direction.SetActive(false);
    }

	void Update()
	{
        if (_skill_info == null)
        {
            return;
        }
        UpdateCooltime();
        _skill_button_delay -= Time.deltaTime;
        if (_skill_button_delay <= 0)
            _skill_button_delay = 0.0f;
	}

    /// <summary>
    /// Runs only with a skill bound, because SetData and Update both check for null first.
    /// Remaining time is rounded up: max 10 and current 7.2 give ceil(2.8) = 3 on the label and a
    /// fill of 1 - 0.72 = 0.28.
    /// </summary>
    private void UpdateCooltime()
    {
        int cooltime = 0;
        bool useable = _skill_info.IsUseSkillTime();
        if (_skill_info != null && !useable)
            cooltime = (int)Mathf.Ceil(_skill_info.p_max_cooltime - _skill_info.p_current_cooltime);

        if (_skill_info != null)
        {
            if (cooltime > 0)
            {
                _cool_time.fillAmount = 1f - (_skill_info.p_current_cooltime / _skill_info.p_max_cooltime);
                _lbl_cool_time.text = cooltime.ToString();
                _cooltime_done = false;
            }
            else
            {
                _cool_time.fillAmount = 0;
                _lbl_cool_time.text = string.Empty;
            }
        }
        else
        {
            _cool_time.fillAmount = 0;
            _lbl_cool_time.text = string.Empty;
        }

        Material curr_material = _org;
        // The gray branch wins, so while it applies _cooltime_done stays false and the finish
        // effect fires later, once the check passes and the skill is usable.
        if (!fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.IsUseSkillMana(_skill_info))
        {
            curr_material = _gray;
        }
        else if (useable && !_cooltime_done)
        {
            _cooltime_done = true;
            // The effect only appears while the battle room is in the Run state, but the flag is
            // set either way.
            if (fcSingleton<fcBattleManager>.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run)
                fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UISkillMaxCooltime, gameObject, 50);
        }

        // Assigns the material only when it changes, instead of every frame.
        if (curr_material != _icon.material)
            _icon.material = curr_material;
    }

    private void OnClick()
    {
        if (_skill_info == null)
        {
            return;
        }

        // 스킬 정보 보기
        if (_show_tooltip)
        {
            _show_tooltip = false;
            return;
        }

        Run();
    }

    private void OnPress(bool press)
    {
        if( _skill_info == null )
            return;

        // A press schedules ShowDesc after 0.3 s; releasing sooner cancels it, leaves
        // _show_tooltip false, and lets OnClick run the skill.
        if (press)
            Invoke("ShowDesc", 0.3f);
        else
        {
            CancelInvoke("ShowDesc");
            fcSingleton<fcUIManager>.Instance.p_tooltip.Close();
        }
    }

	void ShowDesc()
	{
		_show_tooltip = true;
        string tooltip_list = string.Empty;
        // 봉창도감 스킬 설명 나오게 
        string desc = _skill_info.p_data_skill.ToGameText_Skill(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level, _skill_info, out tooltip_list, false);

        fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(desc, tooltip_list);
	}

	/// <summary>
	/// Checks happen in order: the battle UI's Checkskill gate, then the lockout. Only after both
	/// does it start a new 0.5 s lockout, hide the guide line and hand off to CheckAndRun.
	/// </summary>
	public void Run()
	{
        // 예외처리
		if( !fcSingleton<fcUIManager>.Instance.p_battle_ui.Checkskill( _skill_info ) )
			return;

        if(_skill_button_delay > 0)
			return;
        _skill_button_delay = 0.5f;

        fcSingleton<fcSkillGuideLine>.Instance.Hide(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero);
		fcSingleton<fcUIManager>.Instance.p_battle_ui.CheckAndRun( _skill_info );
	}

	void SetAlpha( float a )
	{
		// Collects every child label and sprite on each call.
		List<UILabel> lables = new List<UILabel>();
		List<UISprite> sprites = new List<UISprite>();
		fcGameObject.FindComponentsInchild<UILabel>( gameObject, ref lables );
		fcGameObject.FindComponentsInchild<UISprite>( gameObject, ref sprites );

		foreach( UILabel lb in lables )
			lb.alpha = a;

		foreach( UISprite sp in sprites )
		{
            // The cooldown overlay keeps its own alpha.
            if (sp != _cool_time)
			    sp.alpha = a;
		}
	}
	#endregion
}
