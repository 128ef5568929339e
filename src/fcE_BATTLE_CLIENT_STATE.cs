/*
 * Declares battle client states, from Wait through loading stages to Battle.
 */
using UnityEngine;

#region Battle Client State
public enum fcE_BATTLE_CLIENT_STATE
{
    Wait,
    Load,
	ContinueLoad,
	LoadComplete,
    Battle,
}
#endregion Battle Client State
