/*
 * Holds user option values with their defaults: mute and volumes, graphics quality settings,
 * language, and flags for which messages and alarms are shown. It has no methods; the public
 * fields are read and written directly.
 */
using UnityEngine;

public class fcUIM_Option_Info
{
	// Sound Option
	public bool				_sound_mute										= false;
	public float			_background_sound											= 0.3f;
	public float			_effect_sound												= 0.5f;

	// Graphic Option
	public int				_screen_max_height											= Screen.currentResolution.height;
	public bool				_hide_helmet												= false;
	public fcE_GRAPHIC_QUALITY_MODE _game_quality_mode = fcE_GRAPHIC_QUALITY_MODE.High;
	public fcE_GRAPHIC_QUALITY _game_quality_base = fcE_GRAPHIC_QUALITY.High;
	public fcE_GRAPHIC_QUALITY _game_quality_frame = fcE_GRAPHIC_QUALITY.High;
	public fcE_GRAPHIC_QUALITY _game_quality_resolution = fcE_GRAPHIC_QUALITY.High;
	public bool _game_quality_use_fog = true;

	// Ohter Option
	public fcE_LANGUAGE_TYPE _language = minoNiaerviceType.LANGUAGE_TYPE;
	public bool				_game_quality_use_sleep                   = false;
	public bool				_game_quality_use_uniform                 = false;

	// 메세지 
	public bool						_use_message_stock							= true;
	public bool						_use_message_stamina_normal					= true;
	public bool						_use_message_stamina_endless_deungeon		= false;
	public bool						_use_message_freebox						= true;
	public bool						_use_message_rankingmatch_cooltime			= true;
	public bool				_battle_end_alarm             = false;
	public bool				_show_drag_object             = false;
}
