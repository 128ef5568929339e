// Role event sent to the sign-in SDK by SetGameRole_JalvetixSDK when the connection ends.
public enum SMRoleEvent
{
    EndMonent = 4,
}
