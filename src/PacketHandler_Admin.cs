/*
 * Turns admin commands into request packets for the server. The base fcPacketHandler registers
 * every instance with fcNetManager in its constructor, so creating an fcPacketHandler_Admin, or
 * any other subclass, is enough to register it. Its FindPaketMessage returns null. Packet_AdminReq
 * copies up to four integer parameters into the byte, short, int and long fields of an
 * fcPacket_AdminCommandReq, choosing the fields per command. It sends the serialized packet only
 * for commands its switch lists.
 */
using UnityEngine;

public class fcPacketHandler
{
    /// <summary>
    /// Subclass constructors call this implicitly before their own bodies, so every handler object
    /// is registered as it is built.
    /// </summary>
    public fcPacketHandler()
    {
        fcNetManager.AddHandler(this);
    }

    /// <summary>
    /// Overrides return a new message object for the packet types they list and null for any other
    /// type; this default lists none.
    /// </summary>
    public virtual fcGameMessage FindPaketMessage(fcPacketType eType)
    {
        return null;
    }
}

public class fcPacketHandler_Admin : fcPacketHandler
{
    public fcPacketHandler_Admin()
    {
    }

    /// <summary>
    /// The meaning of param1 to param4 depends on admin_type. Parameters a command does not use are
    /// ignored, and the defaults of 0 fill any left out.
    /// </summary>
    public void Packet_AdminReq(fcE_ADMIN_COMMAND admin_type, int param1 = 0, int param2 = 0, int param3 = 0, int param4 = 0)
    {
        // Stays false for any command the switch does not list, so such commands reach default and
        // nothing is sent.
        bool can_send = false;
        fcPacket_AdminCommandReq req = new fcPacket_AdminCommandReq();
        // The enum is narrowed to a byte, so only its low eight bits are sent.
        req.adminType = (byte)admin_type;

        switch (admin_type)
        {
            case fcE_ADMIN_COMMAND.kill:
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.item:
                req.value_int32 = param1;
                req.value_int64 = param2;
                // A zero or negative count is raised to one: param2 = 0 or -5 sends value_int64 =
                // 1, while param2 = 3 sends 3.
                if (req.value_int64 <= 0)
                {
                    req.value_int64 = 1;
                }
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.speed:
                req.value_int32 = param1;
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.plevel:
                // Casting to short keeps the low 16 bits, so param1 = 40000 is sent as -25536.
                req.value_int16 = (short)param1;
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.hlevel:
                req.value_int16 = (short)param1;
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.carat:
            case fcE_ADMIN_COMMAND.gold:
                req.value_int32 = param1;
                req.value_int64 = param2;
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.stamina:
                // The byte cast keeps the low eight bits: param1 = 300 is sent as 44, and -1 as
                // 255.
                req.value_int8 = (byte)param1;
                req.value_int16 = (short)param2;
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.present:
                req.value_int8 = (byte)param1; 
                // param1 serves twice here: it is sent as a byte and also read as the reward type
                // that picks the branch below.
                fcE_REWARD_TYPE reward_type = (fcE_REWARD_TYPE)param1;
                if (reward_type == fcE_REWARD_TYPE.Gold || reward_type == fcE_REWARD_TYPE.CaratReward ||
                    reward_type == fcE_REWARD_TYPE.Stamina || reward_type == fcE_REWARD_TYPE.CaratPurchase)
                {
                    // For these four reward types only the amount in param2 is written;
                    // value_int32 is not set here and param3 is ignored.
                    req.value_int64 = param2;
                }
                else
                {
                    // Every other reward type also sends param3 in value_int32.
                    req.value_int32 = param3;
                    req.value_int64 = param2;
                }
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.monster:
                req.value_int32 = param1;
                req.value_int16 = (short)param2;
                can_send = true;
                break;
                
            case fcE_ADMIN_COMMAND.angel:
                req.value_int32 = param1;
                req.value_int16 = (short)param2;
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.mission:
                req.value_int8 = (byte)param1;
                req.value_int16 = (short)param2;
                req.value_int32 = param3;
                req.value_int64 = param4;
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.skill:
            case fcE_ADMIN_COMMAND.vip:
			case fcE_ADMIN_COMMAND.reinforce:
			case fcE_ADMIN_COMMAND.areinforce:
                req.value_int32 = param1;
                req.value_int16 = (short)param2;
                can_send = true;
                break;
            case fcE_ADMIN_COMMAND.worldboss:
                // Checked locally before sending: if the data manager gives no key above zero for
                // this param1 and param2 pair, the method returns and no packet goes out.
                if (fcSingleton<fcDataManager>.Instance._other_data.GetWorldBossKey(param1, param2) <= 0)
                    return;

                req.value_int32 = param1;
                req.value_int16 = (short)param2;
                can_send = true;
                break;
            // These commands carry no arguments, so only adminType is set on the request.
            case fcE_ADMIN_COMMAND.cooltime:
            case fcE_ADMIN_COMMAND.hp:
            case fcE_ADMIN_COMMAND.die:
		    case fcE_ADMIN_COMMAND.auto:
            case fcE_ADMIN_COMMAND.timeover:
            case fcE_ADMIN_COMMAND.sreinforce:
            case fcE_ADMIN_COMMAND.reset:
                can_send = true;
                break;
		    case fcE_ADMIN_COMMAND.skillup:
			    req.value_int8 = (byte)param1;
			    req.value_int16 = (short)param2;
                req.value_int32 = param3;
                can_send = true;
			    break;
		    case fcE_ADMIN_COMMAND.tutorial:
			    req.value_int32 = param1;
			    can_send = true;
			    break;
		    case fcE_ADMIN_COMMAND.hero:
			    req.value_int32 = param1;
			    req.value_int16 = (short)param2;
			    can_send = true;
			    break;
			case fcE_ADMIN_COMMAND.optionrate:
				req.value_int32 = param1;
				can_send = true;
				break;
			case fcE_ADMIN_COMMAND.guildpoint:
				req.value_int32 = param1;
				can_send = true;
				break;
			case fcE_ADMIN_COMMAND.deathmatchrating:
				req.value_int16 = (short)param1;
				req.value_int32 = param2;
				req.value_int64 = param3;
				// param4 travels in the byte field here, so values above 255 lose their high bits.
				req.value_int8 = (byte)param4;
				can_send = true;
				break;
			case fcE_ADMIN_COMMAND.deathmatchratingrank:
				req.value_int16 = (short)param1;
				req.value_int32 = param2;
				req.value_int64 = param3;
				req.value_int8 = (byte)param4;
				can_send = true;
				break;
			case fcE_ADMIN_COMMAND.hvclear:
                req.value_int16 = (short)param1;
				can_send = true;
				break;
            case fcE_ADMIN_COMMAND.delinven:
                req.value_int16 = (short)param1;
                can_send = true;
                break;
			case fcE_ADMIN_COMMAND.creinforce:
				req.value_int32 = param1;
				req.value_int16 = (short)param2;
				can_send = true;
			break;

            default:
                break;
        }

        if (can_send)
        {
            // The second argument is false, as it is for the keep-alive request, whereas the login
            // and angel stone requests pass true.
            fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false, 10);
        }
    }
}
