/*
 * Pairs a map key with a mode, both set by the constructor.
 */
using UnityEngine; 

public class fcInviteInfo
{
    public int map_key;
    public int mode;

    public fcInviteInfo(int k, int m)
    {
        map_key = k;
        mode = m;
    }
}
