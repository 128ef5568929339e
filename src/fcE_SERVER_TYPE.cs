// Server kind sent in AuthorizeReq.tmp1 and CheckCredentialsAck.server_type.
public enum fcE_SERVER_TYPE
{
    Loadbalance,
    Game,
    Community,
    Chat,
}
