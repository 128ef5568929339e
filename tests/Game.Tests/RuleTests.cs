/*
 * Checks single rules of the game's code directly: the text file's name per language, the requests
 * the client sends after credential and login answers from a loopback server, the sheet loader's
 * effect on a named setting, and the refusal of a malformed quest row. Each test changes shared
 * static state (language, account number, saved credentials, a setting, the quest list) and resets
 * it in a finally block. FirstRow and LoadRow feed text sheets through the game's own loader: a
 * line of column names, a line of types, then data rows.
 */
using Xunit;

// One test per rule of the game's code that a job rests on.
public class RuleTests
{
    [Fact]
    public void TheTextFileIsNamedAfterTheLanguageExceptKorean()
    {
        // SERVICE_GAMETEXT is read from this static language, so the old value is kept for the
        // finally block.
        fcE_LANGUAGE_TYPE language = minoNiaerviceType.LANGUAGE_TYPE;
        try
        {
            // KOR gives the bare name; any other language, as ENG shows, adds its suffix.
            minoNiaerviceType.LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.KOR;
            Assert.Equal("GameText.compress", fcDataName.SERVICE_GAMETEXT);
            minoNiaerviceType.LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.ENG;
            Assert.Equal("GameText_ENG.compress", fcDataName.SERVICE_GAMETEXT);
        }
        finally
        {
            minoNiaerviceType.LANGUAGE_TYPE = language;
        }
    }

    [Fact]
    public void CheckCredentialsOnTheGameSocketAsksTheLoadBalancerForTheGateway()
    {
        using (LoopbackGame server = new LoopbackGame())
        {
            // The gateway request must carry this account number; it is reset to 0 afterwards.
            fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no = 4242;
            try
            {
                server.Send(new fcPacket_CheckCredentialsAck(), (byte)fcPacket_CheckCredentialsAck.result_type.success, (ushort)fcE_SERVER_TYPE.Loadbalance);

                byte[] request = server.Receive(new fcPacket_GetGatewayInfoReq());
                fcPacket_GetGatewayInfoReq expected = new fcPacket_GetGatewayInfoReq();
                expected.account_no = 4242;
                // Only the bodies are compared, so the sent request must match one built with the
                // same account number.
                Assert.Equal(LoopbackGame.Body(expected.PacketToByte()), LoopbackGame.Body(request));
            }
            finally
            {
                fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no = 0;
            }
        }
    }

    [Fact]
    public void ASuccessfulPlayerLoginKeepsTheCredentialsAndAsksForThePlayers()
    {
        using (LoopbackGame server = new LoopbackGame())
        {
            try
            {
                // The credentials value 31337 must end up both in fcPlayerInfo and in the saved
                // "Credential" setting.
                server.Send(new fcPacket_PlayerLoginAck(), 0UL, (byte)0, 0, 31337u, (int)fcE_NAK_TYPE.None);
                Assert.True(server.RunUntil(() => fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials == 31337));
                server.Receive(new fcPacket_GetPlayerListReq());

                int saved = 0;
                Assert.True(fcGameConfig.Get("Credential", ref saved));
                Assert.Equal(31337, saved);
            }
            finally
            {
                // Deleting the saved credentials keeps this test's value from reaching later
                // launches.
                fcSingleton<fcAccountConfig>.Instance.DeleteCredentials();
            }
        }
    }

    // A sheet's first row, read by the game's own text sheet loader.
    static fcDataSheet FirstRow(string sheet_name, string text)
    {
        fcDataLoader loader = new fcDataLoader();
        loader.LoadText_String(sheet_name, text);
        fcDataSheet sheet = loader.FindSheet(sheet_name);
        // Next must return true, so the text needs at least one data row; the sheet is returned
        // positioned on it.
        sheet.Begin();
        Assert.True(sheet.Next());
        return sheet;
    }

    // A row of the OtherDataOne sheet, read by the game's own data class.
    static fcDataInfoOtherDataOne LoadRow(string name, int value)
    {
        // Fields are split by a tab and comma; the row has key 1 and puts the value in Int1.
        fcDataSheet sheet = FirstRow("OtherDataOne",
            "Key\t,Name\t,Int1\t,String1\t,Float1\t,Float2\t,Bool1\n" +
            "int\t,string\t,int\t,string\t,float\t,float\t,bool\n" +
            "1\t," + name + "\t," + value + "\t,\t,0\t,0\t,False\n");
        fcDataInfoOtherDataOne row = new fcDataInfoOtherDataOne();
        Assert.True(row.Load(sheet));
        return row;
    }

    [Fact]
    public void ASheetRowsKeyAndNameReachTheSettingItNames()
    {
        fcOtherData other = fcSingleton<fcDataManager>.Instance._other_data;
        // Loading a row changes the setting, so the old value is kept to load back in the finally
        // block.
        int before = other.GetData_Int1("MaxHeroLevel");
        try
        {
            fcDataInfoOtherDataOne row = LoadRow("MaxHeroLevel", 73);
            Assert.Equal(1, row._key);
            Assert.Equal("MaxHeroLevel", row.p_name);
            Assert.Equal(73, other.GetData_Int1("MaxHeroLevel"));
        }
        finally
        {
            LoadRow("MaxHeroLevel", before);
        }
    }

    // A quest row whose values and group keys differ in count is refused and stays out of the
    // quest list that the quest screens read.
    [Fact]
    public void AQuestRowWithMoreValuesThanGroupKeysIsNotListed()
    {
        // The Value field "10,20" holds two values but GroupKey holds one, which Load must refuse.
        fcDataSheet sheet = FirstRow("Quest",
            "Key\t,Type\t,Value\t,GroupKey\t,Active\t,Sort\t,Image\t,ChangeScene\t,ChangePart\t,ChangeMission\t,RestrictionLevel\t,ResetTime\t,SplitNode\t,Buffering\t,ConditionKey\n" +
            "int\t,string\t,string\t,string\t,bool\t,int\t,string\t,string\t,string\t,int\t,int\t,string\t,bool\t,bool\t,int\n" +
            "9901\t,GoblinClear\t,10,20\t,1\t,True\t,1\t,\t,\t,\t,0\t,0\t,None\t,False\t,False\t,0\n");
        var quests = fcSingleton<fcDataManager>.Instance._other_data.p_quests;
        try
        {
            Assert.False(new fcDataInfoQuest().Load(sheet));
            Assert.False(quests.ContainsKey(fcE_SUB_QUEST_TYPE.Daily) && quests[fcE_SUB_QUEST_TYPE.Daily].ContainsKey(fcE_QUEST_TYPE.GoblinClear));
        }
        finally
        {
            // Removes any GoblinClear entry from the daily list so later tests see the list
            // without it.
            if (quests.ContainsKey(fcE_SUB_QUEST_TYPE.Daily))
                quests[fcE_SUB_QUEST_TYPE.Daily].Remove(fcE_QUEST_TYPE.GoblinClear);
        }
    }
}
