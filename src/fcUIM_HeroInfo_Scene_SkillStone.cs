/// <summary>
/// Runs the hero skill-stone page: four tab buttons (an All tab for the None value, then one per
/// stone type), a scroll list of the hero's skills, and notify markers on the tabs. Awake wires the
/// buttons and finds the widgets, so it must run before _ChangeScene or _SelectType touch them.
/// _UpdateStoneSlot reads each type's skills from the data tables, splits them with _SortSkillList
/// into grade-up-ready, owned and not-owned groups, and flattens them into _stone_list with null
/// padding cells for the scroll view. _selected_data_skill drives the next/previous navigation and
/// the grade-up and level-up requests, and the Update* methods refresh the list after changes. The
/// public static helpers compute grade progress, transcendence and notify state without needing an
/// instance.
/// </summary>
public class fcUIM_HeroInfo_Scene_SkillStone : fcUIScene
{
	private const string _btn_spare = "Btn_Spare";

	private const string _btn_angelstone_tip = "Btn_Angelston_Tip";

	private const string _btn_ranking = "Btn_Ranking";

	/// <summary>
	/// Hero level threshold: from this level upward, _IsSkillLevelUp never reports a level-up
	/// notification.
	/// </summary>
	public const int _notify_skill_level_up = 10;

	private fcUIM_HeroInfo_View_Base _base_view;

	private fcUIM_HeroInfo_View_SkillStone_ScrollView _sv;

	private fcUIScrollViewMove _stone_scroll_move;

	/// <summary>
	/// Selected tab; its int value also indexes the four per-tab arrays below.
	/// </summary>
	private fcE_ITEM_SKILLSTONE_TYPE _current_type;

	private fcUIM_HeroInfo_Scene_SkillPopup _skill_detail_popup;

	/// <summary>
	/// Skill that navigation and the grade/level-up requests act on; cleared whenever a tab is
	/// clicked.
	/// </summary>
	private fcDataInfoSkill _selected_data_skill;

	/// <summary>
	/// Per-tab arrays, indexed by the stone type cast to int and filled in Awake.
	/// </summary>
	private string[] _btn_names = new string[4];

	private UISprite[] _sprite_backgrounds = new UISprite[4];

	private UISprite[] _sprite_icons = new UISprite[4];

	private UILabel[] _label_names = new UILabel[4];

	private UnityEngine.GameObject[] _btn_notifys = new UnityEngine.GameObject[4];

	/// <summary>
	/// Flat list given to the scroll view; null entries are blank padding cells, which navigation
	/// steps over.
	/// </summary>
	private System.Collections.Generic.List<fcDataInfoSkill> _stone_list = new System.Collections.Generic.List<fcDataInfoSkill>();

	private UILabel _label_tatal_skill_point;

	public fcUIM_HeroInfo_Scene_SkillPopup p_skill_detail_popup
	{
		get
		{
			return this._skill_detail_popup;
		}
	}

	public fcDataInfoSkill p_selected_skill_data
	{
		get
		{
			return this._selected_data_skill;
		}
	}

