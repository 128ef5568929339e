/*
 * Runs the smithing screen of the hero-info UI. It offers a menu of equipment, artifact and avatar
 * operations, and each operation has its own sub-view that is created on first use and then
 * reused. Awake wires the shared inventory, the two item popups, the result view and every button.
 * SwitchTab chooses which button group, background and NPC portrait are shown, and
 * ChangeSmithingView hides every sub-view, opens the requested one and sets the inventory filter
 * and popup mode for it. The active operation is held in _cur_smithing_view, and the refresh,
 * selection, click and lookup methods all branch on it. _ChangeScene and _CloseScene register and
 * unregister this scene's inventory and base view with fcUIManager.
 */
using UnityEngine;


/// <summary>
/// 대장장이 씬
/// </summary>
public class fcUIM_HeroInfo_Scene_Smithing : fcUIScene
{
    #region Members
    /// <summary>
    /// Shared hero-info frame created in Awake. OnBack uses it to leave the scene, _ChangeScene
    /// drives its selection and scene change, and fcUIManager holds it while the scene is open.
    /// </summary>
    private fcUIM_HeroInfo_View_Base _base_view;
    /// <summary>
    /// The only inventory list, reused by every operation. ChangeSmithingView re-filters it with
    /// SetItemType and SetViewType on each switch and hides it for Alchemy and for the menu.
    /// </summary>
    private fcUIM_HeroInfo_View_Inven _inven_view;
    /// <summary>
    /// Item detail popup opened from inventory clicks. Its mode is reset on every view change so it
    /// matches the open operation, and UpdateViewCallback reopens it using the uid it last showed.
    /// </summary>
    public fcUIM_Popup_ItemInfo _popup_inven;
    /// <summary>
    /// Second ItemInfo popup, built in Awake separately from _popup_inven. ChangeSmithingView keeps
    /// it in the same mode as _popup_inven and closes both together.
    /// </summary>
    public fcUIM_Popup_ItemInfo _popup_result;

    /// <summary>
    /// These three are public, but Awake overwrites them with children found by name. OnEnable
    /// shows or hides them from the hero level and always hides the option-change one.
    /// </summary>
    public GameObject _go_restriction_level_making;
    public GameObject _go_restriction_level_change_option;
    public GameObject _go_restriction_level_alchemy;

    /// <summary>
    /// Badge on the alchemy entry. Awake hides it, and OnEnable updates it only when the hero meets
    /// the alchemy level.
    /// </summary>
    GameObject _go_alchemy_notify;

    /// <summary>
    /// Every per-mode switch in this class reads this field, and only ChangeSmithingView writes it.
    /// It is written after the matching sub-view has been created, so a non-None value means that
    /// view's field is already set, and the branches that dereference it rely on this.
    /// </summary>
    eSmithingView _cur_smithing_view = eSmithingView.None;
    /// <summary>
    /// Sub-views created lazily by ChangeSmithingView, and some also by the p_ getters, then kept
    /// for the life of the scene. ChangeSmithingView hides them using Unity's object truth test, so
    /// fields that were never created are skipped.
    /// </summary>
    fcUIM_HeroInfo_View_Smithing_Dismantle  _smithing_view_dismantle;
    fcUIM_HeroInfo_View_Smithing_Reinforce  _smithing_view_reinforce;
    fcUIM_HeroInfo_View_Smithing_Combination _smithing_view_combination;
    fcUIM_HeroInfo_View_Smithing_Alchemy _smithing_view_alchemy;
    fcUIM_HeroInfo_View_Smithing_ExchangeOption _smithing_view_exchange_option;
    fcUIM_HeroInfo_View_Smithing_Artifact_Reinforce _smithing_view_artifact_reinforce;
    fcUIM_HeroInfo_View_Smithing_Artifact_RankUp _smithing_view_artifact_rankup;
    fcUIM_HeroInfo_View_Smithing_Artifact_Transcendence _smithing_view_artifact_transcendence;
    fcUIM_HeroInfo_View_Smithing_Artifact_Dismantle _smithing_view_artifact_dismantle;

    fcUIM_HeroInfo_View_Smithing_Avatar_Reinforce _smithing_view_avatar_reinforce;
    fcUIM_HeroInfo_View_Smithing_Avatar_RankUp    _smithing_view_avatar_rankUp;
    fcUIM_HeroInfo_View_Smithing_Avatar_TransferOption _smithing_view_avatar_transfer_option;
    fcUIM_HeroInfo_View_Smithing_Avatar_TransferShape _smithing_view_avatar_transfer_shape;

    /// <summary>
    /// These two are created only through p_auto_avatar_rankUp and p_auto_equip_dismantle, and no
    /// other code in this class uses them.
    /// </summary>
    fcUIM_Auto_Avatar_RankUp _auto_avatar_rankUp;
    fcUIM_Auto_Equip_Dismantle _auto_equip_dismantle;

    /// <summary>
    /// Result view created in Awake. While it is active, OnBack swallows the back key and
    /// _CloseScene closes it.
    /// </summary>
    fcUIM_HeroInfo_View_ResultSmithing _smithing_result;

    /// <summary>
    /// Each holds the Select child of one tab button. SwitchTab hides the child for the chosen tab
    /// and shows the other two.
    /// </summary>
    private GameObject _select_tab_01;
    private GameObject _select_tab_02;
    private GameObject _select_tab_03;
    /// <summary>
    /// Roots of the three button groups. Each SwitchTab branch leaves exactly one of them active.
    /// </summary>
    private GameObject _go_tab_equip;
    private GameObject _go_tab_artifact;
    private GameObject _go_tab_avatar;

    /// <summary>
    /// Operation menu. It is shown only in the None state and hidden while any operation view is
    /// open.
    /// </summary>
    private GameObject _smithing_view_menu;

    /// <summary>
    /// Objects named Btn_Select_Smithing, Btn_Select_Artifact and Btn_Select_Avatar.
    /// ChangeSmithingView shows the one whose group owns the open operation and hides all three on
    /// the menu.
    /// </summary>
    private GameObject _smithing_select_smithing;
    private GameObject _smithing_select_artifact;
    private GameObject _smithing_select_avatar;

    /// <summary>
    /// UIPlayTween components found on those same three objects. ResetTween hides and rewinds each
    /// one's tweenTarget.
    /// </summary>
    private UIPlayTween _play_tween_select_smithing;
    private UIPlayTween _play_tween_select_artifact;
    private UIPlayTween _play_tween_select_avatar;

    /// <summary>
    /// Curve applied to the NPC slide-in position tween in SwitchTab. It is public and is not
    /// assigned anywhere in this class.
    /// </summary>
    public AnimationCurve _npc_animation;
    private UITexture _npc_texture;
    /// <summary>
    /// Rest position of the NPC texture, read once in Awake before any tween has moved it.
    /// SwitchTab offsets the texture from this point and tweens it back, so reading the live
    /// position instead could pick up a mid-tween value.
    /// </summary>
    private Vector3 _npc_pos;

    private UILabel _label_npc_talk;

    /// <summary>
    /// One background per tab. SwitchTab keeps only the chosen tab's background active.
    /// </summary>
    private UITexture _bg_texture_smithing;
    private UITexture _bg_texture_artifact;
    private UITexture _bg_texture_avatar;

    /// <summary>
    /// Portrait materials loaded once in Awake and swapped onto _npc_texture by SwitchTab.
    /// </summary>
    private Material _material_smith;
    private Material _material_artifact;
    private Material _material_avatar;

    /// <summary>
    /// Child object names of the operation buttons. Awake registers clicks by these names,
    /// Event_Click compares against the same strings, and the label and layout code finds children
    /// with them, so a child renamed in the prefab has to be renamed here too.
    /// </summary>
    private string _str_btn_reinforce = "Btn_Reinforce";
    private string _str_btn_dismantle = "Btn_Dismantle";
    private string _str_btn_combination = "Btn_Combination";
    private string _str_btn_alchemy = "Btn_Alchemy";
    private string _str_btn_exchange_option = "Btn_ReOption";
    private string _str_btn_reinforce_artifact = "Btn_Reinforce_Artifact";
    private string _str_btn_combination_artifact = "Btn_Combination_Artifact";
    private string _str_btn_rankup_artifact = "Btn_Rankup_Artifact";
    private string _str_btn_trans_artifact = "Btn_Trans_Artifact";
    private string _str_btn_dismantle_artifact = "Btn_Dismantle_Artifact";

    private string _str_btn_reinforce_avatar = "Btn_Reinforce_Avatar";
    private string _str_btn_rankup_avatar = "Btn_RankUp_Avatar";
    private string _str_btn_transfer_option_avatar = "Btn_Transfer_Option_Avatar";
    private string _str_btn_transfer_shape_avatar = "Btn_Transfer_Shape_Avatar";

    /// <summary>
    /// Names of a second button set for the same operations. Event_Click matches each name together
    /// with its counterpart above, so either button opens the same view.
    /// </summary>
    private string _str_btn_select_reinforce = "Btn_Select_Reinforce";
    private string _str_btn_select_dismantle = "Btn_Select_Dismantle";
    private string _str_btn_select_combination = "Btn_Select_Combination";
    private string _str_btn_select_alchemy = "Btn_Select_Alchemy";
    private string _str_btn_select_exchange_option = "Btn_Select_ReOption";
    private string _str_btn_select_reinforce_artifact = "Btn_Select_Reinforce_Artifact";
    private string _str_btn_select_combination_artifact = "Btn_Select_Combination_Artifact";
    private string _str_btn_select_rankup_artifact = "Btn_Select_Rankup_Artifact";
    private string _str_btn_select_trans_artifact = "Btn_Select_Trans_Artifact";
    private string _str_btn_select_dismantle_artifact = "Btn_Select_Dismantle_Artifact";

