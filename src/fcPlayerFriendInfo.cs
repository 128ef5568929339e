/*
 * Holds two BuddyInfo dictionaries, one keyed by ulong and one by string.
 */
using System.Collections.Generic;

public class fcPlayerFriendInfo
{
    public Dictionary<ulong, BuddyInfo> _friend_list = new Dictionary<ulong, BuddyInfo>();
    public Dictionary<string, BuddyInfo> _receive_friend_list = new Dictionary<string, BuddyInfo>();
}
