/*
 * Interprets chat text that begins with "@" as an admin command. It splits the text into a command
 * word and up to four arguments, matches the word against the fcE_ADMIN_COMMAND names, and
 * resolves skill, item and reward arguments from the data tables. The request then goes out
 * through the admin packet handler. Some commands fan out into several delayed orders queued on
 * the game message manager instead of one immediate request. The boolean result says whether the
 * text was left unhandled (true) or consumed as a command (false).
 */
using System;

public class fcGameAdmin : fcSingleton<fcGameAdmin>
{
	public bool _show_speed_button;

	/// <summary>
	/// Returns true only for empty text or text that does not start with "@". Any "@" text returns
	/// false, even when the command is unknown or nothing is sent.
	/// </summary>
	public bool ProcessAdmin(string strChat)
	{
		if (strChat.Length > 0)
		{
			if (strChat.IndexOf("@") != 0)
			{
				return true;
			}
			// Removes every "@" in the text, not only the leading one, before the fields are read.
			strChat = strChat.Replace("@", string.Empty);
			string strCommand = strChat.GetStrParam(0);
			if (0 < strCommand.Length)
			{
				string strArg1 = strChat.GetStrParam(1);
				string strArg2 = strChat.GetStrParam(2);
				string strArg3 = strChat.GetStrParam(3);
				string strArg4 = strChat.GetStrParam(4);
				// Numeric arguments default to 0, and a field that is not an integer, such as a
				// skill name, leaves its value at 0 because the conversion exception is swallowed.
				// For example, "@item 501 3" gives arg1 501 and arg2 3.
				int arg1 = 0;
				int arg2 = 0;
				int arg3 = 0;
				int arg4 = 0;
				if (0 < strArg1.Length)
				{
					try
					{
						arg1 = Convert.ToInt32(strArg1);
					}
					catch
					{
					}
				}
				if (0 < strArg2.Length)
				{
					try
					{
						arg2 = Convert.ToInt32(strArg2);
					}
					catch
					{
					}
				}
				if (0 < strArg3.Length)
				{
					try
					{
						arg3 = Convert.ToInt32(strArg3);
					}
					catch
					{
					}
				}
				if (0 < strArg4.Length)
				{
					try
					{
						arg4 = Convert.ToInt32(strArg4);
					}
					catch
					{
					}
				}
				Array commands = Enum.GetValues(typeof(fcE_ADMIN_COMMAND));
				// Each declared command name is compared in turn, and the whole-word match is
				// case-sensitive.
				for (int i = 0; i < commands.Length; i++)
				{
					fcE_ADMIN_COMMAND command = (fcE_ADMIN_COMMAND)commands.GetValue(i);
					if (strCommand == command.ToString())
					{
						if (command == fcE_ADMIN_COMMAND.skill || command == fcE_ADMIN_COMMAND.angel)
						{
							fcDataInfoSkill skillInfo = null;
							// A positive first argument is tried as a skill key; a name or "all"
							// leaves arg1 at 0 and skips this lookup.
							if (0 < arg1)
							{
								skillInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(arg1, fcE_DATAINFO_TYPE.Skill);
							}
							if (skillInfo == null)
							{
								if (command == fcE_ADMIN_COMMAND.skill && strArg1 == "all")
								{
									// For "skill all", queues one delayed order for each skill in
									// data table 4 that the hero lacks (not found or grade 0),
									// that matches the hero's character type and that is
									// drop-visible. The orders are spaced 0.2 seconds apart, so
									// the third qualifying skill fires after 0.4 s.
									int orderCount = 0;
									foreach (fcDataInfoBase dataInfo in fcSingleton<fcDataManager>.Instance._data_list[4].Values)
									{
										fcDataInfoSkill candidateSkill = (fcDataInfoSkill)dataInfo;
										fcSkill ownedSkill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindSkill(candidateSkill._key);
										if (ownedSkill != null && 0 < ownedSkill.p_skill_grade)
										{
											continue;
										}
										if (candidateSkill._character_type != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type)
										{
											continue;
										}
										if (!candidateSkill.p_is_drop_show)
										{
											continue;
										}
										fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Send_Delay_AdminOrder((float)orderCount * 0.2f, command, candidateSkill._key, arg2, 0));
										orderCount++;
									}
									return false;
								}
								System.Collections.Generic.List<fcDataInfoSkill> skillList = new System.Collections.Generic.List<fcDataInfoSkill>();
								// Otherwise the argument is treated as a skill name for the hero's
								// character type, and the first listed match whose _order is
								// positive is taken.
								if (fcSingleton<fcDataManager>.Instance.GetDataInfoSkillByName(strArg1, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, ref skillList))
								{
									foreach (fcDataInfoSkill namedSkill in skillList)
									{
										if (0 < namedSkill._order)
										{
											skillInfo = namedSkill;
											break;
										}
									}
								}
							}
							if (skillInfo == null)
							{
								// When no skill is resolved, nothing is sent.
								return false;
							}
							// The request carries the resolved key, so a name argument is replaced
							// by its number.
							arg1 = skillInfo._key;
						}
						else if (command == fcE_ADMIN_COMMAND.item)
						{
							fcDataInfoItem itemInfo = null;
							if (0 < arg1)
							{
								itemInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(arg1, fcE_DATAINFO_TYPE.Item);
							}
							if (itemInfo == null)
							{
								// With no item found by key, queues up to 10 items from data table
								// 11, one second apart. An item qualifies when its name contains
								// the argument (any name does when the argument is empty) and its
								// character type is None or the hero's.
								int orderCount = 0;
								foreach (fcDataInfoBase dataInfo in fcSingleton<fcDataManager>.Instance._data_list[11].Values)
								{
									fcDataInfoItem candidateItem = (fcDataInfoItem)dataInfo;
									if ((candidateItem.p_character_type == fcE_CHARACTER_TYPE.None || candidateItem.p_character_type == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type) && (strArg1.Length <= 0 || candidateItem.p_name.Contains(strArg1)))
									{
										fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Send_Delay_AdminOrder((float)orderCount * 1f, command, candidateItem._key, arg2, 0));
										orderCount++;
										if (orderCount >= 10)
										{
											break;
										}
									}
								}
								return false;
							}
							arg1 = itemInfo._key;
						}
						else if (command == fcE_ADMIN_COMMAND.cooltime)
						{
							// Cooldowns are reset locally, and the request below is still sent.
							fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.ResetCooltime(false);
						}
						else if (command == fcE_ADMIN_COMMAND.mission)
						{
							if (fcSingleton<fcUIManager>.Instance.p_stage_ui != null)
							{
								fcSingleton<fcUIManager>.Instance.p_stage_ui.p_mission.Clear();
							}
						}
						else if (command == fcE_ADMIN_COMMAND.present)
						{
							// The first argument is a reward type name; its integer value replaces
							// arg1, and an unknown name aborts before sending.
							fcE_REWARD_TYPE rewardType = fcDataType.GetRewardType(strArg1);
							if (rewardType == fcE_REWARD_TYPE.None)
							{
								return false;
							}
							arg1 = (int)rewardType;
						}
						// Reached for every matched command that did not return early, with arg1
						// possibly rewritten.
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Admin.Packet_AdminReq(command, arg1, arg2, arg3, arg4);
						if (command == fcE_ADMIN_COMMAND.reset || command == fcE_ADMIN_COMMAND.skillup)
						{
							// These two commands end the session: after the message box is
							// confirmed, the connection is closed and the account check runs
							// again.
							fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(fcSingleton<fcGameText>.Instance.GetText("GT_Reset_Info_Logout", true), fcE_MESSAGE_BOX_TYPE.OK, delegate
							{
								fcSingleton<fcNetManager>.Instance.NetClose(0);
								fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.CheckBlockAccount(true);
							});
						}
					}
				}
			}
			return false;
		}
		return true;
	}
}
