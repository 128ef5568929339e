using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of the party contents (raid, deathmatch, ranking match, world boss, guild match), from the main menu
// through the game's own screens against the servers' stand-in.
public class PartyJobTests
{
    const string Stage = "UI_Root/Camera/UIM_Stage/";

    // A fresh account of its own (the stand-in's state lives as long as the test process) with a
    // player named nickname at the main menu; the other players of the world are the stand-in's
    // residents and the players earlier tests made.
    internal static void ToMainMenu(string nickname, Action<string> click = null)
    {
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", "party-" + Guid.NewGuid().ToString("N"));
        // The device's activity outlives a launch in this process: its user signs out first.
        com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
        Play.Start();
        Play.ToMainMenu(nickname, click);
    }

    internal static void Stop()
    {
        GameRun.Stop();
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", null);
        com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
    }

    internal static void RunUntil(Func<bool> condition)
    {
        for (int i = 0; i < 5000 && !condition(); i++)
            Host.Run(EngineHost.FrameStep);
        Assert.True(condition());
    }

    internal static string Nick(string prefix)
    {
        return prefix + new System.Random().Next(1000, 9999);
    }

    // The main menu's PVP or PVE button, then the quick menu tile of the mission (found by the
    // title the tile shows).
    internal static void OpenTile(string button, string missionNameKey)
    {
        Play.Click("UI_Root/Camera/UIM_Main/" + button);
        string items = "UI_Root/Camera/UIM_Main/QuickMenu/Base/ScrollView/Items";
        Play.Until(items);
        string title = fcGameText.Instance.GetText(missionNameKey);
        foreach (Transform tile in Commands.Find(items).transform)
        {
            if (tile.Find("Title_Label").GetComponent<UILabel>().text != title)
                continue;
            Play.Click(Play.PathOf(tile.Find("Slot")));
            return;
        }
        throw new Exception("no tile " + title + "\n" + Play.Screen(items));
    }