    private string _str_btn_select_reinforce_avatar = "Btn_Select_Reinforce_Avatar";
    private string _str_btn_select_rankup_avatar = "Btn_Select_Rankup_Avatar";
    private string _str_btn_select_transfer_option_avatar = "Btn_Select_Transfer_Option_Avatar";
    private string _str_btn_select_transfer_shape_avatar = "Btn_Select_Transfer_Shape_Avatar";

    /// <summary>
    /// Tab button names. Awake hides the third tab when avatar content is off.
    /// </summary>
    private string _str_btn_tab_01 = "Btn_Tab_01";
    private string _str_btn_tab_02 = "Btn_Tab_02";
    private string _str_btn_tab_03 = "Btn_Tab_03";

    #endregion

    #region Interface
    /// <summary>
    /// fcUIM_HeroInfo_View_Smithing_Dismantle 인스턴스 얻기
    /// </summary>
    public fcUIM_HeroInfo_View_Smithing_Dismantle p_smithing_view_dismantle
    {
        // Creates the dismantle view on first access with the same resource name and unit scale
        // that ChangeSmithingView uses. Later calls from either place reuse this instance instead
        // of creating another.
        get
        {
            if (_smithing_view_dismantle == null)
            {
                // The view is obtained through fcUIManager.ReplaceFiletoOBJ under this scene's
                // GameObject, and its component is then fetched from the result.
                _smithing_view_dismantle = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Dismantle").GetComponent<fcUIM_HeroInfo_View_Smithing_Dismantle>();
                _smithing_view_dismantle.transform.localScale = Vector3.one;
            }
            return _smithing_view_dismantle;
        }
    }

    /// <summary>
    /// fcUIM_HeroInfo_View_Smithing_Reinforce 인스턴스 얻기
    /// </summary>
    public fcUIM_HeroInfo_View_Smithing_Reinforce p_smithing_view_reinforce
    {
        // Same lazy creation as the dismantle getter, for the reinforce view, sharing the field
        // that ChangeSmithingView fills.
        get
        {
            if (_smithing_view_reinforce == null)
            {
                _smithing_view_reinforce = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Reinforce").GetComponent<fcUIM_HeroInfo_View_Smithing_Reinforce>();
                _smithing_view_reinforce.transform.localScale = Vector3.one;
            }
            return _smithing_view_reinforce;
        }
    }

    /// <summary>
    /// fcUIM_HeroInfo_View_Smithing_Combination 인스턴스 얻기
    /// </summary>
    public fcUIM_HeroInfo_View_Smithing_Combination p_smithing_view_combination
    {
        // Unlike the dismantle and reinforce getters, this one does not create the view. It
        // returns null until ChangeSmithingView has opened Combination at least once.
        get
        {
            return _smithing_view_combination;
        }
    }

    /// <summary>
    /// fcUIM_HeroInfo_View_Smithing_Alchemy 인스턴스 얻기
    /// </summary>
    public fcUIM_HeroInfo_View_Smithing_Alchemy p_smithing_view_alchemy
    {
        // Like the combination getter, this returns null until ChangeSmithingView has opened
        // Alchemy once.
        get
        {
            return _smithing_view_alchemy;
        }
    }

    /// <summary>
    /// 새긴하기 인스턴스 얻기
    /// </summary>
    public fcUIM_HeroInfo_View_Smithing_Artifact_Reinforce p_smithing_view_artifact_reinforce
    {
        // Lazily creates the artifact reinforce view, sharing the field with ChangeSmithingView's
        // Reinforce_Artifact branch.
        get
        {
            if (_smithing_view_artifact_reinforce == null)
            {
                _smithing_view_artifact_reinforce = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Artifact_Reinforce").GetComponent<fcUIM_HeroInfo_View_Smithing_Artifact_Reinforce>();
                _smithing_view_artifact_reinforce.transform.localScale = Vector3.one;
            }
            return _smithing_view_artifact_reinforce;
        }
    }

    public fcUIM_Auto_Avatar_RankUp p_auto_avatar_rankUp
    {
        // Created on first access from UIM_AutoAvatarRankUp with unit scale. This getter is the
        // only place that creates it.
        get
        {
            if (_auto_avatar_rankUp == null)
            {
                _auto_avatar_rankUp = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_AutoAvatarRankUp").GetComponent<fcUIM_Auto_Avatar_RankUp>();
                _auto_avatar_rankUp.transform.localScale = Vector3.one;
            }
            return _auto_avatar_rankUp;
        }
    }
    
    public fcUIM_Auto_Equip_Dismantle p_auto_equip_dismantle
    {
        // Created on first access from UIM_AutoEquipDismantle with unit scale. This getter is the
        // only place that creates it.
        get
        {
            if (_auto_equip_dismantle == null )
            {
                _auto_equip_dismantle = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_AutoEquipDismantle").GetComponent<fcUIM_Auto_Equip_Dismantle>();
                _auto_equip_dismantle.transform.localScale = Vector3.one;
            }
            return _auto_equip_dismantle;
        }
       
    }

    public fcUIM_HeroInfo_View_ResultSmithing p_smithing_result
    {
        // Assigned once in Awake and never replaced afterwards.
        get 
        { 
            return _smithing_result; 
        }
    }

    /// <summary>
    /// 현재 대장간 탭모드
    /// </summary>
    public eSmithingView p_cur_smithing_view
    {
        // Read-only access to the active operation. To change it, call ChangeSmithingView, which
        // applies level checks and creates the view first.
        get { return _cur_smithing_view; }
    }

    /// <summary>
    /// Button groups that SwitchTab selects between. Event_Click maps the three tab buttons to
    /// these members in order.
    /// </summary>
    public enum eSmithingTab
    {
        Equip,
        Artifact,
        Avatar
    }

    /// <summary>
    /// 대장간 시설 서브 섹션
    /// </summary>
    public enum eSmithingView
    {
        /// <summary>
        /// _ChangeScene casts its int argument straight to this enum, so the implicit values count
        /// from None = 0 in declaration order. For example, 2 is Reinforce, 10 is
        /// Dismantle_Artifact and 14 is TransferShape_Avatar. Inserting or reordering members
        /// changes which view a given number opens.
        /// </summary>
        None,
        Dismantle,
        Reinforce,
        Combination,
        Alchemy,
        ExchangeOption,
        Reinforce_Artifact,
        /// <summary>
        /// Combination_Artifact and RankUp_Artifact are served by one sub-view,
        /// _smithing_view_artifact_rankup, which receives the value through SetMode.
        /// </summary>
        RankUp_Artifact,
        Combination_Artifact,
        Trans_Artifact,
        Dismantle_Artifact,

        /// <summary>
        /// The avatar operations use ITEM_MAIN_TYPE.COSTUME as the inventory filter in
        /// ChangeSmithingView.
        /// </summary>
        RankUp_Avatar,
        Reinforce_Avatar,
        TransferOption_Avatar,
        TransferShape_Avatar
    }
    #endregion

    #region System Function
    /// <summary>
    /// Builds every shared view and wires every button once. FindChild and FindComponent results
    /// are used without null checks here and in later methods, so the prefab must contain each
    /// named child.
    /// </summary>
    void Awake()
    {
        // Common views
        _base_view = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Base").GetComponent<fcUIM_HeroInfo_View_Base>();
        _base_view.SetCenterPos(fcGameObject.FindChild(this.gameObject, "Center_View"));
        _smithing_view_menu = fcGameObject.FindChild(this.gameObject, "UIM_HeroInfo_View_Menu");

        // The inventory is created once and reused by every operation.
        _inven_view = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Inven").GetComponent<fcUIM_HeroInfo_View_Inven>();        
        // Starts with the filter value 65535. ChangeSmithingView replaces it with a per-operation
        // value whenever an operation opens.
        _inven_view.SetItemType(65535);
        // UpdateViewCallback is passed first and ClickCallback second. Both branch on
        // _cur_smithing_view when the inventory invokes them.
        _inven_view.SetClickCallback(UpdateViewCallback, ClickCallback);

		// Both popups start hidden and appear later through ShowPopup.
		_popup_inven = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_Popup_ItemInfo").GetComponent<fcUIM_Popup_ItemInfo>();
		_popup_inven.gameObject.SetActive(false);

        _popup_result = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_Popup_ItemInfo_Result", "UIM_Popup_ItemInfo").GetComponent<fcUIM_Popup_ItemInfo>();
        _popup_result.gameObject.SetActive(false);

        // The result view is created eagerly, unlike the operation sub-views.
        _smithing_result = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_SmithingResult").GetComponent<fcUIM_HeroInfo_View_ResultSmithing>();
                
        //Details
        GameObject btn_action;

        // The value returned by each EventClick call is used as the button object, and its Select
        // child is kept for SwitchTab.
        btn_action = fcUIEventButton.EventClick(this.gameObject, _str_btn_tab_01, fcE_SOUND_TYPE.Button);
        _select_tab_01 = fcGameObject.FindChild(btn_action, "Select");
        btn_action = fcUIEventButton.EventClick(this.gameObject, _str_btn_tab_02, fcE_SOUND_TYPE.Button);
        _select_tab_02 = fcGameObject.FindChild(btn_action, "Select");
        btn_action = fcUIEventButton.EventClick(this.gameObject, _str_btn_tab_03, fcE_SOUND_TYPE.Button);
        _select_tab_03 = fcGameObject.FindChild(btn_action, "Select");
	    // btn_action still holds the third tab button at this point, so this hides the avatar tab
	    // when that content is off. This check must stay directly after the third EventClick.
	    if (!fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.Avatar))
	    {
		    btn_action.SetActive(false);
	    }
        
