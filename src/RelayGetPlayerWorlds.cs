/*
 * Fetches the worlds where an account has a player and stores each world number with its player
 * name in PlayerWorlds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RelayGetPlayerWorlds : WebApiValrelioRelay 
{
    public class PlayerWorld {
        public PlayerWorld(Int16 worldNo, string playerName) {
            WorldNo = worldNo;
            PlayerName = playerName;
        }

        public Int16 WorldNo { get; private set; }
        public string PlayerName { get; private set; }
    }
    
    public List<PlayerWorld> PlayerWorlds = new List<PlayerWorld>();
    
	public RelayGetPlayerWorlds (Int64 account_no) : base(WebApiPacket.MethodType.GET, string.Format("/api/v1/angelstone/account/accounts/{0}/worlds", account_no)) {
	}
	
	public override void Deserialize (Dictionary<string, object> data)
	{
        // Indexing throws when player_worlds is absent, and each item must be a string-keyed map
        // or the cast throws.
        List<object> lstObject = (List<object>)data["player_worlds"];
        foreach (object obj in lstObject) {
            Dictionary<string, object> dictTemp = (Dictionary<string, object>)obj;
            // A world number outside the Int16 range, such as 40000, throws OverflowException,
            // while a null player_name becomes an empty string.
            Int16 worldNo = Convert.ToInt16(dictTemp["world_no"]);
            string playerName = Convert.ToString(dictTemp["player_name"]);
            PlayerWorlds.Add(new PlayerWorld(worldNo, playerName));
        }
	}
}
