// Error step codes for NetClose that show a warning; 0 would mean no error.
public enum fcE_NET_TEXT_TYPE
{
    eNTT_WARNING_MSG_BOX = 1,
}
