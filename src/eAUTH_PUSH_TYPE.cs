// Push service sent with the device token to the auth web API.
public enum eAUTH_PUSH_TYPE
{
    BAIDU,
}