        // BG_CostumeImg is the background used by the avatar tab.
        fcGameObject.FindComponent(this.gameObject, "BG_SmithingImg", ref _bg_texture_smithing);
        fcGameObject.FindComponent(this.gameObject, "BG_ArtifactImg", ref _bg_texture_artifact);
        fcGameObject.FindComponent(this.gameObject, "BG_CostumeImg", ref _bg_texture_avatar);

        fcGameObject.FindComponent(this.gameObject, "UIT_NPC", ref _npc_texture);

        // Must be read before any SwitchTab call moves the texture.
        _npc_pos = _npc_texture.gameObject.transform.localPosition;

        fcGameObject.FindComponent(this.gameObject, "Label_TalkNPC", ref _label_npc_talk);
        // Left empty until SwitchTab picks a random line for the chosen tab.
        _label_npc_talk.text = string.Empty;

        // Registers the operation buttons that are always present. The artifact rank-up,
        // transcendence and dismantle buttons are registered below only when their content is on.
        fcUIEventButton.EventClick(this.gameObject, _str_btn_reinforce, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_dismantle, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_combination, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_alchemy, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_exchange_option, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_reinforce_artifact, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_combination_artifact, fcE_SOUND_TYPE.Button);

	    fcUIEventButton.EventClick(this.gameObject, _str_btn_reinforce_avatar, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_rankup_avatar, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_transfer_option_avatar, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_transfer_shape_avatar, fcE_SOUND_TYPE.Button);

	    // Frame behind the artifact buttons. It is shortened below for each button pair that gets
	    // hidden.
	    UISprite backgroundArtifact = null;
	    fcGameObject.FindComponent(gameObject, "Background_Artifact", ref backgroundArtifact);

