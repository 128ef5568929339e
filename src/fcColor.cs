/*
 * Holds shared UI colors as static values: bracketed hex tags that can be placed in front of text,
 * and Color values for uGUI components.
 */
using UnityEngine;

//------------------------------------------------------------
// fcColor
//
// color monitor
//------------------------------------------------------------
public class fcColor
{
	//	UI color
	public static string _team_our          = "[1dccff]";
	public static string _team_enemy        = "[f44d4a]";
	public static string _system_message    = "[ddc68c]";
	public static string _mission           = "[ffffff]";
	public static string _guild             = "[ffb739]";
	public static string _notice            = "[ffd966]";
	public static string _my_color          = "[ffbf00]";

	
	//	ui's ugui color
	public static Color _color_system_message= new Color( 0.86f, 0.77f, 0.54f);
	/// <summary>
	/// The three-argument Color constructor sets alpha to 1, so these colors are opaque; being
	/// static and not readonly, any code may reassign them.
	/// </summary>
	public static Color _color_Battle_message = new Color(1.0f,0.1f,0.1f);
	public static Color _GM_message = new Color(1.0f,0.85f,0.4f);
	public static Color _color_our          = new Color( 0.11f, 0.80f, 1.00f);
	public static Color _color_enemy        = new Color( 0.95f, 0.30f, 0.29f);

}
