// Role event sent to the sign-in SDK by SetGameRole_JalvetixSDK; 3 is the level-up event.
public enum fcE_GAMEROLE_TYPE
{
    ENTER = 1,
    CREATEROLE = 2,
}
