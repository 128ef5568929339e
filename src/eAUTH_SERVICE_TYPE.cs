// Service id sent to the auth web API.
public enum eAUTH_SERVICE_TYPE
{
    VALRELIO_SERVICE,
}
