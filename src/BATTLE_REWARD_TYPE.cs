/// <summary>
/// Three battle reward cases, END, RECONNECT and SKIP, valued 0 to 2.
/// </summary>
public enum BATTLE_REWARD_TYPE
{
	END,
	RECONNECT,
	SKIP,
}