		// With rank-up on, both rank-up buttons are registered. With it off, both are hidden, and
		// the transcendence and dismantle buttons move up to close the gap: the main buttons by
		// 104 and the select buttons by 86. The frame also loses 86 in height.
		if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.ArtifactUpgrade))
		{
			fcUIEventButton.EventClick(this.gameObject, _str_btn_rankup_artifact, fcE_SOUND_TYPE.Button);
            fcUIEventButton.EventClick(this.gameObject, _str_btn_select_rankup_artifact, fcE_SOUND_TYPE.Button);
		}
		else
		{
			fcGameObject.FindChild(this.gameObject, _str_btn_rankup_artifact).SetActive(false);
            fcGameObject.FindChild(this.gameObject, _str_btn_select_rankup_artifact).SetActive(false);

			GameObject go = null;

			go = fcGameObject.FindChild(this.gameObject, _str_btn_trans_artifact);
			// Example: a main button at y = -200 moves to y = -96. The x and z values are kept.
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 104, go.transform.localPosition.z);
			go = fcGameObject.FindChild(this.gameObject, _str_btn_select_trans_artifact);
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 86, go.transform.localPosition.z);
			go = fcGameObject.FindChild(this.gameObject, _str_btn_dismantle_artifact);
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 104, go.transform.localPosition.z);
			go = fcGameObject.FindChild(this.gameObject, _str_btn_select_dismantle_artifact);
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 86, go.transform.localPosition.z);
            backgroundArtifact.height -= 86;
		}

		// With transcendence off, the transcendence and dismantle pairs are both hidden and the
		// frame loses 172. If rank-up is also off, the frame shrinks by 86 + 172 = 258 in total,
		// and the buttons moved above end up hidden anyway.
		if (fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.ArtifactTranscendence))
		{
			fcUIEventButton.EventClick(this.gameObject, _str_btn_trans_artifact, fcE_SOUND_TYPE.Button);
            fcUIEventButton.EventClick(this.gameObject, _str_btn_select_trans_artifact, fcE_SOUND_TYPE.Button);
			fcUIEventButton.EventClick(this.gameObject, _str_btn_dismantle_artifact, fcE_SOUND_TYPE.Button);
            fcUIEventButton.EventClick(this.gameObject, _str_btn_select_dismantle_artifact, fcE_SOUND_TYPE.Button);
		}
		else
		{
			fcGameObject.FindChild(this.gameObject, _str_btn_trans_artifact).SetActive(false);
            fcGameObject.FindChild(this.gameObject, _str_btn_select_trans_artifact).SetActive(false);
			fcGameObject.FindChild(this.gameObject, _str_btn_dismantle_artifact).SetActive(false);
            fcGameObject.FindChild(this.gameObject, _str_btn_select_dismantle_artifact).SetActive(false);
            backgroundArtifact.height -= 172;
		}

        // Registers the second button set. The rank-up, transcendence and dismantle select buttons
        // were handled above according to their content flags.
        fcUIEventButton.EventClick(this.gameObject, _str_btn_select_reinforce, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_select_dismantle, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_select_combination, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_select_alchemy, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_select_exchange_option, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_select_reinforce_artifact, fcE_SOUND_TYPE.Button);
        fcUIEventButton.EventClick(this.gameObject, _str_btn_select_combination_artifact, fcE_SOUND_TYPE.Button);

        fcUIEventButton.EventClick(this.gameObject, _str_btn_select_reinforce_avatar, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_select_rankup_avatar, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_select_transfer_option_avatar, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_select_transfer_shape_avatar, fcE_SOUND_TYPE.Button);

        // The same three objects are looked up twice, once for their UIPlayTween and once as
        // GameObjects for ChangeSmithingView.
        fcGameObject.FindComponent(this.gameObject, "Btn_Select_Smithing", ref _play_tween_select_smithing);
        fcGameObject.FindComponent(this.gameObject, "Btn_Select_Artifact", ref _play_tween_select_artifact);
        fcGameObject.FindComponent(this.gameObject, "Btn_Select_Avatar", ref _play_tween_select_avatar);

        _smithing_select_smithing = fcGameObject.FindChild(this.gameObject, "Btn_Select_Smithing");
        _smithing_select_artifact = fcGameObject.FindChild(this.gameObject, "Btn_Select_Artifact");
        _smithing_select_avatar = fcGameObject.FindChild(this.gameObject, "Btn_Select_Avatar");

        // Replaces whatever was assigned in the inspector with the children found by name.
        _go_restriction_level_change_option = fcGameObject.FindChild(this.gameObject, "RestrictionLevelChangeOption");
		_go_restriction_level_making = fcGameObject.FindChild(this.gameObject, "RestrictionLevelMaking");
		_go_restriction_level_alchemy = fcGameObject.FindChild(this.gameObject, "RestrictionLevelAlchemy");
        // Hidden until OnEnable checks the alchemy level.
        _go_alchemy_notify = fcGameObject.FindChild(this.gameObject, "AlchemyNotify");
        _go_alchemy_notify.SetActive(false);

        // Group roots that SwitchTab toggles so that one group is visible.
        _go_tab_equip = fcGameObject.FindChild(this.gameObject, "Tab_Equip");
	    _go_tab_artifact = fcGameObject.FindChild(this.gameObject, "Tab_Artifact");
	    _go_tab_avatar = fcGameObject.FindChild(this.gameObject, "Tab_Avatar");

	    // Each asset is loaded by name through fcResourceManager and cast with as, which yields
	    // null when the loaded object is not a Material.
	    _material_smith = fcSingleton<fcResourceManager>.Instance.Load("UI_NPC_Smith_Material.mat") as Material;
		_material_artifact = fcSingleton<fcResourceManager>.Instance.Load("UI_NPC_Artifact_Material.mat") as Material;
		_material_avatar = fcSingleton<fcResourceManager>.Instance.Load("UI_NPC_Smith_Material.mat") as Material;

        // Applies localized text to every tab and operation button after all of them have been
        // registered.
        ResetUILabel();    
    }
    /// <summary>
    /// Runs each time the scene object is activated. It rewinds the select tweens and recomputes
    /// the level lock overlays from the hero's current level.
    /// </summary>
    void OnEnable()
    {
        ResetTween();
		// The option-change lock is hidden unconditionally, and nothing in this class shows it.
		_go_restriction_level_change_option.SetActive(false);

        // 제작
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level >= fcSingleton<fcDataManager>.Instance._other_data._restriction_level_making)
        {
            // This branch is taken when the hero level is at or above the making threshold. For
            // example, with a threshold of 20, level 20 lands here and hides the overlay, while
            // level 19 takes the else branch and shows it.
            _go_restriction_level_making.SetActive(false);
        }
        else
        {
            _go_restriction_level_making.SetActive(true);
        }

        // 연금
        if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level >= fcSingleton<fcDataManager>.Instance._other_data._restriction_level_alchemy)
        {
            _go_restriction_level_alchemy.SetActive(false);
            // The badge changes only in this branch. When the hero is below the alchemy level, the
            // badge keeps its previous state, which is hidden after Awake.
            _go_alchemy_notify.SetActive(fcSingleton<fcPlayerInfo>.Instance.GetAlchemyItem());
        }
        else
        {
            // This overlay and the level check in ChangeSmithingView both use
            // _restriction_level_alchemy, so they agree on the threshold.
            _go_restriction_level_alchemy.SetActive(true);
        }
    }

    /// <summary>
    /// 하드웨어 Back키를 누를 경우.
    /// </summary>
    public override bool OnBack()
    {
        // The checks run in a fixed order. An open result view absorbs the key without closing
        // anything. An open operation returns to the menu. Only from the menu does the key leave
        // the scene, and only when fcUIManager reports this scene type as current.
        if (_smithing_result != null && _smithing_result.gameObject.activeSelf == true)
        {
            return true;
        }

        if (_cur_smithing_view != eSmithingView.None)
        {
            ChangeSmithingView(eSmithingView.None);
            return true;
        }

        if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_HeroInfo_Smithing)
        {
            _base_view.OnClick_Exit();
            return true;
        }
        else
        {
            // Returning false reports that the key was not handled here.
            return false;
        }
    }

    /// <summary>
    /// Hides each of the three select tween targets and rewinds every UITweener on them, so the
    /// next play starts from the first frame. Called from OnEnable and at the end of every
    /// Event_Click.
    /// </summary>
    private void ResetTween()
    {
        _play_tween_select_smithing.tweenTarget.SetActive(false);
        _play_tween_select_artifact.tweenTarget.SetActive(false);
        _play_tween_select_avatar.tweenTarget.SetActive(false);

        // GetComponents returns every UITweener on the target, so position, alpha and any other
        // tweens are all reset together.
        UITweener[] tween = _play_tween_select_smithing.tweenTarget.GetComponents<UITweener>();

        foreach (UITweener x in tween)
        {
            x.ResetToBeginning();
        }

        tween = _play_tween_select_artifact.tweenTarget.GetComponents<UITweener>();

        foreach (UITweener x in tween)
        {
            x.ResetToBeginning();
        }

        tween = _play_tween_select_avatar.tweenTarget.GetComponents<UITweener>();

        foreach (UITweener x in tween)
        {
            x.ResetToBeginning();
        }
    }

    public void ResetUILabel()
    {
        // Each label is set by the button's child name and a text key, so the names must match the
        // objects registered in Awake.
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_tab_01, "GT_SMITHING_TAB_01");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_tab_02, "GT_SMITHING_TAB_02");
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_tab_03, "GT_SMITHING_TAB_03");

        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_reinforce, "GT_ITEM_REINFORCE_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_dismantle, "GT_ITEM_DISMANTLE_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_combination, "GT_ITEM_COMBINATION_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_alchemy, "GT_ITEM_ALCHEMY_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_exchange_option, "GT_ITEM_EXCHANGE_OPTION_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_reinforce_artifact, "GT_ITEM_REINFORCE_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_combination_artifact, "GT_ITEM_COMBINATION_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_rankup_artifact, "GT_ITEM_RANKUP_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_trans_artifact, "GT_ITEM_TRANS_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_dismantle_artifact, "GT_Artifact_Smithing_Dismantle");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_reinforce_avatar, "GT_Avatar_Reinforce");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_rankup_avatar, "GT_Avatar_Combination_Rankup");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_transfer_option_avatar, "GT_Avatar_Option_Transfer");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_transfer_shape_avatar, "GT_Avatar_Shape_Transfer");

        // Each select button shares its text key with the matching main button above.
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_reinforce, "GT_ITEM_REINFORCE_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_dismantle, "GT_ITEM_DISMANTLE_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_combination, "GT_ITEM_COMBINATION_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_alchemy, "GT_ITEM_ALCHEMY_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_exchange_option, "GT_ITEM_EXCHANGE_OPTION_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_reinforce_artifact, "GT_ITEM_REINFORCE_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_combination_artifact, "GT_ITEM_COMBINATION_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_rankup_artifact, "GT_ITEM_RANKUP_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_trans_artifact, "GT_ITEM_TRANS_ARTIFACT_TITLE");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_dismantle_artifact, "GT_Artifact_Smithing_Dismantle");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_reinforce_avatar, "GT_Avatar_Reinforce");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_rankup_avatar, "GT_Avatar_Combination_Rankup");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_transfer_option_avatar, "GT_Avatar_Option_Transfer");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_select_transfer_shape_avatar, "GT_Avatar_Shape_Transfer");
    }

    /// <summary>
    /// Refreshes the inventory slots and then the open operation's maker for the current mode.
    /// Alchemy refreshes only its own slots because it has no inventory, and None hides the
    /// inventory instead.
    /// </summary>
    private void UpdateItemView()
    {
        // 아이템 장착/장착해제로 갱신
        if (_cur_smithing_view == eSmithingView.Dismantle)
        {
            // The inventory is refreshed before the maker in every branch that has one.
            _inven_view.UpdateItemSlots();
            _smithing_view_dismantle.UpdateMaker();
        }
        else if (_cur_smithing_view == eSmithingView.Reinforce)
        {
            _inven_view.UpdateItemSlots();
            _smithing_view_reinforce.UpdateMaker();
        }
        else if (_cur_smithing_view == eSmithingView.Combination)
        {
            _inven_view.UpdateItemSlots();
            _smithing_view_combination.UpdateMaker();
        }
        else if (_cur_smithing_view == eSmithingView.Alchemy)
        {
            // The Alchemy branch does not touch _inven_view, which ChangeSmithingView has already
            // hidden.
            _smithing_view_alchemy.UpdateItemSlots();
        }
		else if (_cur_smithing_view == eSmithingView.ExchangeOption)
		{
			_inven_view.UpdateItemSlots();
			_smithing_view_exchange_option.UpdateMaker();
		}
		else if (_cur_smithing_view == eSmithingView.Reinforce_Artifact)
		{
			_inven_view.UpdateItemSlots();
			_smithing_view_artifact_reinforce.UpdateMaker();
		}
		else if (_cur_smithing_view == eSmithingView.RankUp_Artifact || _cur_smithing_view == eSmithingView.Combination_Artifact)
		{
			_inven_view.UpdateItemSlots();
			_smithing_view_artifact_rankup.UpdateMaker();
		}
		else if (_cur_smithing_view == eSmithingView.Trans_Artifact)
		{
			_inven_view.UpdateItemSlots();
			_smithing_view_artifact_transcendence.UpdateMaker();
		}
        else if (_cur_smithing_view == eSmithingView.Dismantle_Artifact)
        {
            _inven_view.UpdateItemSlots();
            _smithing_view_artifact_dismantle.UpdateMaker();
        }
        else if(_cur_smithing_view == eSmithingView.Reinforce_Avatar)
	    {
		    _inven_view.UpdateItemSlots();
			_smithing_view_avatar_reinforce.UpdateMaker();
	    }
		else if (_cur_smithing_view == eSmithingView.RankUp_Avatar)
		{
			_inven_view.UpdateItemSlots();
			_smithing_view_avatar_rankUp.UpdateMaker();
		}
		else if (_cur_smithing_view == eSmithingView.TransferOption_Avatar)
		{
			_inven_view.UpdateItemSlots();
			_smithing_view_avatar_transfer_option.UpdateMaker();
		}
		else if (_cur_smithing_view == eSmithingView.TransferShape_Avatar)
		{
			_inven_view.UpdateItemSlots();
			_smithing_view_avatar_transfer_shape.UpdateMaker();
		}
        else
        {
            // Reached for None and for any value that no branch handles.
            _inven_view.gameObject.SetActive(false);
        }
    }

    #region Event_Click
    /// <summary>
    /// Compares event_name against the tab and operation names; a return of 0 from string.Compare
    /// means the strings are equal, and the comparison is case-sensitive. A tab name switches the
    /// tab without closing the open operation. An operation name from either button set goes to
    /// ChangeSmithingView, which may refuse for level reasons. A name that matches nothing changes
    /// no state.
    /// </summary>
    private void Event_Click(string event_name)
    {
        if (string.Compare(event_name, _str_btn_tab_01) == 0)
        {
            // Tab buttons only change what SwitchTab shows. _cur_smithing_view stays as it was.
            SwitchTab(eSmithingTab.Equip);
        }
        else if (string.Compare(event_name, _str_btn_tab_02) == 0)
        {
            SwitchTab(eSmithingTab.Artifact);
        }
        else if (string.Compare(event_name, _str_btn_tab_03) == 0)
        {
            SwitchTab(eSmithingTab.Avatar);
        }

        else if (string.Compare(event_name, _str_btn_reinforce) == 0 || string.Compare(event_name, _str_btn_select_reinforce) == 0)
        {
			// Both the main button and its select counterpart lead to the same ChangeSmithingView
			// call.
			ChangeSmithingView(eSmithingView.Reinforce);
        }
		else if (string.Compare(event_name, _str_btn_dismantle) == 0 || string.Compare(event_name, _str_btn_select_dismantle) == 0)
        {
			ChangeSmithingView(eSmithingView.Dismantle);
        }
		else if (string.Compare(event_name, _str_btn_combination) == 0 || string.Compare(event_name, _str_btn_select_combination) == 0)
        {
			ChangeSmithingView(eSmithingView.Combination);
        }
		else if (string.Compare(event_name, _str_btn_alchemy) == 0 || string.Compare(event_name, _str_btn_select_alchemy) == 0)
        {
			ChangeSmithingView(eSmithingView.Alchemy);
        }
		else if (string.Compare(event_name, _str_btn_exchange_option) == 0 || string.Compare(event_name, _str_btn_select_exchange_option) == 0)
		{
			ChangeSmithingView(eSmithingView.ExchangeOption);
		}
		else if (string.Compare(event_name, _str_btn_reinforce_artifact) == 0 || string.Compare(event_name, _str_btn_select_reinforce_artifact) == 0)
		{
			ChangeSmithingView(eSmithingView.Reinforce_Artifact);
		}
		else if (string.Compare(event_name, _str_btn_combination_artifact) == 0 || string.Compare(event_name, _str_btn_select_combination_artifact) == 0)
		{
			ChangeSmithingView(eSmithingView.Combination_Artifact);
		}
		else if (string.Compare(event_name, _str_btn_rankup_artifact) == 0 || string.Compare(event_name, _str_btn_select_rankup_artifact) == 0)
		{
			ChangeSmithingView(eSmithingView.RankUp_Artifact);
		}
		else if (string.Compare(event_name, _str_btn_trans_artifact) == 0 || string.Compare(event_name, _str_btn_select_trans_artifact) == 0)
		{
			ChangeSmithingView(eSmithingView.Trans_Artifact);
		}
		else if (string.Compare(event_name, _str_btn_dismantle_artifact) == 0 || string.Compare(event_name, _str_btn_select_dismantle_artifact) == 0)
		{
			ChangeSmithingView(eSmithingView.Dismantle_Artifact);
		}
		else if (string.Compare(event_name, _str_btn_reinforce_avatar) == 0 || string.Compare(event_name, _str_btn_select_reinforce_avatar) == 0)
		{
			ChangeSmithingView(eSmithingView.Reinforce_Avatar);
		}
		else if (string.Compare(event_name, _str_btn_rankup_avatar) == 0 || string.Compare(event_name, _str_btn_select_rankup_avatar) == 0)
		{
			ChangeSmithingView(eSmithingView.RankUp_Avatar);
		}
		else if (string.Compare(event_name, _str_btn_transfer_option_avatar) == 0 || string.Compare(event_name, _str_btn_select_transfer_option_avatar) == 0)
		{
			ChangeSmithingView(eSmithingView.TransferOption_Avatar);
		}
		else if (string.Compare(event_name, _str_btn_transfer_shape_avatar) == 0 || string.Compare(event_name, _str_btn_select_transfer_shape_avatar) == 0)
		{
			ChangeSmithingView(eSmithingView.TransferShape_Avatar);
		}

		// Runs for every event, including tab switches, refused operations and unmatched names.
		ResetTween();
    }
    #endregion

	/// <summary>
	/// Shows one button group with its background and NPC material, sets a random speech line and
	/// replays the NPC entrance. It does not change _cur_smithing_view, so an open operation stays
	/// open.
	/// </summary>
	public void SwitchTab(eSmithingTab tab)
    {
        if (tab == eSmithingTab.Equip)
        {
			// The chosen tab's Select child is hidden and the other two are shown. The same
			// pattern holds in every branch.
			_select_tab_01.SetActive(false);
            _select_tab_02.SetActive(true);
			_select_tab_03.SetActive(true);

            // Exactly one group root is left active.
            _go_tab_equip.SetActive(true);
			_go_tab_artifact.SetActive(false);
			_go_tab_avatar.SetActive(false);

			_bg_texture_smithing.gameObject.SetActive(true);
			_bg_texture_artifact.gameObject.SetActive(false);
			_bg_texture_avatar.gameObject.SetActive(false);

            // Each branch swaps in its own portrait material before the entrance tween below
            // starts.
            _npc_texture.material = _material_smith;
            // Random.Range with int arguments excludes the upper bound, so the suffix runs from 1
            // to 10. The D2 format pads it to two digits, giving keys such as
            // GT_SMITH_SPEECHBUBBLE_03 or GT_SMITH_SPEECHBUBBLE_10.
            _label_npc_talk.text = fcSingleton<fcGameText>.Instance.GetText("GT_SMITH_SPEECHBUBBLE_" + UnityEngine.Random.Range(1, 11).ToString("D2"));
        }
        else if(tab == eSmithingTab.Artifact)
        {
	        _select_tab_01.SetActive(true);
	        _select_tab_02.SetActive(false);
	        _select_tab_03.SetActive(true);

			_go_tab_equip.SetActive(false);
			_go_tab_artifact.SetActive(true);
			_go_tab_avatar.SetActive(false);

			_bg_texture_smithing.gameObject.SetActive(false);
			_bg_texture_artifact.gameObject.SetActive(true);
			_bg_texture_avatar.gameObject.SetActive(false);

			_npc_texture.material = _material_artifact;
            // Same 1 to 10 range, built on the GT_ARTIFACT_SPEECHBUBBLE_ prefix.
            _label_npc_talk.text = fcSingleton<fcGameText>.Instance.GetText("GT_ARTIFACT_SPEECHBUBBLE_" + UnityEngine.Random.Range(1, 11).ToString("D2"));
        }
		else if (tab == eSmithingTab.Avatar)
        {
			_select_tab_01.SetActive(true);
			_select_tab_02.SetActive(true);
			_select_tab_03.SetActive(false);

			_go_tab_equip.SetActive(false);
			_go_tab_artifact.SetActive(false);
			_go_tab_avatar.SetActive(true);

			_bg_texture_smithing.gameObject.SetActive(false);
			_bg_texture_artifact.gameObject.SetActive(false);
			_bg_texture_avatar.gameObject.SetActive(true);

			_npc_texture.material = _material_avatar;
			// The prefix here is GT_Avartar_SPEECHBUBBLE, so a roll of 7 gives
			// GT_Avartar_SPEECHBUBBLE07.
			_label_npc_talk.text = fcSingleton<fcGameText>.Instance.GetText("GT_Avartar_SPEECHBUBBLE" + UnityEngine.Random.Range(1, 11).ToString("D2"));
        }

        // Places the portrait one texture width to the right of its rest position, fully
        // transparent. For example, with a width of 512 it starts 512 units right of _npc_pos.
        // This runs after every branch, even for a tab value none of them matched.
        _npc_texture.gameObject.transform.localPosition = _npc_pos + (Vector3.right * _npc_texture.width);
        _npc_texture.alpha = 0;

        // Both tweens last 0.5 seconds. The position eases back to _npc_pos along _npc_animation
        // while the alpha rises to 1.
        TweenPosition.Begin(_npc_texture.gameObject, 0.5f, _npc_pos).animationCurve = _npc_animation;
        TweenAlpha.Begin(_npc_texture.gameObject, 0.5f, 1);
    }
    #endregion

    #region Public Function
    /// <summary>
    /// 대장간 종류 변경
    /// </summary>
	public void ChangeSmithingView(eSmithingView show_view, fcItemInfo item = null)
    {
        // 제작
        if (show_view == eSmithingView.Combination)
        {
            // The level checks run before anything is hidden. A refused request shows a message
            // and returns, leaving the previous view, the popups and _cur_smithing_view untouched.
            // A level below the threshold is refused and a level equal to it passes. The {Value}
            // placeholder in the message is replaced with the required level, such as 30.
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._restriction_level_making)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Making_Restriction").Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data._restriction_level_making.ToString()), fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
        }
        // 연금
        if (show_view == eSmithingView.Alchemy)
        {
            // Same check for alchemy, using _restriction_level_alchemy and the
            // GT_Alchemy_Restriction text.
            if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data._restriction_level_alchemy)
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Alchemy_Restriction").Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data._restriction_level_alchemy.ToString()), fcE_MESSAGE_BOX_TYPE.OK, null);
                return;
            }
        }

        // From this point the switch always completes. Both popups close, and the menu and every
        // existing sub-view are hidden, so afterwards only the requested view or the menu is
        // shown.
        _popup_inven.ClosePopup();
        _popup_result.ClosePopup();

		_smithing_view_menu.SetActive(false);

        // Unity's object truth test is false for unassigned fields and for destroyed objects, so
        // views that were never opened are skipped.
        if (_smithing_result)
        {
            _smithing_result.gameObject.SetActive(false);            
        }

        if (_smithing_view_dismantle)
        {
            _smithing_view_dismantle.gameObject.SetActive(false);            
        }

        if (_smithing_view_reinforce)
        {
            _smithing_view_reinforce.gameObject.SetActive(false);            
        }

        if (_smithing_view_combination)
        {
            _smithing_view_combination.gameObject.SetActive(false);            
        }

        if (_smithing_view_alchemy)
        {
            _smithing_view_alchemy.gameObject.SetActive(false);            
        }

        if (_smithing_view_exchange_option)
        {
            _smithing_view_exchange_option.gameObject.SetActive(false);
        }

        if (_smithing_view_artifact_reinforce)
        {
            _smithing_view_artifact_reinforce.gameObject.SetActive(false);
        }

        if (_smithing_view_artifact_rankup)
        {
            _smithing_view_artifact_rankup.gameObject.SetActive(false);
        }

        if (_smithing_view_artifact_transcendence)
        {
            _smithing_view_artifact_transcendence.gameObject.SetActive(false);
        }

        if (_smithing_view_artifact_dismantle)
        {
            _smithing_view_artifact_dismantle.gameObject.SetActive(false);
        }

        if (_smithing_view_avatar_reinforce)
        {
	        _smithing_view_avatar_reinforce.gameObject.SetActive(false);
        }

        if (_smithing_view_avatar_rankUp)
        {
	        _smithing_view_avatar_rankUp.gameObject.SetActive(false);
        }

        if (_smithing_view_avatar_transfer_option)
        {
	        _smithing_view_avatar_transfer_option.gameObject.SetActive(false);
        }

        if (_smithing_view_avatar_transfer_shape)
        {
	        _smithing_view_avatar_transfer_shape.gameObject.SetActive(false);
        }        
		
        // Each branch creates its view on first use with unit scale, points the inventory at that
        // operation's filter and view type, sets both popups to the matching mode, shows the view,
        // and shows the select object for its group.
        if (show_view == eSmithingView.Reinforce)
        {
            if (_smithing_view_reinforce == null)
            {
                _smithing_view_reinforce = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Reinforce").GetComponent<fcUIM_HeroInfo_View_Smithing_Reinforce>();
                _smithing_view_reinforce.transform.localScale = Vector3.one;
            }

            _inven_view.gameObject.SetActive(true);
            // The equipment branches pass the filter values 2 and 6 as they stand, while the
            // artifact and avatar branches pass ITEM_MAIN_TYPE values.
            _inven_view.SetItemType(2);
            _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Reinforce);
            _popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Reinforce);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Reinforce);

            // UI 활성화 
            _smithing_view_reinforce.gameObject.SetActive(true);

            _smithing_select_smithing.SetActive(true);
            _smithing_select_artifact.SetActive(false);
            _smithing_select_avatar.SetActive(false);
        }

        else if (show_view == eSmithingView.Dismantle)
        {
            if (_smithing_view_dismantle == null)
            {
                _smithing_view_dismantle = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Dismantle").GetComponent<fcUIM_HeroInfo_View_Smithing_Dismantle>();
                _smithing_view_dismantle.transform.localScale = Vector3.one;
            }
                        
            _inven_view.gameObject.SetActive(true);
            _inven_view.SetItemType(6);
            _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Dismantle);
            _popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Dismantle);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Dismantle);

            // UI 활성화 
            _smithing_view_dismantle.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(true);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(false);
        }

        else if (show_view == eSmithingView.Combination)
        {
            if (_smithing_view_combination == null)
            {
                _smithing_view_combination = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Combination").GetComponent<fcUIM_HeroInfo_View_Smithing_Combination>();
                _smithing_view_combination.transform.localScale = Vector3.one;
            }

            _inven_view.gameObject.SetActive(true);
            _inven_view.SetItemType(6);
            _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Combination);
            _popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Combination);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Combination);

            // UI 활성화 
            _smithing_view_combination.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(true);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(false);
        }

        else if (show_view == eSmithingView.Alchemy)
        {
            if (_smithing_view_alchemy == null)
            {
                _smithing_view_alchemy = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Alchemy").GetComponent<fcUIM_HeroInfo_View_Smithing_Alchemy>();
                _smithing_view_alchemy.transform.localScale = Vector3.one;
            }

            // Alchemy still sets both popup modes even though it shows no inventory.
            _popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Alchemy);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Alchemy);

            // 연금은 Inventory가 필요 없음
            _inven_view.gameObject.SetActive(false);

            // UI 활성화
            _smithing_view_alchemy.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(true);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(false);
        }

		else if (show_view == eSmithingView.ExchangeOption)
		{
			if (_smithing_view_exchange_option == null)
			{
				_smithing_view_exchange_option = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_ExchangeOption").GetComponent<fcUIM_HeroInfo_View_Smithing_ExchangeOption>();
				_smithing_view_exchange_option.transform.localScale = Vector3.one;
			}

			_inven_view.gameObject.SetActive(true);
			_inven_view.SetItemType(2);
			_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_ExchangeOption);
			_popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_ExchangeOption);
			_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_ExchangeOption);

			// UI 활성화
			_smithing_view_exchange_option.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(true);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(false);
		}

		else if (show_view == eSmithingView.Reinforce_Artifact)
		{
			if (_smithing_view_artifact_reinforce == null)
			{
				_smithing_view_artifact_reinforce = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Artifact_Reinforce").GetComponent<fcUIM_HeroInfo_View_Smithing_Artifact_Reinforce>();
                _smithing_view_artifact_reinforce.transform.localScale = Vector3.one;
			}

			_inven_view.gameObject.SetActive(true);
			// Every artifact operation uses the same inventory filter, and they differ only in
			// view type and popup mode.
			_inven_view.SetItemType((int)(ITEM_MAIN_TYPE.ARTIFACT));
			_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Artifact_Reinforce);
			_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_Reinforce);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_Reinforce);

            // UI 활성화 
            _smithing_view_artifact_reinforce.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(false);
			_smithing_select_artifact.SetActive(true);
			_smithing_select_avatar.SetActive(false);
		}

		else if (show_view == eSmithingView.Combination_Artifact || show_view == eSmithingView.RankUp_Artifact)
		{
			if (_smithing_view_artifact_rankup == null)
			{
				_smithing_view_artifact_rankup = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Artifact_RankUp").GetComponent<fcUIM_HeroInfo_View_Smithing_Artifact_RankUp>();
				_smithing_view_artifact_rankup.transform.localScale = Vector3.one;
			}

			_inven_view.gameObject.SetActive(true);
			_inven_view.SetItemType((int)(ITEM_MAIN_TYPE.ARTIFACT));

			// One sub-view serves both artifact modes. The view type and popup modes differ by
			// mode, and SetMode passes show_view on to the view.
			if (show_view == eSmithingView.Combination_Artifact)
			{
				_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Artifact_Combination);
				_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_Combination);
                _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_Combination);

            }
			else if (show_view == eSmithingView.RankUp_Artifact)
			{
				_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Artifact_RankUp);
				_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_RankUp);
                _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_RankUp);
            }

            _smithing_view_artifact_rankup.SetMode(show_view);

            // UI 활성화 
            _smithing_view_artifact_rankup.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(false);
			_smithing_select_artifact.SetActive(true);
			_smithing_select_avatar.SetActive(false);
		}

		else if (show_view == eSmithingView.Trans_Artifact)
		{
			if (_smithing_view_artifact_transcendence == null)
			{
				_smithing_view_artifact_transcendence = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Artifact_Transcendence").GetComponent<fcUIM_HeroInfo_View_Smithing_Artifact_Transcendence>();
				_smithing_view_artifact_transcendence.transform.localScale = Vector3.one;
			}

			_inven_view.gameObject.SetActive(true);
			_inven_view.SetItemType((int)(ITEM_MAIN_TYPE.ARTIFACT));
			_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Artifact_Trans);
			_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_Trans);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_Trans);

            // UI 활성화 
            _smithing_view_artifact_transcendence.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(false);
			_smithing_select_artifact.SetActive(true);
			_smithing_select_avatar.SetActive(false);
		}

		else if (show_view == eSmithingView.Dismantle_Artifact)
        {
            if (_smithing_view_artifact_dismantle == null)
            {
                _smithing_view_artifact_dismantle = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Artifact_Dismantle").GetComponent<fcUIM_HeroInfo_View_Smithing_Artifact_Dismantle>();
                _smithing_view_artifact_dismantle.transform.localScale = Vector3.one;
            }

            _inven_view.gameObject.SetActive(true);
            _inven_view.SetItemType((int)(ITEM_MAIN_TYPE.ARTIFACT));
            _inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Artifact_Dismantle);
            _popup_inven.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_Dismantle);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Artifact_Dismantle);

            // UI 활성화 
            _smithing_view_artifact_dismantle.gameObject.SetActive(true);

            _smithing_select_smithing.SetActive(false);
            _smithing_select_artifact.SetActive(true);
            _smithing_select_avatar.SetActive(false);
        }

		// Avatar
		else if (show_view == eSmithingView.RankUp_Avatar)
		{
			if (_smithing_view_avatar_rankUp == null)
			{
				_smithing_view_avatar_rankUp = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Avatar_RankUp").GetComponent<fcUIM_HeroInfo_View_Smithing_Avatar_RankUp>();
				_smithing_view_avatar_rankUp.transform.localScale = Vector3.one;
			}

			_inven_view.gameObject.SetActive(true);
			// Every avatar operation uses the COSTUME filter.
			_inven_view.SetItemType((int)(ITEM_MAIN_TYPE.COSTUME));
			_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Avatar_RankUp);
			_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Avatar_RankUp);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Avatar_RankUp);

            // UI 활성화 
            _smithing_view_avatar_rankUp.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(false);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(true);
		}
		else if (show_view == eSmithingView.Reinforce_Avatar)
		{
			if (_smithing_view_avatar_reinforce == null)
			{
				_smithing_view_avatar_reinforce = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Avatar_Reinforce").GetComponent<fcUIM_HeroInfo_View_Smithing_Avatar_Reinforce>();
				_smithing_view_avatar_reinforce.transform.localScale = Vector3.one;
			}

			_inven_view.gameObject.SetActive(true);
			_inven_view.SetItemType((int)(ITEM_MAIN_TYPE.COSTUME));
			_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Avatar_Reinforce);
			_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Avatar_Reinforce);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Avatar_Reinforce);

            // UI 활성화 
            _smithing_view_avatar_reinforce.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(false);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(true);
		}
		else if (show_view == eSmithingView.TransferOption_Avatar)
		{
			if (_smithing_view_avatar_transfer_option == null)
			{
				_smithing_view_avatar_transfer_option = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Avatar_TransferOption").GetComponent<fcUIM_HeroInfo_View_Smithing_Avatar_TransferOption>();
				_smithing_view_avatar_transfer_option.transform.localScale = Vector3.one;
			}

			_inven_view.gameObject.SetActive(true);
			_inven_view.SetItemType((int)(ITEM_MAIN_TYPE.COSTUME));
			_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Avatar_TransferOption);
			_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Avatar_Transfer_Option);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Avatar_Transfer_Option);

            // UI 활성화 
            _smithing_view_avatar_transfer_option.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(false);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(true);
		}
		else if (show_view == eSmithingView.TransferShape_Avatar)
		{
			if (_smithing_view_avatar_transfer_shape == null)
			{
				_smithing_view_avatar_transfer_shape = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(this.gameObject, "UIM_HeroInfo_View_Smithing_Avatar_TransferShape").GetComponent<fcUIM_HeroInfo_View_Smithing_Avatar_TransferShape>();
				_smithing_view_avatar_transfer_shape.transform.localScale = Vector3.one;
			}

			_inven_view.gameObject.SetActive(true);
			_inven_view.SetItemType((int)(ITEM_MAIN_TYPE.COSTUME));
			_inven_view.SetViewType(fcUIM_HeroInfo_View_Inven.eViewType.Smithing_Avatar_TransferShape);
			_popup_inven.SetPopupMode (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Avatar_Transfer_Shape);
            _popup_result.SetPopupMode(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, fcUIM_Popup_ItemInfo.eItemPopupMode.Smithing_Avatar_Transfer_Shape);
            // This branch shows its view the same way as the others.
            _smithing_view_avatar_transfer_shape.gameObject.SetActive(true);

			_smithing_select_smithing.SetActive(false);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(true);
		}
		        
        // 대장간 메뉴만 표시
        else
        {
			// Reached for None and for any value no branch handles, such as an out-of-range cast
			// from _ChangeScene. Even then, that value is stored as the current mode below.
			_smithing_view_menu.SetActive (true);

			_smithing_select_smithing.SetActive(false);
			_smithing_select_artifact.SetActive(false);
			_smithing_select_avatar.SetActive(false);
        }

		// Stored only after the view exists and has been configured. SetSmithingItem and
		// UpdateItemView below branch on this value, so the assignment must stay before them.
		_cur_smithing_view = show_view;

        // item defaults to null and is passed straight to the new view's SelectItem. Alchemy and
        // the menu take no item.
        SetSmithingItem(item);
        UpdateItemView();
        // The tutorial state is refreshed after every completed switch. A refused switch returns
        // earlier and skips this.
        fcSingleton<fcTutorialManager>.Instance.UpdateTutorial();
    }

    /// <summary>
    /// 현재 대장간 화면에 아이템 설정
    /// </summary>
    public void SetSmithingItem(fcItemInfo item)
    {
        // 강화
        if (_cur_smithing_view == eSmithingView.Reinforce)
        {
            // Forwards item to the open view's SelectItem, and Alchemy and None match no branch.
            // Each branch dereferences its view without a null check and relies on
            // ChangeSmithingView having created it.
            _smithing_view_reinforce.SelectItem(item);
        }
        // 분해
        else if (_cur_smithing_view == eSmithingView.Dismantle)
        {
            _smithing_view_dismantle.SelectItem(item);
        }
        // 제작
        else if (_cur_smithing_view == eSmithingView.Combination)
        {
            _smithing_view_combination.SelectItem(item);
        }
		else if (_cur_smithing_view == eSmithingView.ExchangeOption)
		{
			_smithing_view_exchange_option.SelectItem(item);
		}
		else if (_cur_smithing_view == eSmithingView.Reinforce_Artifact)
		{
			_smithing_view_artifact_reinforce.SelectItem(item);
		}
		else if (_cur_smithing_view == eSmithingView.RankUp_Artifact || _cur_smithing_view == eSmithingView.Combination_Artifact)
		{
			// Both artifact rank-up modes pass the item to the shared view.
			_smithing_view_artifact_rankup.SelectItem(item);
		}
		else if (_cur_smithing_view == eSmithingView.Trans_Artifact)
		{
			_smithing_view_artifact_transcendence.SelectItem(item);
		}
        else if (_cur_smithing_view == eSmithingView.Dismantle_Artifact)
        {
            _smithing_view_artifact_dismantle.SelectItem(item);
        }
        else if (_cur_smithing_view == eSmithingView.Reinforce_Avatar)
        {
	        _smithing_view_avatar_reinforce.SelectItem(item);
        }
		else if (_cur_smithing_view == eSmithingView.RankUp_Avatar)
		{
			_smithing_view_avatar_rankUp.SelectItem(item);
		}
		else if (_cur_smithing_view == eSmithingView.TransferOption_Avatar)
		{
			_smithing_view_avatar_transfer_option.SelectItem(item);
		}
		else if (_cur_smithing_view == eSmithingView.TransferShape_Avatar)
		{
			_smithing_view_avatar_transfer_shape.SelectItem(item);
		}
    }

    /// <summary>
    /// 해당 UID를 갖고 있는 Maker(대장간)이 있는지 여부
    /// </summary>
    public bool HasSmithingItemUID(ulong uid)
    {
        // Reports whether uid is already held by the open operation. The single-target views
        // compare it with p_item_taget_uid, and the artifact rank-up and avatar reinforce views
        // also check p_item_material_uid. The two dismantle views scan their p_item_taget_uid
        // collection. Alchemy and None always give false.
        if (_cur_smithing_view == eSmithingView.Reinforce)
        {
			return uid == _smithing_view_reinforce.p_item_taget_uid;
        }
        else if (_cur_smithing_view == eSmithingView.Dismantle)
        {
            // A null collection counts as no selection. If no entry matches, the branch falls
            // through to the final false.
            if(_smithing_view_dismantle.p_item_taget_uid != null)
            {
                foreach (ulong item_uid in _smithing_view_dismantle.p_item_taget_uid)
                {
                    if(item_uid == uid)
                        return true;
                }
            }
        }
        else if (_cur_smithing_view == eSmithingView.Combination)
        {
			return uid == _smithing_view_combination.p_item_taget_uid;
        }
		else if (_cur_smithing_view == eSmithingView.ExchangeOption)
		{
			return uid == _smithing_view_exchange_option.p_item_taget_uid;
		}
		else if (_cur_smithing_view == eSmithingView.Reinforce_Artifact)
		{
			return uid == _smithing_view_artifact_reinforce.p_item_taget_uid;
		}
		else if (_cur_smithing_view == eSmithingView.RankUp_Artifact || _cur_smithing_view == eSmithingView.Combination_Artifact)
		{
			// Either slot counts as a match. With target 11 and material 12, both 11 and 12 return
			// true and 13 returns false.
			return uid == _smithing_view_artifact_rankup.p_item_taget_uid || uid == _smithing_view_artifact_rankup.p_item_material_uid;
		}
		else if (_cur_smithing_view == eSmithingView.Trans_Artifact)
		{
			return uid == _smithing_view_artifact_transcendence.p_item_taget_uid;
		}
        else if (_cur_smithing_view == eSmithingView.Dismantle_Artifact)
        {
            if (_smithing_view_artifact_dismantle.p_item_taget_uid != null)
            {
                foreach (ulong item_uid in _smithing_view_artifact_dismantle.p_item_taget_uid)
                {
                    if (item_uid == uid)
                        return true;
                }
            }
        }
        else if (_cur_smithing_view == eSmithingView.Reinforce_Avatar)
        {
			// The avatar reinforce view is checked the same way as artifact rank-up, against both
			// target and material.
			return uid == _smithing_view_avatar_reinforce.p_item_taget_uid || uid == _smithing_view_avatar_reinforce.p_item_material_uid;
        }
		else if (_cur_smithing_view == eSmithingView.RankUp_Avatar)
		{
			return uid == _smithing_view_avatar_rankUp.p_item_taget_uid;
		}
		else if (_cur_smithing_view == eSmithingView.TransferOption_Avatar)
		{
			return uid == _smithing_view_avatar_transfer_option.p_item_taget_uid;
		}
		else if (_cur_smithing_view == eSmithingView.TransferShape_Avatar)
		{
			return uid == _smithing_view_avatar_transfer_shape.p_item_taget_uid;
		}


		// Reached by the dismantle branches when nothing matched, and by Alchemy, None and any
		// unhandled value.
		return false;
    }
		    
	/// <summary>
	/// Entry point when the scene opens. It registers this scene's inventory and base view with
	/// fcUIManager, resets to the equipment tab and menu, and then opens the operation given by
	/// iPartType. For example, 0 stays on the menu and 2 opens Reinforce.
	/// </summary>
	public override void _ChangeScene(int iPartType)
	{
		// The equip view is cleared while the inventory and base views point at this scene's
		// instances.
		fcSingleton<fcUIManager>.Instance.p_equip_view = null;
		fcSingleton<fcUIManager>.Instance.p_inven_view = _inven_view;
        fcSingleton<fcUIManager>.Instance.p_base_view = _base_view;

		// The tab is always reset to Equip, even when iPartType names an artifact or avatar
		// operation.
		this.SwitchTab(eSmithingTab.Equip);

        _smithing_view_menu.gameObject.SetActive(true);
        // The menu panel's alpha is forced to 1 every time the scene is entered.
        _smithing_view_menu.GetComponent<UIPanel>().alpha = 1;
		// Item slots are refreshed after the inventory has been registered with fcUIManager above.
		fcSingleton<fcUIManager>.Instance.UpdateItemSlot();        
        _base_view.UpdateSelect(2);
        _base_view.SceneChange();
		// This runs after the menu has been shown. For a non-zero iPartType, ChangeSmithingView
		// hides the menu again. For Combination or Alchemy below the required level, it refuses
		// the request and the menu stays.
		this.ChangeSmithingView((eSmithingView)iPartType);

        // The entry sound plays whether or not the requested operation opened.
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.Enter_Smithing);

        // The event badges are refreshed on every entry.
        _SetEvent();
	}

    /// <summary>
    /// Reverses the registrations made in _ChangeScene so fcUIManager no longer holds this scene's
    /// views. It also closes an open result view and returns an open operation to the menu, so the
    /// sub-views are hidden when the scene is next opened.
    /// </summary>
    public override void _CloseScene()
	{
		fcSingleton<fcUIManager>.Instance.p_equip_view = null;
		fcSingleton<fcUIManager>.Instance.p_inven_view = null;
        // Cleared before the views themselves are closed below.
        fcSingleton<fcUIManager>.Instance.p_base_view = null;

        // 대장간의 결과가 열려져있을경우 닫아줌
        if (_smithing_result != null && _smithing_result.gameObject.activeSelf == true)
        {
            // Uses the result view's own Close here, whereas ChangeSmithingView hides the view
            // with SetActive.
            _smithing_result.Close();
        }

        // Going back to None hides every sub-view and the inventory through ChangeSmithingView and
        // UpdateItemView.
        if (_cur_smithing_view != eSmithingView.None)
        {
			this.ChangeSmithingView(eSmithingView.None);
        }
	}

    /// <summary>
    /// 종료 버튼 클릭
    /// </summary>
    public void OnClick_Exit()
    {
        // Fades the NPC portrait to transparent over 0.2 seconds and hides the result view if it
        // exists. It does not leave the open operation or hide the menu.
        TweenAlpha.Begin(_npc_texture.gameObject, 0.2f, 0);
        if (_smithing_result)
        {
            _smithing_result.gameObject.SetActive(false);
        }
    }
 
    /// <summary>
    /// Inventory slot click handler registered in Awake. In either dismantle mode, every click goes
    /// to SelectItem. In the other material-taking modes, once the view reports a nonzero target
    /// uid, clicking the target opens its popup and clicking any other item offers it as material.
    /// With no target yet, or in equipment Reinforce, Combination, Alchemy or the menu, the click
    /// reaches the final else and opens the popup.
    /// </summary>
    private void ClickCallback(fcUIM_ItemSlot slot)
    {
        // Slots with no item are ignored.
        if (slot.p_item_info == null)
            return;

        if (_cur_smithing_view == eSmithingView.Dismantle)
        {
            _smithing_view_dismantle.SelectItem(slot.p_item_info);
        }

		else if (_cur_smithing_view == eSmithingView.ExchangeOption && _smithing_view_exchange_option.p_item_taget_uid != (ulong)0)
		{
			// Example: with target uid 42, the slot holding item 42 shows its popup, while item 57
			// is passed as material.
			if (slot.p_item_info.p_uid == _smithing_view_exchange_option.p_item_taget_uid)
			{
				_popup_inven.ShowPopup(slot.p_item_info);
			}
			else
			{
				_smithing_view_exchange_option.SelectMaterial(slot.p_item_info);
			}
		}

        else if (_cur_smithing_view == eSmithingView.Dismantle_Artifact)
        {
            _smithing_view_artifact_dismantle.SelectItem(slot.p_item_info);
        }

		else if (_cur_smithing_view == eSmithingView.Reinforce_Artifact && _smithing_view_artifact_reinforce.p_item_taget_uid != (ulong)0)
		{
			if (slot.p_item_info.p_uid == _smithing_view_artifact_reinforce.p_item_taget_uid)
			{
				_popup_inven.ShowPopup(slot.p_item_info);
			}
			else
			{
				// The artifact reinforce view takes materials through SelectItem_Meterial rather
				// than SelectMaterial.
				_smithing_view_artifact_reinforce.SelectItem_Meterial(slot.p_item_info);
			}
		}

		else if ((_cur_smithing_view == eSmithingView.RankUp_Artifact || _cur_smithing_view == eSmithingView.Combination_Artifact) && _smithing_view_artifact_rankup.p_item_taget_uid != (ulong)0)
		{
			if (slot.p_item_info.p_uid == _smithing_view_artifact_rankup.p_item_taget_uid)
			{
				_popup_inven.ShowPopup(slot.p_item_info);
			}
			else
			{
				_smithing_view_artifact_rankup.SelectMaterial(slot.p_item_info);
			}
		}

		else if (_cur_smithing_view == eSmithingView.Trans_Artifact && _smithing_view_artifact_transcendence.p_item_taget_uid != (ulong)0)
		{
			if (slot.p_item_info.p_uid == _smithing_view_artifact_transcendence.p_item_taget_uid)
			{
				_popup_inven.ShowPopup(slot.p_item_info);
			}
			else
			{
				_smithing_view_artifact_transcendence.SelectMaterial(slot.p_item_info);
			}
		}

		else if (_cur_smithing_view == eSmithingView.Reinforce_Avatar && _smithing_view_avatar_reinforce.p_item_taget_uid != (ulong)0)
		{
			if (slot.p_item_info.p_uid == _smithing_view_avatar_reinforce.p_item_taget_uid)
			{
				_popup_inven.ShowPopup(slot.p_item_info);
			}
			else
			{
				_smithing_view_avatar_reinforce.SelectMaterial(slot.p_item_info);
			}
		}
		else if (_cur_smithing_view == eSmithingView.RankUp_Avatar && _smithing_view_avatar_rankUp.p_item_taget_uid != (ulong)0)
		{
			if (slot.p_item_info.p_uid == _smithing_view_avatar_rankUp.p_item_taget_uid)
			{
				_popup_inven.ShowPopup(slot.p_item_info);
			}
			else
			{
				_smithing_view_avatar_rankUp.SelectMaterial(slot.p_item_info);
			}
		}
		else if (_cur_smithing_view == eSmithingView.TransferOption_Avatar && _smithing_view_avatar_transfer_option.p_item_taget_uid != (ulong)0)
		{
			if (slot.p_item_info.p_uid == _smithing_view_avatar_transfer_option.p_item_taget_uid)
			{
				_popup_inven.ShowPopup(slot.p_item_info);
			}
			else
			{
				_smithing_view_avatar_transfer_option.SelectMaterial(slot.p_item_info);
			}
		}        
		else if (_cur_smithing_view == eSmithingView.TransferShape_Avatar && _smithing_view_avatar_transfer_shape.p_item_taget_uid != (ulong)0)
		{
			if (slot.p_item_info.p_uid == _smithing_view_avatar_transfer_shape.p_item_taget_uid)
			{
				_popup_inven.ShowPopup(slot.p_item_info);
			}
			else
			{
				_smithing_view_avatar_transfer_shape.SelectMaterial(slot.p_item_info);
			}
		}        
        else
        {
            // The default action when no material rule applies.
            _popup_inven.ShowPopup(slot.p_item_info);            
        }      
    }
    
    /// <summary>
    /// Inventory update callback registered in Awake. It first reopens the detail popup with a
    /// fresh lookup of the uid it last showed, then refreshes the open operation's view. Alchemy,
    /// Trans_Artifact and None have no branch here, so for them only the popup is refreshed.
    /// </summary>
    private void UpdateViewCallback()
    {
		// 아이템 장착/장착해제로 갱신
        _popup_inven.ShowPopup(fcSingleton<fcPlayerInfo>.Instance.FindItem(_popup_inven.p_item_uid));
        if (_cur_smithing_view == eSmithingView.Reinforce)
        {            	
            // Each branch calls UpdateView on the view that ChangeSmithingView created for the
            // current mode.
            _smithing_view_reinforce.UpdateView();
        }
        else if (_cur_smithing_view == eSmithingView.Dismantle)
        {
            _smithing_view_dismantle.UpdateView();
        }
        else if (_cur_smithing_view == eSmithingView.Combination)
        {
            _smithing_view_combination.UpdateView();
        }
		else if (_cur_smithing_view == eSmithingView.ExchangeOption)
		{
			_smithing_view_exchange_option.UpdateView();
		}
		else if (_cur_smithing_view == eSmithingView.Reinforce_Artifact)
		{
			_smithing_view_artifact_reinforce.UpdateView();
		}
		else if (_cur_smithing_view == eSmithingView.RankUp_Artifact || _cur_smithing_view == eSmithingView.Combination_Artifact)
		{
			_smithing_view_artifact_rankup.UpdateView();
		}
		else if (_cur_smithing_view == eSmithingView.Dismantle_Artifact)
		{
			_smithing_view_artifact_dismantle.UpdateView();
		}
		else if (_cur_smithing_view == eSmithingView.Reinforce_Avatar)
		{
			_smithing_view_avatar_reinforce.UpdateView();
		}
		else if (_cur_smithing_view == eSmithingView.RankUp_Avatar)
		{
			_smithing_view_avatar_rankUp.UpdateView();
		}
		else if (_cur_smithing_view == eSmithingView.TransferOption_Avatar)
		{
			_smithing_view_avatar_transfer_option.UpdateView();
		}
		else if (_cur_smithing_view == eSmithingView.TransferShape_Avatar)
		{
			_smithing_view_avatar_transfer_shape.UpdateView();
		}
    }

    public void SelectReOption(fcItemInfo item, fcItemOption option)
    {
    }

    /// <summary>
    /// Updates the discount markers. For the equipment reinforce and artifact reinforce buttons, it
    /// asks fcEventManager whether the matching discount event is running, then sets both the
    /// section's event object and the EventMark child of that button to the result.
    /// </summary>
    void _SetEvent()
    {
        EventComposition event_comp = null;

        GameObject Object = null;
        bool bEventOn;

        Object = fcGameObject.FindChild(this.gameObject, "EquipEvent");
        GameObject EventMark = fcGameObject.FindChild(fcGameObject.FindChild(this.gameObject, _str_btn_reinforce), "EventMark");
        // event_comp is filled by reference, but only the returned flag is used, and the second
        // query reuses the same variable.
        bEventOn = fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.ReinforcementDiscount, ref event_comp);
        Object.SetActive(bEventOn);
        EventMark.SetActive(bEventOn);

        Object = fcGameObject.FindChild(this.gameObject, "ArtifactEvent");
        // The EventMark child is looked up under the artifact reinforce button, found by the same
        // name string that Awake registered.
        EventMark = fcGameObject.FindChild(fcGameObject.FindChild(this.gameObject, _str_btn_reinforce_artifact), "EventMark");
        bEventOn = fcSingleton<fcEventManager>.Instance.GetEvent(fcE_EVENT_REWARD_TYPE.ArtifactReinforcementDiscount, ref event_comp);
        Object.SetActive(bEventOn);
        EventMark.SetActive(bEventOn);
    }

    #endregion
}
