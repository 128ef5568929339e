/// <summary>
/// Loads guild logs, the newest notice number and the top notices from a board web API and hands
/// each result to a UI singleton. Each method builds a request, attaches Responded and
/// ExceptionOccurred handlers and sends it through WebApi, and the constructor sets the static base
/// address first. The guild log method rebuilds the guild chat: it clears it, skips a fixed set of
/// log types, then adds each remaining entry as a player chat line or a filled-in system message
/// with a time stamp.
/// </summary>
public class WebHandler_Board : WebHandler
{
    public WebHandler_Board()
    {
        // BaseUrlAddress is static, so each new handler reassigns it from fcPlayerInfo.
        WebApiValrelioBoard.BaseUrlAddress = fcSingleton<fcPlayerInfo>.Instance.p_board_base_address;
    }

    /// <summary>
    /// The guild chat is cleared only after a successful fetch, so a failed fetch keeps the lines
    /// already shown and opens a failure message box instead.
    /// </summary>
    public void GetGuildLog(long guildNo)
    {
        BoardGetGuildLogs req = new BoardGetGuildLogs(guildNo, 50);
        req.Responded += delegate (bool success)
        {
            if (success)
            {
                if (fcSingleton<fcUIManager>.Instance.p_chat != null)
                {
                    fcSingleton<fcUIManager>.Instance.p_chat.Clear_Chat(fcE_CHAT_TYPE.Guild);
                }

                string temp = string.Empty;

                // Server time is read once and compared with every log entry in the loop.
                System.DateTime my_time = fcSingleton<fcPlayerInfo>.Instance.p_now_server_time;

                foreach (BoardGetGuildLogs.GuildLog data in req.GuildLogs)
                {
                    fcE_COMMUNITY_CAST_TYPE log_type = (fcE_COMMUNITY_CAST_TYPE)data.LogType;

                    // These log types add no chat line; every other type becomes either a chat
                    // line or a system message.
                    if (log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_SYMBOL
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_MEMBER_NAME
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_MEMBER_LEADER_SEX
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_MEMBER_LEVEL
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_MEMBER_LEADER
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_NAME
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_NATION_CODE
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_REQUEST_TO_JOIN_GUILD
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_GUILD_LEVEL
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_GUILD_SKILL_LEVEL
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_GUILD_POINT
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_GUILD_MEMBER_POINT
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_GUILD_WAR_LOSE_COUNT
                        || log_type == fcE_COMMUNITY_CAST_TYPE.CAST_SET_GUILD_GUILD_WAR_WIN_COUNT)
                    {

                    }
                    else
                    {
                        string t = string.Empty;
                        // The shown time is converted by GetTransLocalTime, while the same-day
                        // test below compares the unconverted CreatedTime with the server time.
                        System.DateTime change_td = fcSingleton<fcPlayerInfo>.Instance.GetTransLocalTime(data.CreatedTime);

                        // Only day and month are compared: a log from 14:05 on the current day
                        // reads "[14 : 05]", and a log from any other day gets the year, month and
                        // day in front.
                        if (my_time.Day == data.CreatedTime.Day && my_time.Month == data.CreatedTime.Month)
                        {
                            t = change_td.ToString("[HH : mm]");
                        }
                        else
                        {
                            t = change_td.ToString("[yyyy/MM/dd HH : mm]");
                        }

                        // A chat entry becomes player name, guild emoticon, message and time
                        // stamp, and is attributed to that player.
                        if (log_type == fcE_COMMUNITY_CAST_TYPE.CAST_CHAT)
                        {
                            if (fcSingleton<fcUIManager>.Instance.p_chat != null)
                            {
                                fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_Log
                                                                                , data.PlayerName + fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Chat_Guild) + data.Message + t
                                                                                , data.PlayerName
                                                                                , 0);
                            }
                        }
                        else
                        {
                            // The text key is built from the enum name, so each system log type
                            // needs its own GT_Guild_System_Message_ entry.
                            fcGameText.SetText("GT_Guild_System_Message_" + log_type);
                            fcGameText.Replace("{Staff}", data.Message);
                            // {Grade} is filled from data.Value cast to fcE_GUILD_MEMBER_GRADE and
                            // looked up under GT_Guild_ plus that grade name; {Staff} gets the
                            // message and {Value} the player name.
                            fcGameText.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_Guild_" + (fcE_GUILD_MEMBER_GRADE)data.Value, true));
                            fcGameText.Replace("{Value}", data.PlayerName);

                            fcGameText.Append(t);

                            // temp is reassigned to the notify emoticon for each entry, so text
                            // from the previous entry does not carry over.
                            temp = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.Notify);
                            temp += fcGameText.p_temp_text;

                            fcSingleton<fcUIManager>.Instance.p_chat.AddChat(fcE_CHAT_TYPE.Guild_Log
                                                                            , temp
                                                                            , string.Empty);
                        }
                    }
                }
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Failed_GuileLog", fcE_MESSAGE_BOX_TYPE.OK);
            }
        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("BoardGetGuildLogs", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req);
    }

    public void GetNewNoticeNumber(int world_no)
    {
        NewNoticeNumber req = new NewNoticeNumber(world_no);
        req.Responded += delegate (bool success)
        {
            if (success)
            {
                // Without a main UI the received number is dropped and CheckNewNotice is not
                // called.
                if (fcSingleton<fcUIManager>.Instance.p_main_ui != null)
                {
                    // The number is stored before CheckNewNotice, which runs right after it is
                    // set.
                    fcSingleton<fcUIManager>.Instance.p_main_ui.p_new_notice_number = req.new_notice_no;
                    fcSingleton<fcUIManager>.Instance.p_main_ui.CheckNewNotice();
                }
            }
            else
            {
                ErrorCode("GetNewNoticeNumber", req);
            }

        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("GetNewNoticeNumber", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, false);
    }

    public void GetTopNotice(int world_no)
    {
        TopNotice req = new TopNotice(world_no);
        req.Responded += delegate (bool success)
        {
            if(success)
            {
                // The notice messages are passed to the chat UI as received.
                fcSingleton<fcUIManager>.Instance.p_chat.SetNotices(req.NoticeMessages);
            }
            else
            {
                ErrorCode("GetTopNotice", req);
            }

        };

        req.ExceptionOccurred += delegate (string msg)
        {
            ExceptionMessage("GetTopNotice", msg);
        };

        fcSingleton<WebApi>.Instance.Request(req, false);
    }
}
