// Error step for NetClose; NONE closes without an error message.
public enum fcE_NETCLOSE_TYPE
{
    NONE,
}
