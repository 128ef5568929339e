/*
 * Graphics-quality options panel with three preset tabs (High, Normal, Low) and toggle groups for
 * base quality, resolution and frame rate, plus fog, uniform and sleep switches, all stored in the
 * user config's option info. Each toggle's change handler writes its own field, and the grouped
 * handlers then re-check whether the stored preset still matches. A preset tab writes a full set
 * of fields through Set_QualityMode, then _SetOption moves the toggles to match. UpdateQualityMode
 * lights the stored preset's tab with BTN_Tab2, or shows every tab as BTN_Tab3 once a checked
 * field drifts from that preset.
 */
using UnityEngine;

public class fcUIM_Option_GameQuality :fcUIPart 
{
	/// <summary>
	/// Preset tab buttons returned by the click registration; the highlight is drawn by their
	/// Background sprites below.
	/// </summary>
	private GameObject _go_quality_hi;
	private GameObject _go_quality_normal;
	private GameObject _go_quality_low;

	private UISprite _sprite_quality_hi;
	private UISprite _sprite_quality_normal;
	private UISprite _sprite_quality_low;

	/// <summary>
	/// Three-toggle groups: in each group the first, second and third toggle map to High, Normal
	/// and Low of fcE_GRAPHIC_QUALITY, both in the change handlers and in _SetOption.
	/// </summary>
	private UIToggle _toggle_hi;
	private UIToggle _toggle_normal;
	private UIToggle _toggle_low;

	private UIToggle _toggle_fullhd;
	private UIToggle _toggle_hd;
	private UIToggle _toggle_sd;

	private UIToggle _toggle_60;
	private UIToggle _toggle_30;
	private UIToggle _toggle_15;

	/// <summary>
	/// Independent on/off switches; fog is the only one of these that takes part in the preset
	/// check.
	/// </summary>
	private UIToggle _toggle_fog;
	private UIToggle _toggle_sleep;
	private UIToggle _toggle_uniform;

	/// <summary>
	/// Child names that also serve as the click identifiers compared in Event_Click.
	/// </summary>
	string _btn_quality_hi = "Btn_Quality_Hi";
	string _btn_quality_normal = "Btn_Quality_Normal";
	string _btn_quality_low = "Btn_Quality_Low";

	string _btn_tip = "Btn_Tip";
	
