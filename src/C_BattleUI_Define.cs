/*
 * Declares two enums: battle speed settings Stop through Slow10, and battle UI sides Right, Left
 * and Bottom.
 */
using UnityEngine;

#region Battle Game Speed
public enum fcE_BATTLE_SPEED_TYPE
{
    Stop,
	Init,
	Speed2,
    Slow10,
}
#endregion Battle Game Speed

#region Battle Game UIType
public enum fcE_BATTLE_UI_TYPE
{
    Right,
    Left,
    Bottom,
}
#endregion Battle Game Speed UIType
