// Account link provider sent to the auth web API.
public enum eAUTH_AUTHENTICATION_TYPE
{
    GOOGLE,
}