	void Awake() 
	{
		// Click registration comes first because the tab objects it returns are where the
		// Background sprites are looked up.
		_go_quality_hi = fcUIEventButton.EventClick (this.gameObject, _btn_quality_hi, fcE_SOUND_TYPE.Button);
		_go_quality_normal = fcUIEventButton.EventClick (this.gameObject, _btn_quality_normal, fcE_SOUND_TYPE.Button);
		_go_quality_low = fcUIEventButton.EventClick (this.gameObject, _btn_quality_low, fcE_SOUND_TYPE.Button);

		fcUIEventButton.EventClick (this.gameObject, _btn_tip, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent<UISprite> (_go_quality_hi, "Background", ref _sprite_quality_hi);
		fcGameObject.FindComponent<UISprite> (_go_quality_normal, "Background", ref _sprite_quality_normal);
		fcGameObject.FindComponent<UISprite> (_go_quality_low, "Background", ref _sprite_quality_low);

		// All three toggles of a group share one handler, so it runs whichever member changes and
		// reads all three to find the one that is on.
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_High", ref _toggle_hi).onChange.Add (new EventDelegate (Update_Quality_Base));
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_Normal", ref _toggle_normal).onChange.Add (new EventDelegate (Update_Quality_Base));
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_Low", ref _toggle_low).onChange.Add (new EventDelegate (Update_Quality_Base));

		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_FullHD", ref _toggle_fullhd).onChange.Add (new EventDelegate (Update_Quality_Resolution));
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_HD", ref _toggle_hd).onChange.Add (new EventDelegate (Update_Quality_Resolution));
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_SD", ref _toggle_sd).onChange.Add (new EventDelegate (Update_Quality_Resolution));

		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_60", ref _toggle_60).onChange.Add (new EventDelegate (Update_Quality_Frame));
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_30", ref _toggle_30).onChange.Add (new EventDelegate (Update_Quality_Frame));
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_15", ref _toggle_15).onChange.Add (new EventDelegate (Update_Quality_Frame));

		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_Fog", ref _toggle_fog).onChange.Add (new EventDelegate (Update_Quality_Fog));
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_Uniform", ref _toggle_uniform).onChange.Add (new EventDelegate (Update_Quality_Uniform));
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_Sleep", ref _toggle_sleep).onChange.Add(new EventDelegate (Update_Quality_Sleep));

		// Only the labels are filled here; toggle states are pushed from the config in ChangePart
		// and Set_QualityMode.
		ResetUILabel ();
	}
	
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, _btn_quality_hi, "GT_Option_Quality_High");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, _btn_quality_normal, "GT_Option_Quality_Normal");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, _btn_quality_low, "GT_Option_Quality_Low");

		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_Quality", "GT_Option_Quality");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_Resolution", "GT_Option_Quality_Resolution");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_FPS", "GT_Option_Quality_Frame");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_Fog", "GT_Option_Quality_Fog");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_Uniform", "GT_Option_Quality_Uniform");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_Sleep", "GT_Option_Quality_Sleep");

		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_High", "GT_Option_Quality_Base_High");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_Normal", "GT_Option_Quality_Base_Normal");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_Low", "GT_Option_Quality_Base_Low");

		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_FullHD", "GT_Option_Quality_FullHD");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_HD", "GT_Option_Quality_HD");
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_SD", "GT_Option_Quality_SD");

		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_60", "60", false);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_30", "30", false);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, "Toggle_15", "24", false);
	}


	public override void ClosePart()
	{
	}
	/// <summary>
	/// Called for this part with no other work than syncing every toggle to the current option
	/// info.
	/// </summary>
	public override void ChangePart()
	{
		_SetOption ();
	}

	/// <summary>
	/// Receives the child name of a button registered in Awake. A tab button applies a whole
	/// preset, and the tip button shows the display help text as a tooltip.
	/// </summary>
	void Event_Click( string strName )
	{
		if (strName == _btn_quality_hi) {
			Set_QualityMode(fcE_GRAPHIC_QUALITY_MODE.High);
		} else if (strName == _btn_quality_normal) {
			Set_QualityMode(fcE_GRAPHIC_QUALITY_MODE.Normal);
		} else if (strName == _btn_quality_low) {
			Set_QualityMode(fcE_GRAPHIC_QUALITY_MODE.Low);
		} else if (strName == _btn_tip) {
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip (fcSingleton<fcGameText>.Instance.GetText ("GT_Option_Display_Help"));
		}
	}

	/// <summary>
	/// If no toggle in the group reads true, the stored base quality keeps its old value, but the
	/// preset check still runs.
	/// </summary>
	void Update_Quality_Base()
	{
		if (_toggle_hi.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base = fcE_GRAPHIC_QUALITY.High;
		} else if (_toggle_normal.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base = fcE_GRAPHIC_QUALITY.Normal;
		} else if (_toggle_low.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base = fcE_GRAPHIC_QUALITY.Low;
		}

		UpdateQualityMode ();
	}

	/// <summary>
	/// FullHD, HD and SD store High, Normal and Low.
	/// </summary>
	void Update_Quality_Resolution()
	{
		if (_toggle_fullhd.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution = fcE_GRAPHIC_QUALITY.High;
		} else if (_toggle_hd.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution = fcE_GRAPHIC_QUALITY.Normal;
		} else if (_toggle_sd.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution = fcE_GRAPHIC_QUALITY.Low;
		}

		UpdateQualityMode ();
	}

	/// <summary>
	/// Toggle_60, Toggle_30 and Toggle_15 store High, Normal and Low.
	/// </summary>
	void Update_Quality_Frame()
	{
		if (_toggle_60.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame = fcE_GRAPHIC_QUALITY.High;
		} else if (_toggle_30.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame = fcE_GRAPHIC_QUALITY.Normal;
		} else if (_toggle_15.value) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame = fcE_GRAPHIC_QUALITY.Low;
		}

		UpdateQualityMode ();
	}

	/// <summary>
	/// Fog is part of the preset check, but this handler does not call UpdateQualityMode. The tab
	/// highlight is recomputed only on the next base, resolution, frame or preset change.
	/// </summary>
	void Update_Quality_Fog()
	{
		fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog = _toggle_fog.value;
	}

	/// <summary>
	/// Uniform is only stored. Check_QualityMode does not compare it, so changing it never clears
	/// the preset highlight.
	/// </summary>
	void Update_Quality_Uniform()
	{
		fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_uniform = _toggle_uniform.value;
	}

	/// <summary>
	/// Besides storing the flag, this applies it at once. When enabled, screen dimming follows the
	/// device setting; when disabled, the screen is kept awake with NeverSleep.
	/// </summary>
	void Update_Quality_Sleep()
	{
		fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep = _toggle_sleep.value;

		if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
		else
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}

	/// <summary>
	/// The stored preset is written only by Set_QualityMode and never by the individual toggles, so
	/// this compares that preset with the current fields. Example: with preset High, picking
	/// Toggle_30 stores frame Normal, Check_QualityMode fails and all three tabs turn BTN_Tab3.
	/// Picking Toggle_60 again lights the High tab back up.
	/// </summary>
	void UpdateQualityMode()
	{
		if (Check_QualityMode (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode) == false) {

			_sprite_quality_hi.spriteName = "BTN_Tab3";
			_sprite_quality_normal.spriteName = "BTN_Tab3";
			_sprite_quality_low.spriteName = "BTN_Tab3";

			return;
		}

		if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode == fcE_GRAPHIC_QUALITY_MODE.High) {
			_sprite_quality_hi.spriteName = "BTN_Tab2";
			_sprite_quality_normal.spriteName = "BTN_Tab3";
			_sprite_quality_low.spriteName = "BTN_Tab3";

		} else if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode == fcE_GRAPHIC_QUALITY_MODE.Normal) {
			_sprite_quality_hi.spriteName = "BTN_Tab3";
			_sprite_quality_normal.spriteName = "BTN_Tab2";
			_sprite_quality_low.spriteName = "BTN_Tab3";

		} else if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode == fcE_GRAPHIC_QUALITY_MODE.Low) {
			_sprite_quality_hi.spriteName = "BTN_Tab3";
			_sprite_quality_normal.spriteName = "BTN_Tab3";
			_sprite_quality_low.spriteName = "BTN_Tab2";
		}
	}

	/// <summary>
	/// Returns false at the first field that differs from the preset. High needs base, frame and
	/// resolution at High with fog on. Normal needs base and resolution at Normal, frame at High
	/// and fog off. Low needs all three at Low with fog off. Uniform and sleep are not examined,
	/// and a mode outside these three returns true.
	/// </summary>
	bool Check_QualityMode(fcE_GRAPHIC_QUALITY_MODE mode)
	{
		if (mode == fcE_GRAPHIC_QUALITY_MODE.High) {
			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base != fcE_GRAPHIC_QUALITY.High) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame != fcE_GRAPHIC_QUALITY.High) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution != fcE_GRAPHIC_QUALITY.High) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog == false) {
				return false;
			}
		} else if (mode == fcE_GRAPHIC_QUALITY_MODE.Normal) {
			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base != fcE_GRAPHIC_QUALITY.Normal) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame != fcE_GRAPHIC_QUALITY.High) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution != fcE_GRAPHIC_QUALITY.Normal) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog == true) {
				return false;
			}
		} else if (mode == fcE_GRAPHIC_QUALITY_MODE.Low) {
			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base != fcE_GRAPHIC_QUALITY.Low) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame != fcE_GRAPHIC_QUALITY.Low) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution != fcE_GRAPHIC_QUALITY.Low) {
				return false;
			}

			if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog == true) {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Writes the preset's full field set, including uniform (on only for Low), then refreshes the
	/// tabs. These values must stay in step with Check_QualityMode, or a freshly chosen preset
	/// would show no lit tab.
	/// </summary>
	void Set_QualityMode(fcE_GRAPHIC_QUALITY_MODE mode)
	{
		if (mode == fcE_GRAPHIC_QUALITY_MODE.High) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode = fcE_GRAPHIC_QUALITY_MODE.High;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base = fcE_GRAPHIC_QUALITY.High;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame = fcE_GRAPHIC_QUALITY.High;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution = fcE_GRAPHIC_QUALITY.High;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog = true;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_uniform = false;

			UpdateQualityMode();

		} else if (mode == fcE_GRAPHIC_QUALITY_MODE.Normal) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode = fcE_GRAPHIC_QUALITY_MODE.Normal;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base = fcE_GRAPHIC_QUALITY.Normal;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame = fcE_GRAPHIC_QUALITY.High;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution = fcE_GRAPHIC_QUALITY.Normal;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog = false;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_uniform = false;

			UpdateQualityMode();

		} else if (mode == fcE_GRAPHIC_QUALITY_MODE.Low) {
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode = fcE_GRAPHIC_QUALITY_MODE.Low;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base = fcE_GRAPHIC_QUALITY.Low;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame = fcE_GRAPHIC_QUALITY.Low;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution = fcE_GRAPHIC_QUALITY.Low;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog = false;
			fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_uniform = true;

			UpdateQualityMode();
		}

		// Runs after the fields are written so the toggles show the new preset. For a mode outside
		// the three branches nothing is written and the toggles simply re-sync.
		_SetOption ();
	}

	/// <summary>
	/// For each group this sets only the matching toggle on and sets none of the others off. A
	/// field value outside High, Normal and Low leaves that group as it is.
	/// </summary>
	void _SetOption()
	{
		// Base
		if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.High) {
			_toggle_hi.Set (true);
		} else if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.Normal) {
			_toggle_normal.Set (true);
		} else if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_base == fcE_GRAPHIC_QUALITY.Low) {
			_toggle_low.Set (true);
		}

		// Resolution
		if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution == fcE_GRAPHIC_QUALITY.High) {
			_toggle_fullhd.Set(true);
		} else if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution == fcE_GRAPHIC_QUALITY.Normal) {
			_toggle_hd.Set(true);
		} else if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_resolution == fcE_GRAPHIC_QUALITY.Low) {
			_toggle_sd.Set(true);
		}

		// Frame
		if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame == fcE_GRAPHIC_QUALITY.High) {
			_toggle_60.Set(true);
		} else if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame == fcE_GRAPHIC_QUALITY.Normal) {
			_toggle_30.Set(true);
		} else if(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_frame == fcE_GRAPHIC_QUALITY.Low) {
			_toggle_15.Set(true);
		}

		// Fog
		_toggle_fog.Set(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_fog);
		_toggle_uniform.Set(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_uniform);
		_toggle_sleep.Set(fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep);
	}
}