	private void Awake()
	{
		UnityEngine.GameObject view_object = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(base.gameObject, "UIM_HeroInfo_View_Base");
		// Only the base view's component is kept; the skill list prefab's scroll view is found by
		// name below.
		this._base_view = view_object.GetComponent<fcUIM_HeroInfo_View_Base>();
		UnityEngine.GameObject center_view = fcGameObject.FindChild(base.gameObject, "Center_View");
		this._base_view.SetCenterPos(center_view);
		view_object = fcSingleton<fcUIManager>.Instance.ReplaceFiletoOBJ(base.gameObject, "UIM_HeroInfo_View_SkillList");
		fcUIEventButton.EventClick(base.gameObject, "Btn_Angelston_Tip", fcE_SOUND_TYPE.Button);
		fcGameObject.FindComponent<fcUIM_HeroInfo_View_SkillStone_ScrollView>(base.gameObject, "ScrollView_SkillList_New", ref this._sv, false);
		fcGameObject.FindComponent<fcUIScrollViewMove>(base.gameObject, "ScrollView_SkillList", ref this._stone_scroll_move, false);
		fcGameObject.FindComponent<UILabel>(base.gameObject, "Label_TotalSkillPoint", ref this._label_tatal_skill_point, false);
		// Each tab uses Btn_<type> and Label_<type>, except None, which maps to Btn_All and
		// Label_All.
		for (int i = 0; i < 4; i++)
		{
			fcE_ITEM_SKILLSTONE_TYPE stone_type = (fcE_ITEM_SKILLSTONE_TYPE)i;
			string btn_name = "Btn_" + stone_type.ToString();
			string label_name = "Label_" + stone_type.ToString();
			if (stone_type == fcE_ITEM_SKILLSTONE_TYPE.None)
			{
				label_name = "Label_All";
				btn_name = "Btn_All";
			}
			this._btn_names[i] = btn_name;
			UnityEngine.GameObject button = fcUIEventButton.EventClick(base.gameObject, this._btn_names[i], fcE_SOUND_TYPE.Button);
			fcGameObject.FindComponent<UISprite>(button, "Background", ref this._sprite_backgrounds[i], false);
			fcGameObject.FindComponent<UISprite>(button, "Icon", ref this._sprite_icons[i], false);
			fcGameObject.FindComponent<UILabel>(button, label_name, ref this._label_names[i], false);
			// Every tab button needs a Notify child; it starts hidden and _UpdateStoneSlot turns
			// it on.
			this._btn_notifys[i] = fcGameObject.FindChild(button, "Notify");
			this._btn_notifys[i].SetActive(false);
		}
		fcUIEventButton.EventClick(base.gameObject, "Btn_Spare", fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(base.gameObject, "Btn_Ranking", fcE_SOUND_TYPE.Button);
		this.ResetUILabel();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Tite", "GT_ITEM_BASEVIEW_SKILLSTONE", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_All", "GT_Hero_Info_View_Skill_Type_All", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Active", "GT_ITEM_SKILLSTONE_TYPE_Active", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Passive", "GT_ITEM_SKILLSTONE_TYPE_Passive", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Ultimate", "GT_ITEM_SKILLSTONE_TYPE_Ultimate", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(base.gameObject, "Btn_Spare", "GT_Spare_Skil_Deck_Save", true);
	}

	public override void _ChangeScene(int iPartType)
	{
		// Clears the UI manager's equip, inventory and base view references and refreshes the base
		// view's tab selection before this scene shows.
		fcSingleton<fcDataManager>.Instance.LoadRewardInfo();
		fcSingleton<fcUIManager>.Instance.p_equip_view = null;
		fcSingleton<fcUIManager>.Instance.p_inven_view = null;
		fcSingleton<fcUIManager>.Instance.p_base_view = null;
		this._base_view.UpdateSelect(1);
		this._base_view.SceneChange();
		fcE_UI_PART part = (fcE_UI_PART)iPartType;
		// Creates the detail popup, as part 43, the first time the DetailView part is requested;
		// later calls reuse it.
		if (part == fcE_UI_PART.DetailView && this._skill_detail_popup == null)
		{
			this._skill_detail_popup = this.AddPart<fcUIM_HeroInfo_Scene_SkillPopup>(43, "UIM_HeroInfo_View_SkillList_DescPopup");
		}
		// When the previous scene was this one (for example, returning from its own popup), the
		// list is not rebuilt, so order and scroll position stay.
		if (fcSingleton<fcUIManager>.Instance.p_history_scene != fcE_UI_TYPE.M_HeroInfo_SkillStone)
		{
			this._SelectType(this._current_type);
		}
	}

	public override bool OnBack()
	{
		// Back closes an open detail popup first; with none open, UI type 46 exits through the
		// base view; false leaves the back press to the caller.
		if (this._skill_detail_popup != null && this._skill_detail_popup.gameObject.activeSelf)
		{
			this._skill_detail_popup.OnBack();
			return true;
		}
		if (fcSingleton<fcUIManager>.Instance.m_iCurUIType == 46)
		{
			this._base_view.OnClick_Exit();
			return true;
		}
		return false;
	}

	public override void _CloseScene()
	{
		fcSingleton<fcUIManager>.Instance.p_equip_view = null;
		fcSingleton<fcUIManager>.Instance.p_inven_view = null;
		// Closing the scene also closes a popup that is still open.
		if (this._skill_detail_popup != null && this._skill_detail_popup.gameObject.activeSelf)
		{
			this._skill_detail_popup.OnBack();
		}
	}

	public void Event_Click(string event_name)
	{
		if (event_name == "Btn_Angelston_Tip")
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Angelstone", true), string.Empty);
		}
		else if (event_name == "Btn_Spare")
		{
			fcSingleton<fcUIManager>.Instance.p_spare_skill.Show(true, fcUIG_Spare_Skill.UIType.M_Save);
		}
		else if (event_name == "Btn_Ranking")
		{
			// Reserves the current scene and part so the ranking screen can come back here, then
			// opens rankings on the angel stone total.
			fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType, fcSingleton<fcUIManager>.Instance.m_iCurPart);
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Ranking, 0);
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.SelectRanking(fcE_RANKING_TYPE.AngelStonePointTotal);
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				// Tab buttons: the list is rebuilt, so the old selection is dropped, and the index
				// is the stone type.
				if (event_name == this._btn_names[i])
				{
					this._selected_data_skill = null;
					this._SelectType((fcE_ITEM_SKILLSTONE_TYPE)i);
				}
			}
		}
	}

	/// <summary>
	/// Grays every tab with BTN_Tab3, then marks the chosen one white with BTN_Tab2; icons are
	/// null-checked because a tab may lack one. Then it rebuilds the list with reset_position true.
	/// </summary>
	private void _SelectType(fcE_ITEM_SKILLSTONE_TYPE select_type)
	{
		this._current_type = select_type;
		for (int i = 0; i < 4; i++)
		{
			this._sprite_backgrounds[i].spriteName = "BTN_Tab3";
			this._label_names[i].color = UnityEngine.Color.gray;
			if (this._sprite_icons[i] != null)
			{
				this._sprite_icons[i].color = UnityEngine.Color.gray;
			}
		}
		int currentType = (int)this._current_type;
		this._sprite_backgrounds[currentType].spriteName = "BTN_Tab2";
		this._label_names[currentType].color = UnityEngine.Color.white;
		if (this._sprite_icons[currentType] != null)
		{
			this._sprite_icons[currentType].color = UnityEngine.Color.white;
		}
		this._UpdateStoneSlot(this._current_type, true);
	}

	/// <summary>
	/// Recomputes the notify markers for all three real types whatever tab is chosen, but merges
	/// only the lists of the chosen type (or all types for None). With reset_position false,
	/// _stone_list is not rebuilt; only markers and the point label change, so slots keep their
	/// place.
	/// </summary>
	private void _UpdateStoneSlot(fcE_ITEM_SKILLSTONE_TYPE select_type, bool reset_position)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		System.Collections.Generic.List<fcDataInfoSkill> not_owned_list = new System.Collections.Generic.List<fcDataInfoSkill>();
		System.Collections.Generic.List<fcSkill> owned_skills = new System.Collections.Generic.List<fcSkill>();
		System.Collections.Generic.List<fcDataInfoSkill> grade_up_list = new System.Collections.Generic.List<fcDataInfoSkill>();
		bool[] level_up_flags = new bool[4];
		for (int i = 0; i < level_up_flags.Length; i++)
		{
			level_up_flags[i] = false;
		}
		foreach (UnityEngine.GameObject notify in this._btn_notifys)
		{
			notify.SetActive(false);
		}
		// The None value is skipped here; it stands for the All tab and has no list of its own.
		for (int j = 0; j < 4; j++)
		{
			fcE_ITEM_SKILLSTONE_TYPE stone_type = (fcE_ITEM_SKILLSTONE_TYPE)j;
			if (stone_type != fcE_ITEM_SKILLSTONE_TYPE.None)
			{
				System.Collections.Generic.List<fcDataInfoSkill> type_not_owned_list = new System.Collections.Generic.List<fcDataInfoSkill>();
				System.Collections.Generic.List<fcSkill> type_owned_skills = new System.Collections.Generic.List<fcSkill>();
				System.Collections.Generic.List<fcDataInfoSkill> type_grade_up_list = new System.Collections.Generic.List<fcDataInfoSkill>();
				System.Collections.Generic.List<fcDataInfoSkill> stone_list = fcSingleton<fcDataManager>.Instance._other_data.GetSkillstoneTypeList(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, stone_type);
				fcUIM_HeroInfo_Scene_SkillStone._SortSkillList(stone_list, type_not_owned_list, type_owned_skills, type_grade_up_list);
				if (fcUIM_HeroInfo_Scene_SkillStone._IsSkillLevelUp(stone_list))
				{
					level_up_flags[j] = true;
					this._btn_notifys[(int)stone_type].SetActive(true);
					// A level-up also lights marker 0, the All tab.
					this._btn_notifys[0].SetActive(true);
				}
				if (type_grade_up_list.Count > 0)
				{
					this._btn_notifys[0].SetActive(true);
					foreach (fcDataInfoSkill grade_up_skill in type_grade_up_list)
					{
						// Each grade-up-ready skill lights the marker of its own type's tab.
						this._btn_notifys[(int)grade_up_skill._item_skillstone_type].SetActive(true);
					}
				}
				if (select_type == fcE_ITEM_SKILLSTONE_TYPE.None || select_type == stone_type)
				{
					not_owned_list.AddRange(type_not_owned_list);
					owned_skills.AddRange(type_owned_skills);
					grade_up_list.AddRange(type_grade_up_list);
				}
			}
		}
		if (reset_position)
		{
			// Final order: grade-up-ready, then graded owned, then padding, then ungraded owned,
			// then not-owned sorted by type.
			owned_skills.Sort(new System.Comparison<fcSkill>(fcUIM_HeroInfo_Scene_SkillStone.AngelStoneSort));
			grade_up_list.Sort(delegate(fcDataInfoSkill x, fcDataInfoSkill y)
			{
				fcSkill x_skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(x._key);
				fcSkill y_skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(y._key);
				// Grade-up-ready skills still at grade 0 (the first grade-up) come before graded
				// ones; ties fall back to AngelStoneSort.
				if (x_skill.p_skill_grade == 0 && y_skill.p_skill_grade != 0)
				{
					return -1;
				}
				if (y_skill.p_skill_grade == 0 && x_skill.p_skill_grade != 0)
				{
					return 1;
				}
				return fcUIM_HeroInfo_Scene_SkillStone.AngelStoneSort(x_skill, y_skill);
			});
			not_owned_list.Sort((fcDataInfoSkill x, fcDataInfoSkill y) => x._item_skillstone_type.CompareTo(y._item_skillstone_type));
			this._stone_list.Clear();
			this._stone_list.AddRange(grade_up_list);
			System.Collections.Generic.List<fcDataInfoSkill> graded_list = new System.Collections.Generic.List<fcDataInfoSkill>();
			System.Collections.Generic.List<fcDataInfoSkill> ungraded_list = new System.Collections.Generic.List<fcDataInfoSkill>();
			foreach (fcSkill skill in owned_skills)
			{
				if (skill.p_skill_grade > 0)
				{
					graded_list.Add(skill.p_data_skill);
				}
				else
				{
					ungraded_list.Add(skill.p_data_skill);
				}
			}
			this._stone_list.AddRange(graded_list);
			// Ends the graded block on a full row of 3 and adds one blank row before the
			// ungraded/not-owned block. Example: 7 entries leave remainder 1, so 2 nulls make 9,
			// then 3 more make 12; with 6 entries only the 3-null row is added.
			if (ungraded_list.Count > 0 || not_owned_list.Count > 0)
			{
				int column_count = 3;
				int remainder = this._stone_list.Count % column_count;
				if (remainder != 0)
				{
					int pad_count = column_count - remainder;
					for (int k = 0; k < pad_count; k++)
					{
						this._stone_list.Add(null);
					}
				}
				for (int l = 0; l < column_count; l++)
				{
					this._stone_list.Add(null);
				}
			}
			this._stone_list.AddRange(ungraded_list);
			this._stone_list.AddRange(not_owned_list);
			this._sv.Init(this._stone_list);
		}
		// The label is written only when the total battle point is above 0; otherwise it keeps its
		// previous text.
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetAllSkillBattlePoint() > 0)
		{
			this._label_tatal_skill_point.text = fcSingleton<fcGameText>.Instance.GetText("GT_Skill_Battle_Point", true) + ": " + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetAllSkillBattlePoint();
		}
	}

	/// <summary>
	/// Appends to the three output lists without clearing them. An unowned skill goes to skill_list
	/// only if p_is_drop_show. An owned skill whose points cover the next grade (and the next grade
	/// is within _max_skill_grade) is grade-up-ready when that grade is 6 or below, or above 6 only
	/// if IsSkillTranscendence holds; any other owned skill goes to find_skill_list.
	/// </summary>
	private static void _SortSkillList(System.Collections.Generic.List<fcDataInfoSkill> stone_list, System.Collections.Generic.List<fcDataInfoSkill> skill_list, System.Collections.Generic.List<fcSkill> find_skill_list, System.Collections.Generic.List<fcDataInfoSkill> grade_up_skill_list)
	{
		foreach (fcDataInfoSkill data_skill in stone_list)
		{
			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(data_skill._key);
			if (skill != null)
			{
				int next_point = 0;
				int next_grade = 1;
				// For a grade-0 skill this yields next_grade 1 and the grade-1 cost.
				fcUIM_HeroInfo_Scene_SkillStone.GetSkillGradeNextPoint(skill, skill.p_data_skill, out next_point, out next_grade);
				if (next_grade <= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade && skill.p_skill_point >= next_point)
				{
					if (next_grade <= 6)
					{
						grade_up_skill_list.Add(data_skill);
						continue;
					}
					if (fcUIM_HeroInfo_Scene_SkillStone.IsSkillTranscendence(next_grade, data_skill._item_skillstone_type))
					{
						grade_up_skill_list.Add(data_skill);
						continue;
					}
				}
				find_skill_list.Add(skill);
			}
			else if (data_skill.p_is_drop_show)
			{
				skill_list.Add(data_skill);
			}
		}
	}

	/// <summary>
	/// Each widget is optional; null widgets are skipped. The type icon sprite name is built from
	/// the stone type's name.
	/// </summary>
	public static void SetSkillBaseInfo(UITexture icon_texture, UISprite type_icon, UILabel skill_name, fcSkill skill, fcDataInfoSkill data_skill)
	{
		if (icon_texture != null)
		{
			fcSingleton<fcUIManager>.Instance.CreateTexture(icon_texture, data_skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		}
		if (type_icon != null)
		{
			type_icon.spriteName = "Icon_SkillSton" + data_skill._item_skillstone_type.ToString();
		}
		if (skill_name != null)
		{
			skill_name.text = data_skill.GetEmoticonName();
		}
	}

	/// <summary>
	/// Load callback: param must be a KeyValuePair of target texture and create option; the result
	/// is dropped if the texture is gone or inactive in the hierarchy.
	/// </summary>
	private static void _CompleteLoad(string strUpperName, UnityEngine.Object load_data, object param)
	{
		System.Collections.Generic.KeyValuePair<UITexture, fcE_CREATE_TEXTRUE_OPETION> texture_param = (System.Collections.Generic.KeyValuePair<UITexture, fcE_CREATE_TEXTRUE_OPETION>)param;
		if (texture_param.Key == null || !texture_param.Key.gameObject.activeInHierarchy)
		{
			return;
		}
		fcSingleton<fcUIManager>.Instance.CreateTexture(texture_param.Key, load_data.name, texture_param.Value);
	}

	/// <summary>
	/// Returns the grade progress ratio skill_point / next_point, e.g. 30 points against a cost of
	/// 50 gives 0.6 and the label "30/50". At max grade next_point is 0, so the ratio is 1 and the
	/// label shows only the points. The ratio is not clamped, so it can exceed 1.
	/// </summary>
	public static float SetSkillMyInfo(UISprite grade_icon, UILabel level_text, UISlider progress, UILabel reinforce, UILabel transcendence, fcSkill skill, fcDataInfoSkill data_skill)
	{
		int skill_point = 0;
		if (skill != null && skill.p_skill_grade > 0)
		{
			if (level_text != null)
			{
				level_text.text = "Lv." + skill.p_skill_level.ToString();
			}
			if (grade_icon != null)
			{
				grade_icon.gameObject.SetActive(true);
				// Grades above 6 share the Grade7 sprite, and the transcendence label shows the
				// grade minus 6, e.g. grade 8 shows "2".
				if (skill.p_skill_grade > 6)
				{
					grade_icon.spriteName = "Grade7";
					if (transcendence != null)
					{
						transcendence.text = (skill.p_skill_grade - 6).ToString();
					}
				}
				else
				{
					grade_icon.spriteName = "Grade" + skill.p_skill_grade.ToString();
					if (transcendence != null)
					{
						transcendence.text = string.Empty;
					}
				}
				grade_icon.MakePixelPerfect();
			}
			skill_point = skill.p_skill_point;
		}
		else
		{
			// Unowned or grade-0 skills show the not-exist text and hide the grade icon; a grade-0
			// owned skill still reports its points.
			if (level_text != null)
			{
				level_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Not_Exist", true);
			}
			if (grade_icon != null)
			{
				grade_icon.gameObject.SetActive(false);
			}
			if (skill != null)
			{
				skill_point = skill.p_skill_point;
			}
		}
		int next_point = 0;
		int next_grade = 1;
		fcUIM_HeroInfo_Scene_SkillStone.GetSkillGradeNextPoint(skill, data_skill, out next_point, out next_grade);
		float ratio = 1f;
		if (next_point > 0)
		{
			ratio = (float)skill_point / (float)next_point;
		}
		if (progress != null)
		{
			UILabel value_label = null;
			fcGameObject.FindComponent<UILabel>(progress.gameObject, "ValueLabel", ref value_label, false);
			if (value_label != null)
			{
				string value_text = skill_point.ToString();
				if (next_point > 0)
				{
					value_text = value_text + "/" + next_point.ToString();
				}
				value_label.text = value_text;
			}
			progress.value = ratio;
			UISprite foreground = null;
			fcGameObject.FindComponent<UISprite>(progress.gameObject, "Foreground", ref foreground, false);
			if (foreground != null)
			{
				UnityEngine.Color color = foreground.color;
				// Bar color follows the stone type; None keeps the sprite's current color.
				switch (data_skill._item_skillstone_type)
				{
				case fcE_ITEM_SKILLSTONE_TYPE.Active:
					color = new UnityEngine.Color(1f, 0.184313f, 0f);
					break;
				case fcE_ITEM_SKILLSTONE_TYPE.Passive:
					color = new UnityEngine.Color(0f, 1f, 0.168627f);
					break;
				case fcE_ITEM_SKILLSTONE_TYPE.Ultimate:
					color = new UnityEngine.Color(0.760784f, 0.207843f, 1f);
					break;
				}
				foreground.color = color;
			}
		}
		if (reinforce != null)
		{
			reinforce.text = string.Empty;
			if (skill != null && skill.p_reinforce_level > 0)
			{
				reinforce.text = "+" + skill.p_reinforce_level.ToString();
			}
		}
		return ratio;
	}

	/// <summary>
	/// Refreshes the changed slot in place and the markers without reordering the list, then the
	/// popup and the base view's notify.
	/// </summary>
	public void UpdateAngelStoneGradeUp(fcDataInfoSkill data_skill)
	{
		this._sv.UpdateInfo(data_skill);
		this._UpdateStoneSlot(this._current_type, false);
		if (this._skill_detail_popup != null)
		{
			this._skill_detail_popup.ChangePart();
		}
		if (this._base_view != null)
		{
			this._base_view.Check_Notify();
		}
	}

	public void SelectedSkillData(fcDataInfoSkill data_skill)
	{
		this._selected_data_skill = data_skill;
	}

	/// <summary>
	/// A null or grade-0 skill gives next_grade 1 and the grade-1 cost. Otherwise next_grade is
	/// grade + 1, with its cost only when within _max_skill_grade, else next_point stays 0.
	/// Example: grade 3 with max 10 gives grade 4 and cost(4). next_grade is returned even above
	/// the max, and _SortSkillList checks it.
	/// </summary>
	public static void GetSkillGradeNextPoint(fcSkill skill, fcDataInfoSkill data_skill, out int next_point, out int next_grade)
	{
		next_grade = 1;
		next_point = 0;
		if (skill == null || skill.p_skill_grade == 0)
		{
			next_point = fcSingleton<fcDataManager>.Instance._other_data.GetSkillGradeUpgradeSkillstoneCost(1);
		}
		else
		{
			next_grade = skill.p_skill_grade + 1;
			if (next_grade <= fcSingleton<fcDataManager>.Instance._other_data._max_skill_grade)
			{
				next_point = fcSingleton<fcDataManager>.Instance._other_data.GetSkillGradeUpgradeSkillstoneCost(next_grade);
			}
		}
	}

	public void ResetMarkerStoneSlot()
	{
		this._sv.ResetSelect();
	}

	/// <summary>
	/// Only below the threshold level: true when any owned skill with grade above 0 has a level
	/// below the hero's level.
	/// </summary>
	private static bool _IsSkillLevelUp(System.Collections.Generic.List<fcDataInfoSkill> stone_list)
	{
		if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level >= fcUIM_HeroInfo_Scene_SkillStone._notify_skill_level_up)
		{
			return false;
		}
		for (int i = 0; i < stone_list.Count; i++)
		{
			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(stone_list[i]._key);
			if (skill != null)
			{
				if (skill.p_skill_grade > 0 && skill.p_skill_level < fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Applies the same tests as the tab markers without touching the UI: true on the first type
	/// with a level-up, otherwise when any type has a grade-up-ready skill. The lists accumulate
	/// across types.
	/// </summary>
	public static bool IsSkillNotify()
	{
		System.Collections.Generic.List<fcDataInfoSkill> skill_list = new System.Collections.Generic.List<fcDataInfoSkill>();
		System.Collections.Generic.List<fcSkill> find_skill_list = new System.Collections.Generic.List<fcSkill>();
		System.Collections.Generic.List<fcDataInfoSkill> grade_up_list = new System.Collections.Generic.List<fcDataInfoSkill>();
		for (int i = 0; i < 4; i++)
		{
			fcE_ITEM_SKILLSTONE_TYPE stone_type = (fcE_ITEM_SKILLSTONE_TYPE)i;
			if (stone_type != fcE_ITEM_SKILLSTONE_TYPE.None)
			{
				System.Collections.Generic.List<fcDataInfoSkill> stone_list = fcSingleton<fcDataManager>.Instance._other_data.GetSkillstoneTypeList(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, stone_type);
				fcUIM_HeroInfo_Scene_SkillStone._SortSkillList(stone_list, skill_list, find_skill_list, grade_up_list);
				if (fcUIM_HeroInfo_Scene_SkillStone._IsSkillLevelUp(stone_list))
				{
					return true;
				}
			}
		}
		return grade_up_list.Count > 0;
	}

	/// <summary>
	/// Simulates a click on the scroll view child at index; a missing child is ignored.
	/// </summary>
	public void SelectStoneSlot(int index)
	{
		if (index < 0 || index > this._stone_list.Count)
		{
			return;
		}
		fcUIM_HeroInfo_StoneSlot_New child = this._sv.GetChild<fcUIM_HeroInfo_StoneSlot_New>(index);
		if (child != null)
		{
			child.OnClick();
		}
	}

	/// <summary>
	/// Returns the index of the first child whose skill has a grade above 0, or -1.
	/// </summary>
	public int GetUseableStoneSlotIndex()
	{
		for (int i = 0; i < this._stone_list.Count; i++)
		{
			fcUIM_HeroInfo_StoneSlot_New child = this._sv.GetChild<fcUIM_HeroInfo_StoneSlot_New>(i);
			if (child != null && child.p_skill.p_skill_grade > 0)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// With nothing selected the index is -1, so this is true whenever the list is non-empty, and
	/// NextStoneSlot starts at 0.
	/// </summary>
	public bool IsNextStoneSlot()
	{
		int index = this._GetCurrentSlotIndex();
		return index + 1 >= 0 && index + 1 < this._stone_list.Count;
	}

	public void NextStoneSlot()
	{
		int index = this._GetCurrentSlotIndex();
		if (index + 1 < 0 || index + 1 >= this._stone_list.Count)
		{
			return;
		}
		// Steps forward over null padding cells.
		do
		{
			index++;
		}
		while (this._stone_list[index] == null && index < this._stone_list.Count);
		this._selected_data_skill = this._stone_list[index];
		this._MoveStoneSlot(this._selected_data_skill, false);
	}

	/// <summary>
	/// With nothing selected (index -1) this is false.
	/// </summary>
	public bool IsPrevStoneSlot()
	{
		int index = this._GetCurrentSlotIndex();
		return index - 1 >= 0 && index - 1 < this._stone_list.Count;
	}

	public void PrevStoneSlot()
	{
		int index = this._GetCurrentSlotIndex();
		if (index - 1 < 0 || index - 1 >= this._stone_list.Count)
		{
			return;
		}
		// Steps back over null padding cells, stopping at index 0.
		do
		{
			index--;
		}
		while (this._stone_list[index] == null && index > 0);
		this._selected_data_skill = this._stone_list[index];
		this._MoveStoneSlot(this._selected_data_skill, true);
	}

	private int _GetSlotItemIndex(fcDataInfoSkill data_skill)
	{
		return this._sv.GetSlotIndex(data_skill);
	}

	/// <summary>
	/// The scroll view maps the data to its own slot index, scrolls there, then clicks that slot.
	/// </summary>
	private void _MoveStoneSlot(fcDataInfoSkill data_skill, bool is_up)
	{
		if (data_skill == null)
		{
			return;
		}
		int slotItemIndex = this._GetSlotItemIndex(data_skill);
		this._sv.Move(slotItemIndex);
		this.SelectStoneSlot(slotItemIndex);
	}

	/// <summary>
	/// Matches by _key, skipping padding nulls; -1 when the list is empty, nothing is selected, or
	/// no entry matches.
	/// </summary>
	private int _GetCurrentSlotIndex()
	{
		if (this._stone_list.Count == 0 || this._selected_data_skill == null)
		{
			return -1;
		}
		for (int i = 0; i < this._stone_list.Count; i++)
		{
			fcDataInfoSkill data_skill = this._stone_list[i];
			if (data_skill != null)
			{
				if (data_skill._key == this._selected_data_skill._key)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Sends no request when nothing is selected; the selected skill's key is the request target.
	/// </summary>
	public void ExecutionGradeUp()
	{
		if (this._selected_data_skill == null)
		{
			return;
		}
		fcSingleton<fcNetManager>.Instance.m_packetHandler_AngelStone.Packet_AngelStoneGradeUpReq(this._selected_data_skill._key);
	}

	public void ExecutionLevelUp()
	{
		if (this._selected_data_skill == null)
		{
			return;
		}
		// Requests a level-up of one level for the selected skill.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_AngelStone.Packet_AngelStoneLevelUpReq(this._selected_data_skill._key, 1);
	}

	/// <summary>
	/// Orders skills by level, grade, reinforce level and skill point, each descending, then by
	/// name ascending. Example: two level-5 skills at grades 3 and 2 sort grade 3 first.
	/// </summary>
	public static int AngelStoneSort(fcSkill x, fcSkill y)
	{
		int level_compare = y.p_skill_level.CompareTo(x.p_skill_level);
		if (level_compare != 0)
		{
			return level_compare;
		}
		int grade_compare = y.p_skill_grade.CompareTo(x.p_skill_grade);
		if (grade_compare != 0)
		{
			return grade_compare;
		}
		int reinforce_compare = y.p_reinforce_level.CompareTo(x.p_reinforce_level);
		if (reinforce_compare != 0)
		{
			return reinforce_compare;
		}
		int point_compare = y.p_skill_point.CompareTo(x.p_skill_point);
		if (point_compare != 0)
		{
			return point_compare;
		}
		return x.p_data_skill.p_name.CompareTo(y.p_data_skill.p_name);
	}

	public void UpdateSkillLevelUp(fcDataInfoSkill skill_data)
	{
		this._sv.UpdateInfo(skill_data);
		// Re-selects the updated skill so navigation continues from it.
		this.SelectedSkillData(skill_data);
		if (this._skill_detail_popup != null)
		{
			this._skill_detail_popup.ChangePart();
		}
		this._UpdateStoneSlot(this._current_type, false);
	}

	public void ClosePopup()
	{
		// When the previous screen was this scene's popup part 43, returns to part 42.
		if (fcSingleton<fcUIManager>.Instance.p_history_scene == fcE_UI_TYPE.M_HeroInfo_SkillStone && fcSingleton<fcUIManager>.Instance.p_history_part == 43)
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_HeroInfo_SkillStone, 42);
		}
	}

	/// <summary>
	/// Refreshes the slot and markers in place and the popup's reinforce display.
	/// </summary>
	public void UpdateReinforceInfo(fcDataInfoSkill data_skill)
	{
		this._sv.UpdateInfo(data_skill);
		this._UpdateStoneSlot(this._current_type, false);
		if (this._skill_detail_popup != null)
		{
			this._skill_detail_popup.UpdateReinforceInfo();
		}
	}

	/// <summary>
	/// Grades up to 6 need no material, so this returns false for them. Above 6, it is false if
	/// either table lookup fails; otherwise true when the player holds at least the material cost
	/// of that type's transcendence item, e.g. cost 5 with 5 held gives true.
	/// </summary>
	public static bool IsSkillTranscendence(int check_grade, fcE_ITEM_SKILLSTONE_TYPE skill_stone_type)
	{
		if (check_grade <= 6)
		{
			return false;
		}
		int material_cost = 0;
		if (!fcSingleton<fcDataManager>.Instance._other_data.GetSkillGradeUpgradeMaterialCost(check_grade, ref material_cost))
		{
			return false;
		}
		int material_key = 0;
		if (!fcSingleton<fcDataManager>.Instance._other_data.GetSkillTranscendenceMaterial(skill_stone_type, ref material_key))
		{
			return false;
		}
		int item_count = fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(material_key);
		return item_count >= material_cost;
	}
}