    [Fact]
    public void RankingMatchShowsThePlayersOfTheWorldFromTheServer()
    {
        string me = Nick("Rm");
        ToMainMenu(me);
        try
        {
            OpenTile("Btn_PVP", "GT_Mission_3001_Name");
            string part = Stage + "UIM_Stage_RankingMatch/Ani/";
            RunUntil(() => Play.Screen(part + "MyInfo").Contains("Name_Label \"Lv.1 " + me + "\""));
            // The player's own entry (its rank among the players of the world) and the players
            // ranked just above it as opponents.
            string mine = Play.Screen(part + "MyInfo");
            Assert.Contains("Name_Label \"Lv.1 " + me + "\"", mine);
            string rank = System.Text.RegularExpressions.Regex.Escape(fcGameText.Instance.GetText("GT_Th")).Replace("\\{Value}", "[0-9,]+");
            Assert.Matches("MyRanking_Label \"" + rank + "\"", mine);
            string above = RankedAbove(me);
            Assert.Contains(above + "\"", Play.Screen(Stage + "UIM_Stage_RankingMatch"));

            // Refresh asks again (the game covers the screen for a second meanwhile) and shows the same players.
            Play.Click(part + "Btn_Reflesh");
            Play.Until(part + "Disble");
            RunUntil(() => !Commands.Find(part + "Disble").activeSelf && Play.Screen(Stage + "UIM_Stage_RankingMatch").Contains(above + "\""));

            // The battle history window asks the server for the player's records (none yet).
            Play.Click(part + "Btn_BattleHistory");
            RunUntil(() => Play.Screen(part + "BattleHistoryWindow").Contains("HistoryTitle_Label \"" + fcGameText.Instance.GetText("GT_BattleHistory") + "\""));

            // The reward list shows the RankingMatchRankingReward rows (up to rank 10: 300 points).
            Play.Click(part + "Btn_RankingReward");
            Play.Until(part + "UIM_WorldBoss_RewardWindow/BG/ScrollView/Grid/UIM_WorldBoss_RewardItem");
            Assert.Contains("Point_Label \"300\"", Play.Screen(part + "UIM_WorldBoss_RewardWindow"));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void WorldBossShowsTheBossAndThePlayersRecordFromTheServer()
    {
        ToMainMenu(Nick("Wb"));
        try
        {
            OpenTile("Btn_PVE", "GT_Mission_3000_Name");
            string part = Stage + "UIM_Stage_WorldBoss/UI_Left/Ani/";
            RunUntil(() => Play.Screen(Stage + "UIM_Stage_WorldBoss").Contains("WorldBossRank_Label \"" + fcGameText.Instance.GetText("GT_Th").Replace("{Value}", "-") + "\""));
            string screen = Play.Screen(Stage + "UIM_Stage_WorldBoss");
            Assert.Contains(fcGameText.Instance.GetText("GT_Mission_3000_Name"), screen);
            // The server's record: no points yet (rank "-"), the boss of map key 3000 in slot 1.
            Assert.Contains("WorldBossRank_Label \"" + fcGameText.Instance.GetText("GT_Th").Replace("{Value}", "-") + "\"", screen);
            Assert.Equal(0, fcPlayerInfo.Instance.p_worldboss_info._all_rank);
            Assert.Equal(3000, fcPlayerInfo.Instance.p_worldboss_info._player_worldboss_info._info[1].boss_map_key);

            // Without points there is no rank and no reward: the server gives nothing.
            Play.Click(part + "Btn_GetReward");
            Host.Run(0.5f);
            Assert.False(fcPlayerInfo.Instance.p_worldboss_info._is_get_rank_reward);
            Assert.Contains("ConquestPoint_Label \"0\"", Play.Screen(part.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void DeathmatchShowsTheRecordAndRefusesTheSeasonRewardBeforeThePlacementMatches()
    {
        ToMainMenu(Nick("Dm"));
        try
        {
            OpenTile("Btn_PVP", "GT_Mission_3003_Name");
            string part = Stage + "UIM_Stage_DeathMatch/Ani/";
            // The server's record of a player who has played no match: no wins, rank 0.
            RunUntil(() => Play.Screen(part + "Labels").Contains("lbl_WinRate \"" + fcGameText.Instance.GetText("GT_DeathMatch_Win_Rate").Replace("{n}", "0").Replace("{r}", "0") + "\""));
            string labels = Play.Screen(part + "Labels");
            Assert.Contains("lbl_WinRate \"" + fcGameText.Instance.GetText("GT_DeathMatch_Win_Rate").Replace("{n}", "0").Replace("{r}", "0") + "\"", labels);
            Assert.Equal(2, fcPlayerInfo.Instance.p_death_match_reward_type);

            // The season reward is refused by the game's own check, with its message.
            Play.Click(part + "Btn_GetReward");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_DeathMatch_Reward_Not_Enough_Match_Count"), Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void GuildMatchIsRefusedToAPlayerWithoutAGuild()
    {
        ToMainMenu(Nick("Gm"));
        try
        {
            OpenTile("Btn_PVE", "GT_Mission_3004_Name");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Chat_NoGuild"), Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }
    // The raid tile's mission, its confirm, and the raid lobby with the player's own slot.
    internal static void ToRaidLobby()
    {
        OpenTile("Btn_PVE", "GT_Mission_3002_Name");
        Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
        Play.Until(Raid + "Btn_Start");
        Host.Run(0.6f);
    }

    const string Raid = "UI_Root/Camera/UIM_Raid/";

    // The lobby's invite window: the player's name, invite.
    static void Invite(string name)
    {
        Play.Click(Raid + "Btn_PartyInvite");
        string window = Raid + "UIM_Raid_FriendWindow/BG/";
        Play.Type(window + "Input", name);
        Play.Click(window + "Btn_Invite");
    }

    // A player's name changed on the main menu's player info, through a device's click, type and
    // wait (another device's): the game then connects its chat, which a new account's game
    // otherwise does once its first tutorial is done.
    static void Rename(string name, Action<string> click, Action<string, string> type, Action<string> until)
    {
        click("UI_Root/Camera/UIM_Main/CharacterInfo/Btn_PlayerInfo");
        click("UI_Root/Camera/UIM_Main/Tween_PlayerInfo/PlayerInfo/Btn_PlayerNameChange");
        click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
        type("UI_Global/Camera/UIG_InputBox/UI/Input", name);
        click("UI_Global/Camera/UIG_InputBox/UI/Buttons/OKButton");
        click(Play.MessageBox + "Buttons/OKButton");
        until(Play.MessageBox + "Buttons/CenterButton");
        click(Play.MessageBox + "Buttons/CenterButton");
    }

    const string SelectSkillOk = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK";

    // A raid lobby gets a second player: another device signed in as another account is invited,
    // accepts in its popup and joins; start before it is ready is refused with the game's
    // message; it presses Ready, the party's battle starts with both heroes, and the lobby after
    // the battle lists the party as it stands, which exit asks before leaving.
    [Fact]
    public void RaidLobbyGetsASecondPlayerWhoPressesReadyAndListsBothAfterTheBattle()
    {
        string me = Nick("Rm"), friend = Nick("Rf");
        ToMainMenu(me);
        try
        {
            using (OtherPlayer other = new OtherPlayer("party-" + Guid.NewGuid().ToString("N")))
            {
                other.ToMainMenu(Nick("Rg"));
                Rename(friend, other.Click, other.Type, path => other.Until(path));
                SocialJobTests.ConnectChat();
                ToRaidLobby();
                Invite(friend);
                // The friend's slot waits for the answer with the game's text.
                string inviting = "Inviting_Label \"" + fcGameText.Instance.GetText("GT_Raid_Party_Loding").Replace("{Value}", friend) + "\"";
                RunUntil(() => Play.Screen(Raid + "PlayerList").Contains(inviting));
                // The invitation's popup on the other device: OK; its game joins the party (the
                // other device runs its frames only while it takes a command).
                other.Click(TopMessageBox + "OKButton");
                other.Until(Raid + "Btn_Start");
                RunUntil(() => Play.Screen(Raid + "PlayerList").Contains(friend + "\""));
                Assert.Equal(2, fcPartyManager.Instance.p_party_info.p_member_info.Count);
                RunUntil(() => Play.Screen(Raid + "PlayerList").Contains("Reading_Label \"" + fcGameText.Instance.GetText("GT_Reading") + "\""));

                // Start while the member is not ready: the game's own check refuses.
                Play.Click(Raid + "AutoWindow/AutoToggle_Off");
                Play.Click(Raid + "Btn_Start");
                Play.Click(SelectSkillOk);
                Play.Until(Play.MessageBox + "Buttons/CenterButton");
                Assert.Contains(fcGameText.Instance.GetText("GT_Raid_System_Message_11"), Play.Screen(Play.MessageBox.TrimEnd('/')));
                Play.Click(Play.MessageBox + "Buttons/CenterButton");

                // The member presses Ready on its device (its skill deck), the lobby shows it ready;
                // start: the party is not full, the game asks; OK: the raid battle of both heroes,
                // until the map's goblin is down; OK on each device's result, back in the lobby.
                string PlayRaid()
                {
                    other.Click(Raid + "Btn_Start");
                    other.Click(SelectSkillOk);
                    ulong member = (ulong)GameState.Instance.PlayerByName(friend).Uid;
                    for (int i = 0; i < 40 && !fcPartyManager.Instance.p_party_info.p_member_info[member].player_info.ready; i++)
                        other.Do("wait 0.5");
                    Assert.Matches("\\bReady\\s+PlayerInfo\\s+Name_Label \"Lv\\.1 " + friend + "\"", Play.Screen(Raid + "PlayerList"));

                    Play.Click(Raid + "AutoWindow/AutoToggle_Off");
                    Play.Click(Raid + "Btn_Start");
                    Play.Click(SelectSkillOk);
                    Play.Click(Play.MessageBox + "Buttons/OKButton");
                    Play.Until("BattleSceneObject");
                    RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 3);
                    other.Until("UI_Root/Camera/UIB_Battle_Common/UIB_BattleUI_Right/NormalAttack");

                    for (int i = 0; i < 40 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
                    {
                        Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                        Host.Run(0.3f);
                    }
                    Assert.Equal(fcE_BATTLEROOM_STATE.GameClear, fcBattleManager.Instance.p_battle_room_state);
                    // OK on the game's result (it ignores a press within a second, real time, of the last),
                    // whose clear time is the server's time of the leader's battle.
                    Play.Until(Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Ok");
                    Assert.True(fcUIManager.Instance.p_battle_ui.p_normal_play_time > 0f);
                    System.Threading.Thread.Sleep(1100);
                    Host.Run(5f);
                    Play.Click(Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Ok");
                    Play.Until("MainSceneObject");
                    Play.Until(Raid + "PlayerList/Grid/UIM_Party_PlayerItem");
                    RunUntil(() => Play.Screen(Raid + "PlayerList").Contains("Name_Label \"Lv.1 " + friend + "\""));
                    other.Click(Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Ok");
                    string shown = "";
                    for (int i = 0; i < 40 && !(shown = other.Screen(Raid + "PlayerList")).Contains(me + "\""); i++)
                        other.Do("wait 0.5");
                    return shown;
                }
                string theirs = PlayRaid(), lobby = Play.Screen(Raid + "PlayerList");
                Assert.Contains("Name_Label \"Lv.1 " + me + "\"", lobby);
                Assert.Contains("Name_Label \"Lv.1 " + friend + "\"", lobby);
                // The party as it stands: its number, and the member's Ready spent on the battle,
                // here and in the member's own lobby.
                Assert.Equal(GameState.Instance.PartyOf(GameState.Instance.PlayerByName(me)).No, fcPartyManager.Instance.p_party_info._no);
                string notReady = "\\bReady\\s+PlayerInfo\\s+Name_Label \"Lv\\.1 " + friend + "\"";
                Assert.DoesNotMatch(notReady, lobby);
                Assert.Contains(me + "\"", theirs);
                Assert.DoesNotMatch(notReady, theirs);
                // The same party's second raid.
                PlayRaid();

                // Exit asks first; OK: the leader leaves the server's party, which keeps the member.
                Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Exit");
                Play.Until(Play.MessageBox + "Buttons/OKButton");
                Assert.Contains(fcGameText.Instance.GetText("GT_Raid_Quit_Message"), Play.Screen(Play.MessageBox.TrimEnd('/')));
                Play.Click(Play.MessageBox + "Buttons/OKButton");
                RunUntil(() => fcPartyManager.Instance.p_party_info._no == 0);
                Assert.Equal(new[] { GameState.Instance.PlayerByName(friend) }, GameState.Instance.PartyOf(GameState.Instance.PlayerByName(friend)).Members);
                // The member left is the party's master: its lobby offers Start.
                other.Until(Raid + "Btn_Start", "Label \"" + fcGameText.Instance.GetText("GT_Start") + "\"");
                // The leader's slot there is empty: only the member's own flag, master icon and fame show.
                string left = other.Screen(Raid + "PlayerList");
                Assert.DoesNotContain(me + "\"", left);
                Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(left, "\\b(Flag|Master_Icon|FameBG)\\b").Count);
            }
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void RaidPartyIsMadeFilledWithWaitingPlayersOfTheWorldAndStartsItsBattle()
    {
        string me = Nick("Rd");
        ToMainMenu(me);
        try
        {
            ToRaidLobby();
            // Without a party the player leads a party of one.
            string slots = Play.Screen(Raid + "PlayerList");
            Assert.Contains(me + "\"", slots);
            Assert.Contains("Master_Icon", slots);
            Assert.True(fcPartyManager.Instance.p_party_info.p_my_party_info.player_info.is_master);

            // Auto matching on, start, the skill deck: the server makes the party, finds two of the
            // world's residents who wait (in no party of a signed-in player) and the full party's
            // battle starts.
            Play.Click(Raid + "AutoWindow/AutoToggle_On");
            Play.Click(Raid + "Btn_Start");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            Assert.Equal(3002, (int)fcBattleManager.Instance._mission_data._key);
            fcPartyInfo party = fcPartyManager.Instance.p_party_info;
            Assert.NotEqual(0ul, party._no);
            Assert.Equal(3, party.p_member_info.Count);
            // The two others are residents of the world.
            foreach (ulong player_no in party.p_member_info.Keys)
            {
                if (player_no != fcPlayerInfo.Instance.p_base_info.m_player_no)
                    Assert.Contains(GameState.Instance.Residents(1), p => (ulong)p.Uid == player_no);
            }
            // The battle: the player's hero, the two others' heroes beside it and the map's goblin.
            Play.Until("UI_Root/Camera/UIB_Battle_Common/UIB_BattleUI_Right/NormalAttack");
            RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 4);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void RaidStartedWithoutMatchingAsksFirstThenTheRaidIsFoughtAlone()
    {
        ToMainMenu(Nick("Ra"));
        try
        {
            ToRaidLobby();
            // Auto matching off: the game asks before a party short of players starts; OK and the
            // player of a party of one fights the raid's map alone (the stage battle).
            Play.Click(Raid + "AutoWindow/AutoToggle_Off");
            Play.Click(Raid + "Btn_Start");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until(Play.MessageBox + "Buttons/OKButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Raid_Hard_Mission_Message"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Until("BattleSceneObject");
            Assert.Equal(3002, (int)fcBattleManager.Instance._mission_data._key);
            Assert.Equal(0ul, fcPartyManager.Instance.p_party_info._no);
            // The player's hero and the map's goblin.
            RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 2);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void RaidInviteOfAPlayerWhoIsNotSignedInIsRefused()
    {
        // A resident of the world, who never signs in.
        string rival = "Aria";
        ToMainMenu(Nick("Rv"));
        try
        {
            SocialJobTests.ConnectChat();
            ToRaidLobby();
            // The invite window, the other player's name, invite: the chat server finds no link
            // of that player and the game frees the slot with its message.
            Invite(rival);
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Raid_System_Message_1"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Single(fcPartyManager.Instance.p_party_info.p_member_info);
            Assert.DoesNotContain(rival, Play.Screen(Raid + "PlayerList"));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void DeathmatchMatchesAndItsRecordAndRewardChange()
    {
        string me = Nick("Dp");
        ToMainMenu(me);
        try
        {
            OpenTile("Btn_PVP", "GT_Mission_3003_Name");
            string part = Stage + "UIM_Stage_DeathMatch/Ani/";
            Play.Until(part + "Btn_Enter");
            Host.Run(0.5f);
            // Enter (open all day by the data), the skill deck: the server makes the player's
            // party, fills it with two of the world's residents who wait and makes the opposing
            // party of the third, and the deathmatch starts.
            Play.Click(part + "Btn_Enter");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            Assert.Equal(3003, (int)fcBattleManager.Instance._mission_data._key);
            System.Collections.Generic.List<DeathMatchPlayer> seats = fcPartyManager.Instance.p_death_match_loading_info;
            Assert.Equal(fcPlayerInfo.Instance.p_base_info.m_player_no, seats[0].player_no);
            Assert.Equal(fcPartyManager.Instance.p_party_info._no, seats[2].party_no);
            Assert.NotEqual(seats[0].party_no, seats[3].party_no);
            Assert.True(fcPartyManager.Instance.p_party_info.p_member_info.ContainsKey(seats[1].player_no));
            Assert.True(fcPartyManager.Instance.p_party_info.p_member_info.ContainsKey(seats[2].player_no));
            // The battle: the player's hero, its two partners and the opponent.
            Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
            RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 4);

            // The operator command @die typed in the chat brings the player's hero down: the match
            // is lost; the game's result shows the rating the server counted: the start rating of
            // the data (1,000) less the loss (10).
            TypeInChat("@die");
            Play.Until(Battle + "UIB_DeathMatch_Result/Lose");
            string result = Play.Screen(Battle + "UIB_DeathMatch_Result");
            Assert.Contains("Rating_Label \"990\"", result);
            Assert.Contains("AddRating_Label \"-10\"", result);
            Play.Click(Battle + "UIB_DeathMatch_Result/Btn_Ok");
            Play.Until("MainSceneObject");
            // The match's partners, residents of the world, have left the player's party.
            Assert.Equal(new[] { GameState.Instance.PlayerByName(me) }, GameState.Instance.PartyOf(GameState.Instance.PlayerByName(me)).Members);

            // Back on the deathmatch screen: the record of one match lost, rated now (the data's
            // one placement match is played); its season reward is the first row's (rank 1): the
            // artifact and 100 carat.
            RunUntil(() => Play.Screen(part + "Labels").Contains("lbl_Rating \"990\""));
            string labels = Play.Screen(part + "Labels");
            Assert.Contains("lbl_WinRate \"" + fcGameText.Instance.GetText("GT_DeathMatch_Win_Rate").Replace("{n}", "0").Replace("{r}", "0") + "\"", labels);
            Assert.Equal(0, fcPlayerInfo.Instance.p_death_match_reward_type);
            int carat = fcPlayerInfo.Instance.p_base_info.m_carat;
            Play.Click(part + "Btn_GetReward");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.p_death_match_reward_type == 1);
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_carat == carat + 100);
            Assert.Contains(GameState.Instance.PlayerByName(me).Items, i => i.Key == 1011);
        }
        finally
        {
            Stop();
        }
    }

    // A resident is in one match at a time: while the player's deathmatch (two residents beside
    // it, the third against it) runs, another device's deathmatch finds no resident who waits;
    // the gold of an operator command it types next, answered on the same connection after the
    // match was looked for, shows the server has looked.
    [Fact]
    public void AnotherDeathmatchFindsNoResidentOfTheRunningMatch()
    {
        string me = Nick("Dm"), name = Nick("Do");
        ToMainMenu(me);
        try
        {
            using (OtherPlayer other = new OtherPlayer("party-" + Guid.NewGuid().ToString("N")))
            {
                other.ToMainMenu(name);
                string part = Stage + "UIM_Stage_DeathMatch/Ani/";
                OpenTile("Btn_PVP", "GT_Mission_3003_Name");
                Play.Click(part + "Btn_Enter");
                Play.Click(SelectSkillOk);
                Play.Until("BattleSceneObject");
                Party mine = GameState.Instance.PartyOf(GameState.Instance.PlayerByName(me));
                Assert.Equal(4, mine.Members.Count + mine.Rivals.Members.Count);

                OpenTile(other, "Btn_PVP", "GT_Mission_3003_Name");
                other.Click(part + "Btn_Enter");
                other.Click(SelectSkillOk);
                other.Until("UI_Global/Camera/UIG_Party_Loading/Base");
                ShopJobTests.Operator("@gold 100", other);
                Player them = GameState.Instance.PlayerByName(name);
                RunUntil(() => them.GoldReward >= 100);
                Assert.Equal(4, mine.Members.Count + mine.Rivals.Members.Count);
                Assert.Equal(new[] { them }, GameState.Instance.PartyOf(them).Members);
            }
        }
        finally
        {
            Stop();
        }
    }

    const string Battle = "UI_Root/Camera/UIB_Battle_Common/";
    const string TopMessageBox = "UI_Global/Camera/UIG_TopMessageBox/UI/";

    // The quick menu's tile of the mission on another device, found by the title it shows there.
    internal static void OpenTile(OtherPlayer other, string button, string missionNameKey)
    {
        string items = "UI_Root/Camera/UIM_Main/QuickMenu/Base/ScrollView/Items";
        string title = "Title_Label \"" + fcGameText.Instance.GetText(missionNameKey) + "\"";
        other.Click("UI_Root/Camera/UIM_Main/" + button);
        for (int i = 0; i < 20; i++, other.Do("wait 0.5"))
        {
            string tile = null;
            System.Collections.Generic.Dictionary<string, int> seen = new System.Collections.Generic.Dictionary<string, int>();
            foreach (string line in other.Screen(items).Split('\n'))
            {
                if (line.StartsWith("  ") && line.Length > 2 && line[2] != ' ')
                {
                    int n;
                    seen.TryGetValue(line.Trim(), out n);
                    seen[line.Trim()] = n + 1;
                    tile = line.Trim() + (n > 0 ? "[" + n + "]" : "");
                }
                else if (tile != null && line.Contains(title))
                {
                    other.Click(items + "/" + tile + "/Slot");
                    return;
                }
            }
        }
        throw new Exception("no tile " + title);
    }

    // A line typed in the chat (an operator command when it starts with "@").
    internal static void TypeInChat(string line)
    {
        string chat = "UI_Global/Camera/UIG_Chat/";
        Play.Click(chat + "SimpleChatUI/Btn_ShowChatUI");
        Play.Type(chat + "ChatUI/InputChat", line);
        Play.Click(chat + "ChatUI/Btn_Close");
    }

    internal const string RankingMatch = Stage + "UIM_Stage_RankingMatch/Ani/";

    // The name of an opponent the ranking match screen offers the named player: the player ranked
    // just above it (just below for the first).
    internal static string RankedAbove(string name)
    {
        System.Collections.Generic.List<Player> ranks = GameState.Instance.RankingMatchRanks(1);
        int mine = ranks.IndexOf(GameState.Instance.PlayerByName(name));
        return ranks[mine > 0 ? mine - 1 : 1].Name;
    }

    // The ranking match screen with its opponents from the server; the path of the slot that
    // shows the named player.
    internal static string RankingMatchSlotOf(string name)
    {
        OpenTile("Btn_PVP", "GT_Mission_3001_Name");
        RunUntil(() => Play.Screen(RankingMatch.TrimEnd('/')).Contains(name + "\""));
        for (int i = 1; i <= 4; i++)
        {
            string slot = RankingMatch + "Enemy" + i;
            if (Play.Screen(slot).Contains(name + "\""))
                return slot + "/";
        }
        throw new Exception("no slot of " + name + "\n" + Play.Screen(RankingMatch.TrimEnd('/')));
    }

    [Fact]
    public void RankingMatchAgainstAnotherPlayerStartsItsBattleAndTheWaitFollows()
    {
        string me = Nick("Ms");
        ToMainMenu(me);
        try
        {
            string rival = RankedAbove(me);
            // Battle on the opponent's row, the skill deck: the server sends both players and the
            // battle against the opponent's hero starts.
            Play.Click(RankingMatchSlotOf(rival) + "Btn_Battle");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            Assert.Equal(3001, (int)fcBattleManager.Instance._mission_data._key);
            Assert.Equal(rival, fcNetManager.ConvertString(fcPartyManager.Instance.p_ranking_match_loading_info[1].name));
            // The player's hero and the opponent's.
            RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 2);
            // The next match waits the data's time (600 s).
            Assert.InRange(GameState.Instance.PlayerByName(me).RankingMatchCooltimeEnd - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 590, 600);
        }
        finally
        {
            Stop();
        }
    }

    // The player's guild, made in the guild list's create window (its master); back to the menu.
    internal static long CreateGuild(string me)
    {
        string guildList = "UI_Root/Camera/UIM_Guild_GuildList";
        Play.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
        Play.Until(guildList + "/Btn_Create");
        Host.Run(0.5f);
        Play.Click(guildList + "/Btn_Create");
        Play.Click(guildList + "/CreateWindow/BG/Btn_Accept");
        Play.Type(guildList + "/CreateWindow/BG/Input", "G" + me);
        Play.Click(guildList + "/CreateWindow/BG/Btn_Create");
        Play.Until("UI_Root/Camera/UIM_Guild/Part_GuildInfo/Guild_ScrollView/Grid/UIM_Guild_PlayerList_Item");
        Host.Run(0.2f);
        Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
        Play.Until("UI_Root/Camera/UIM_Main/Btn_PVE");
        return GameState.Instance.PlayerByName(me).GuildNo;
    }

    const string GuildMatchMap = Stage + "UIM_Stage_GuildMatch/RequestGame/ScrollView/Grid/UIM_GuildMatch_Map_Item/";

    // The guild match's request of map 1 through its window.
    internal static void RequestGuildMatch()
    {
        Play.Click(GuildMatchMap + "Stage_Request_Btn");
        Play.Click(Stage + "UIM_Stage_GuildMatch/RequestGame/EnterWindow/BG/Request_Btn");
        Play.Click(Play.MessageBox + "Buttons/OKButton");
        Play.Until(GuildMatchMap + "Mark");
    }

    // Another device's player makes the guild named guildName (its master) in the guild list's
    // create window and requests the guild match's map 1 through its window.
    internal static void OtherGuildRequestsMap1(OtherPlayer other, string guildName)
    {
        string guildList = "UI_Root/Camera/UIM_Guild_GuildList/";
        other.ToMainMenu(Nick("Go"));
        other.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
        other.Click(guildList + "Btn_Create");
        other.Click(guildList + "CreateWindow/BG/Btn_Accept");
        other.Type(guildList + "CreateWindow/BG/Input", guildName);
        other.Click(guildList + "CreateWindow/BG/Btn_Create");
        other.Until("UI_Root/Camera/UIM_Guild/Part_GuildInfo/Guild_ScrollView/Grid/UIM_Guild_PlayerList_Item");
        other.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
        OpenTile(other, "Btn_PVE", "GT_Mission_3004_Name");
        other.Click(GuildMatchMap + "Stage_Request_Btn");
        other.Click(Stage + "UIM_Stage_GuildMatch/RequestGame/EnterWindow/BG/Request_Btn");
        other.Click(Play.MessageBox + "Buttons/OKButton");
        other.Until(GuildMatchMap + "Mark");
    }

    // The guild match screen opened again from the main menu.
    internal static void ReopenGuildMatch()
    {
        Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
        Play.Until("UI_Root/Camera/UIM_Main/Btn_PVE");
        OpenTile("Btn_PVE", "GT_Mission_3004_Name");
    }

    // The wall clock until the guild's match has begun (GuildMatchWaitTime, a minute after the pairing).
    internal static void UntilMatchTime(long guild)
    {
        while (GameState.Instance.GuildWarMatches[guild].Start > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            System.Threading.Thread.Sleep(500);
    }

    [Fact]
    public void GuildMatchIsRequestedListsTheMembersAndIsCancelled()
    {
        string me = Nick("Gr");
        ToMainMenu(me);
        try
        {
            long guild = CreateGuild(me);

            // The guild match: no request yet, so the maps of the data with their request button.
            OpenTile("Btn_PVE", "GT_Mission_3004_Name");
            string part = Stage + "UIM_Stage_GuildMatch/RequestGame/";
            string map = GuildMatchMap;
            Play.Until(map + "Stage_Request_Btn");
            Assert.Contains("Stage_Name_Label \"" + fcGameText.Instance.GetText("GT_GuildMatch_Stage_Name_1") + "\"", Play.Screen(map.TrimEnd('/')));

            // Request, its window, confirm: the server holds the guild's request for map 1.
            RequestGuildMatch();
            Assert.Equal(1, GameState.Instance.GuildWarRequests[guild].Key);
            Assert.Equal(1, fcPlayerInfo.Instance.p_guild_info._continent_key);
            Assert.True(Commands.Find(map + "Stage_Cencel_Btn").activeInHierarchy);

            // The members of the guild match: the guild's one member.
            Play.Click(part + "Req_MemberList_Btn");
            string members = Stage + "UIM_Stage_GuildMatch/MemberListWindow/BG/ScrollView/Grid";
            Play.Until(members + "/UIM_GuildMatch_Member_Item");
            Assert.Contains(me, Play.Screen(members));
            Play.Click(Stage + "UIM_Stage_GuildMatch/MemberListWindow/BG/Btn_back");

            // Out and in again: the server reports the request held (queued), marked on its map
            // (the client's copy is cleared first, so the mark comes from the server's answer).
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Until("UI_Root/Camera/UIM_Main/Btn_PVE");
            fcPlayerInfo.Instance.p_guild_info._continent_key = 0;
            OpenTile("Btn_PVE", "GT_Mission_3004_Name");
            Play.Until(map + "Mark");
            Assert.Equal(1, fcPlayerInfo.Instance.p_guild_info._continent_key);

            // Cancel: the request is gone and the map offers the request again.
            Play.Click(map + "Stage_Cencel_Btn");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Until(map + "Stage_Request_Btn");
            Assert.False(GameState.Instance.GuildWarRequests.ContainsKey(guild));
            Assert.Equal(0, fcPlayerInfo.Instance.p_guild_info._continent_key);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void GuildMatchPairsTheGuildWithAnotherGuildOfTheSameMapThenItsBattleComes()
    {
        string me = Nick("Gp");
        ToMainMenu(me);
        try
        {
            long guild = CreateGuild(me);
            // Another guild's master (another device) has asked for map 1 already.
            using (OtherPlayer other = new OtherPlayer("party-" + Guid.NewGuid().ToString("N")))
            {
                OtherGuildRequestsMap1(other, "R" + me);

                // The player's guild asks for map 1 (queued); out and in again, the server pairs
                // the two requests: matched, the wait view shows both guilds.
                OpenTile("Btn_PVE", "GT_Mission_3004_Name");
                RequestGuildMatch();
                ReopenGuildMatch();
                string wait = Stage + "UIM_Stage_GuildMatch/WaitGame";
                RunUntil(() => Play.Screen(wait + "/EnemyGuild").Contains("GuildName_Label \"R" + me + "\""));
                Assert.Equal(GameState.Instance.Guilds.Find(g => g.Name == "R" + me).No, GameState.Instance.GuildWarMatches[guild].Opponent);
                Assert.Equal(fcE_GuildMatch_UI_Type.wait, fcUIManager.Instance.p_stage_ui.p_guild_match.p_state);
                Assert.True(fcPlayerInfo.Instance.p_guild_info._is_guildmatch_start);

                // When the match's time has come, the server reports the battle: the enter view
                // with the opponent.
                UntilMatchTime(guild);
                ReopenGuildMatch();
                string enter = Stage + "UIM_Stage_GuildMatch/EnterGame";
                RunUntil(() => Play.Screen(enter).Contains("Enemy_GuildName_Label \"R" + me + "\""));
                Assert.Equal(fcE_GuildMatch_UI_Type.enter, fcUIManager.Instance.p_stage_ui.p_guild_match.p_state);
            }
        }
        finally
        {
            Stop();
        }
    }

    // The host's training zone (the PVP list's fourth row) invites another device's player by name:
    // it accepts the invitation, chooses its skills and its battle is the host's training zone with
    // the host's hero; the host's practice list shows both heroes' rows.
    [Fact]
    public void TrainingZoneInvitationAcceptedPutsTheGuestInTheHostsZone()
    {
        string me = Nick("Th"), friend = Nick("Tg");
        ToMainMenu(me);
        try
        {
            using (OtherPlayer other = new OtherPlayer("party-" + Guid.NewGuid().ToString("N")))
            {
                other.ToMainMenu(Nick("Tf"));
                Rename(friend, other.Click, other.Type, path => other.Until(path));
                SocialJobTests.ConnectChat();
                Play.Click("UI_Root/Camera/UIM_Main/StartButton");
                Play.Click(Stage + "SV_WorldMap/WorldMap/PVP");
                Play.Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem[3]");
                Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
                Play.Click(SelectSkillOk);
                Play.Until(Battle + "UIB_BattleUI_Right/BTN_Invite");
                Host.Run(0.3f);
                Play.Click(Battle + "UIB_BattleUI_Right/BTN_Invite");
                string settings = Battle + "UIB_PracticeModeSetting/";
                Play.Click(settings + "BTN_PlayerInvite");
                string window = settings + "UIM_Raid_FriendWindow/BG/";
                Play.Type(window + "Input", friend);
                Play.Click(window + "Btn_Invite");

                other.Until(TopMessageBox + "Message", me);
                other.Click(TopMessageBox + "OKButton");
                other.Click(SelectSkillOk);
                other.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
                Assert.Contains(me, other.Until(Battle.TrimEnd('/'), me));
                RunUntil(() => Play.Screen(settings + "ScrollView").Contains(friend));
                string rows = Play.Screen(settings + "ScrollView");
                Assert.Contains("Name_Label \"Lv.1 " + me + "\"", rows);
                Assert.Contains("Name_Label \"Lv.1 " + friend + "\"", rows);
                // The guest comes in the red team, as the host.
                string red = "Label \"" + fcGameText.Instance.GetText("GT_TrainingZone_Team_Red") + "\"";
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(rows, red).Count);
            }
        }
        finally
        {
            Stop();
        }
    }
}
