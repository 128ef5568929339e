// Block kind in the auth web API answer; 0 is no block.
public enum eBLOCK_TYPE
{
    TYPE_CHAT = 1,
    TYPE_ACCOUNT,
}
