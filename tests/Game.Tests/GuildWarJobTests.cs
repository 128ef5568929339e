using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of the guild war (entry and battle, raid help), from the main menu through the
// game's own screens against the servers' stand-in.
public class GuildWarJobTests
{
    const string Stage = "UI_Root/Camera/UIM_Stage/";
    const string Battle = "UI_Root/Camera/UIB_Battle_Common/";

    const string GuildList = "UI_Root/Camera/UIM_Guild_GuildList/";
    const string GuildInfo = "UI_Root/Camera/UIM_Guild/Part_GuildInfo/";
    const string Home = "UI_Global/Camera/UIM_TitleBar/Btn_Home";

    // A player on another device finds the guild by its name in the guild list, asks to join it
    // and quits (a played member, not signed in); the master (click and until on its device) accepts.
    static void Joins(string nickname, string guildName, Action<string> click, Action<string> until)
    {
        using (OtherPlayer member = new OtherPlayer("party-" + Guid.NewGuid().ToString("N")))
        {
            member.ToMainMenu(nickname);
            member.Click("UI_Root/Camera/UIM_Main/Btn_Guild");
            member.Type(GuildList + "Input", guildName);
            member.Click(GuildList + "Btn_Search");
            member.Until(GuildList + "Guild_ScrollView/Grid/UIM_Guild_List_Item", guildName);
            member.Click(GuildList + "Guild_ScrollView/Grid/UIM_Guild_List_Item/BG");
            member.Click(GuildInfo + "Btn_Register");
            member.Type(GuildInfo + "RegisterWindow/BG/Input", "hi");
            member.Click(GuildInfo + "RegisterWindow/BG/Btn_Send");
            member.Click(Play.MessageBox + "Buttons/CenterButton");
        }
        click("UI_Root/Camera/UIM_Main/Btn_Guild");
        until(GuildInfo + "Guild_ScrollView/Grid/UIM_Guild_PlayerList_Item");
        click(GuildInfo + "Guild_btn/Btn_RequestList");
        click(GuildInfo + "Request/BG/Request_ScrollView/Grid/UIM_Guild_Request_List_Item/Btn_Ok");
        click(GuildInfo + "Request/BG/Btn_back");
        click(Home);
    }

    [Fact]
    public void GuildWarIsEnteredWithTheMembersOfBothGuildsAndAHeroOfTheOtherGuildBroughtDownCounts()
    {
        string me = PartyJobTests.Nick("Gw"), mate = PartyJobTests.Nick("Gm"), rival2 = PartyJobTests.Nick("Gy");
        PartyJobTests.ToMainMenu(me);
        try
        {
            long guildNo = PartyJobTests.CreateGuild(me);
            Joins(mate, "G" + me, Play.Click, p => { Play.Until(p); Host.Run(0.5f); });
            using (OtherPlayer other = new OtherPlayer("party-" + Guid.NewGuid().ToString("N")))
            {
                // The other guild's master (another device) makes it and asks for map 1; another
                // player joins it. The player's request pairs the two guilds.
                PartyJobTests.OtherGuildRequestsMap1(other, "R" + me);
                other.Click(Home);
                Joins(rival2, "R" + me, other.Click, p => { other.Until(p); other.Do("wait 0.5"); });
                PartyJobTests.OpenTile("Btn_PVE", "GT_Mission_3004_Name");
                PartyJobTests.RequestGuildMatch();
                PartyJobTests.ReopenGuildMatch();
                Play.Until(Stage + "UIM_Stage_GuildMatch/WaitGame/EnemyGuild");

                // Once the match's time has come, the other master enters its battle from its
                // enter view; the player's enter view shows both guilds' members in the battle
                // (the played ones are there from its start).
                PartyJobTests.UntilMatchTime(guildNo);
                string enter = Stage + "UIM_Stage_GuildMatch/EnterGame/";
                PartyJobTests.OpenTile(other, "Btn_PVE", "GT_Mission_3004_Name");
                other.Click(enter + "EnterMission_Btn");
                other.Click(SelectSkill + "Btn_OK");
                other.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
                PartyJobTests.ReopenGuildMatch();
                PartyJobTests.RunUntil(() => Play.Screen(enter + "Enemy_ScrollView").Contains(rival2 + "\""));
                string rival1 = GameState.Instance.PlayerByNo(GameState.Instance.Guilds.Find(g => g.Name == "R" + me).MasterNo).Name;
                string involved = fcGameText.Instance.GetText("GT_Involved_Member");
                string screen = Play.Screen(enter.TrimEnd('/'));
                Assert.Contains("Member_Label \"" + involved + " : 1 / 10\"", screen);
                Assert.Contains("Enemy_Member_Label \"" + involved + " : 2 / 10\"", screen);
                Assert.Contains(mate + "\"", Play.Screen(enter + "ScrollView"));
                string enemies = Play.Screen(enter + "Enemy_ScrollView");
                Assert.Contains(rival1 + "\"", enemies);
                Assert.Contains(rival2 + "\"", enemies);
                // A member's row opens the popup with the member's name.
                Play.Click(enter + "Enemy_ScrollView/Grid/UIM_GuildMatch_EnterPlayer_Item/BG");
                Play.Until(enter + "GuildMatch_Popup");
                Assert.Matches("NickName_Label \"(" + rival1 + "|" + rival2 + ")\"", Play.Screen(enter + "GuildMatch_Popup"));
                Play.Click(enter + "GuildMatch_Popup/TouchCollider");

                // Enter, the skill deck: the battle of the map's mission with the guild's member
                // beside the player and the other guild's two against it.
                Play.Click(enter + "EnterMission_Btn");
                Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
                Play.Until("BattleSceneObject");
                Assert.Equal(3004, (int)fcBattleManager.Instance._mission_data._key);
                Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
                PartyJobTests.RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 4);

                // The player's attacks bring a hero of the other guild down, the server counts the
                // kill for the guild and the battle's kill score shows it.
                for (int i = 0; i < 300 && fcUIManager.Instance.p_battle_ui.p_guildmatch_hero_kill == 0; i++)
                {
                    Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                    Host.Run(0.3f);
                }
                Assert.Equal(1, fcUIManager.Instance.p_battle_ui.p_guildmatch_hero_kill);
                // The two guilds are teams 10 and 11 (the player's guild, made first, is 10): the game
                // shows the player's side's kills in the red label and the other's in the blue one.
                Assert.Equal(10, fcPlayerInfo.Instance.m_PlayerHero.p_team_id);
                Assert.Equal("1", Commands.Find(Battle + "RedGuildKill_Label").GetComponent<UILabel>().text);
                Assert.Equal("0", Commands.Find(Battle + "BlueGuildKill_Label").GetComponent<UILabel>().text);
                Assert.Equal(1, GameState.Instance.GuildWarKills[guildNo]);
                // The player's score (BattleScoreAck) holds the kill too.
                PartyJobTests.RunUntil(() => fcBattleManager.Instance.GetFindScore(fcPlayerInfo.Instance.m_PlayerHero.p_battle_uid)?._kill == 1);
                Assert.Equal(1, fcBattleManager.Instance.GetFindScore(fcPlayerInfo.Instance.m_PlayerHero.p_battle_uid)._kill);
            }
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    // The player's guild (made here) against the guild of a rival on another device, who asks for
    // map 1, does what is given and signs out: the player's battle once the match has begun; the
    // rival's name.
    static string GuildMatchAgainstASignedOutRival(string me, Action<OtherPlayer> rivalDoes)
    {
        long guildNo = PartyJobTests.CreateGuild(me);
        using (OtherPlayer other = new OtherPlayer("party-" + Guid.NewGuid().ToString("N")))
        {
            PartyJobTests.OtherGuildRequestsMap1(other, "R" + me);
            rivalDoes(other);
        }
        PartyJobTests.OpenTile("Btn_PVE", "GT_Mission_3004_Name");
        PartyJobTests.RequestGuildMatch();
        PartyJobTests.ReopenGuildMatch();
        Play.Until(Stage + "UIM_Stage_GuildMatch/WaitGame/EnemyGuild");
        PartyJobTests.UntilMatchTime(guildNo);
        PartyJobTests.ReopenGuildMatch();
        Play.Click(Stage + "UIM_Stage_GuildMatch/EnterGame/EnterMission_Btn");
        Play.Click(SelectSkill + "Btn_OK");
        Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
        return GameState.Instance.PlayerByNo(GameState.Instance.Guilds.Find(g => g.Name == "R" + me).MasterNo).Name;
    }

    // A guild match against a rival who has played its tutorial, worn a piece of equipment and
    // signed out: its hero is drawn in the battle, and the held score board shows its guild, its
    // battle point (as its own main menu shows it) and the kills of this battle (none yet).
    [Fact]
    public void AGuildMatchAgainstASignedOutRivalDrawsItsHeroAndTheBoardShowsItsGuildAndThisBattlesKills()
    {
        string me = PartyJobTests.Nick("Gs");
        PartyJobTests.ToMainMenu(me);
        try
        {
            string point = null;
            string rival = GuildMatchAgainstASignedOutRival(me, other =>
            {
                other.Click(Home);
                other.Click("UI_Root/Camera/UIM_Main/Btn_Hero");
                other.Click(ItemsJobTests.Inven + "ScrollView_Inven/UIM_ItemSlot0");
                other.Click(ItemsJobTests.Inven + "UIM_Popup_ItemInfo/Btn_Action");
                other.Until(ItemsJobTests.Inven + "Label_InventoryCount", "5 / 30");
                other.Click(Home);
                point = System.Text.RegularExpressions.Regex.Match(other.Until("UI_Root/Camera/UIM_Main/BattlePointLabel"), "\"(\\d+)\"").Groups[1].Value;
            });
            Assert.NotEqual("0", point);
            PartyJobTests.RunUntil(() => fcBattleManager.Instance.GetCharacter(rival)?.m_GameObject != null);
            Assert.True(fcBattleManager.Instance.GetCharacter(rival).m_GameObject.activeInHierarchy);

            Commands.Execute("press " + Battle + "UIB_BattleUI_Right/BattleStateInfo", Play.Output);
            string row = "Level \"" + fcUIManager.Instance.GetEmoticon(fcE_EMOTICON_TYPE.BattleScore) + point + "\"\\s+Name \"[^\"]*" + rival
                + "\\[-\\]\"\\s+Kill \"0\"\\s+Guild(\\s+Icon_0\\d)*\\s+Guild_Label \"R" + me + "\"";
            PartyJobTests.RunUntil(() => System.Text.RegularExpressions.Regex.IsMatch(Play.Screen(Battle + "BattleState"), row));
            Commands.Execute("release", Play.Output);
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    // The signed-out rival's hero brings the player's hero down (auto battle off, so the hero
    // doesn't fight back): the kill counts for the rival's guild (the blue label), the
    // resurrection bar shows, and once the match's resurrection time has passed the hero stands
    // again by itself with its full HP and no carat taken.
    [Fact]
    public void AHeroBroughtDownInAGuildMatchCountsForTheRivalsGuildAndRisesByItself()
    {
        string me = PartyJobTests.Nick("Gd");
        PartyJobTests.ToMainMenu(me);
        try
        {
            GuildMatchAgainstASignedOutRival(me, other => other.Click(Home));
            fcCharacter hero = fcPlayerInfo.Instance.m_PlayerHero;
            int carat = fcPlayerInfo.Instance.p_base_info.m_carat;
            if (fcUserConfig.Instance.p_auto_target_battle)
                Play.Click(Battle + "UIB_BattleUI_Right/BTN_Auto");
            DateTime until = DateTime.UtcNow.AddMinutes(3);
            while (hero.p_hp > 0 && DateTime.UtcNow < until)
                Host.Run(0.5f);
            PartyJobTests.RunUntil(() => fcUIManager.Instance.p_battle_ui.p_resurrection_ui.gameObject.activeSelf);
            PartyJobTests.RunUntil(() => Commands.Find(Battle + "BlueGuildKill_Label").GetComponent<UILabel>().text == "1");
            Assert.Equal("0", Commands.Find(Battle + "RedGuildKill_Label").GetComponent<UILabel>().text);

            PartyJobTests.RunUntil(() => hero.p_hp == hero.p_max_hp);
            PartyJobTests.RunUntil(() => !fcUIManager.Instance.p_battle_ui.p_resurrection_ui.gameObject.activeSelf);
            Assert.Equal(carat, fcPlayerInfo.Instance.p_base_info.m_carat);
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    // The guild's master launches the game again (its account and data) and goes straight to the
    // guild match: the guild's info and members come at entry, so the map offers the request, the
    // main menu marks the request to join that waits, and the enter view names the guild.
    [Fact]
    public void AMasterLaunchedAgainFindsItsGuildInTheGuildMatchWithoutTheGuildScreen()
    {
        string me = PartyJobTests.Nick("Ge");
        PartyJobTests.ToMainMenu(me);
        try
        {
            long guildNo = PartyJobTests.CreateGuild(me);
            Player asker = GameState.Instance.Residents(1)[2];
            GameState.Instance.Guild(guildNo).Requests.Add(new GuildJoinRequest { PlayerNo = asker.Uid });
            GameRun.Stop(keepData: true);
            GameRun.Start(GameRun.Data);
            Play.Click("UI_Root/Camera/UIL_JalvetixLogin/View_Login/Btn_ChanceLogin");
            Play.Until("UI_Root/Camera/UIM_Main/Btn_Guild/NewGuild");
            PartyJobTests.OpenTile("Btn_PVE", "GT_Mission_3004_Name");
            PartyJobTests.RequestGuildMatch();

            // A resident's guild is paired with it and the match has begun.
            Guild rival = new Guild(GameState.Instance.NewUid(), "R" + me, asker.Uid);
            GameState.Instance.Guilds.Add(rival);
            GameState.Instance.GuildWarMatches[guildNo] = new GuildWarMatch { Opponent = rival.No, Start = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            PartyJobTests.ReopenGuildMatch();
            PartyJobTests.RunUntil(() => Play.Screen(Stage + "UIM_Stage_GuildMatch/EnterGame").Contains("GuildName_Label \"G" + me + "\""));
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    const string HelperButton = "UI_Root/Camera/UIM_Main/Helper/ButtonIcon/Btn_HelperReq";
    const string SelectSkill = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
    const string Raid = "UI_Root/Camera/UIM_Raid/";

    // Players of other devices (one for each name) each start a raid with matching on, in this
    // order: the first is joined by two of the world's three residents who wait and fights; the
    // second by the third resident, and the one after by none: each of those asks for help.
    static OtherPlayer[] RaidsStarted(params string[] names)
    {
        OtherPlayer[] others = new OtherPlayer[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            others[i] = new OtherPlayer("party-" + Guid.NewGuid().ToString("N"));
            others[i].ToMainMenu(names[i]);
            PartyJobTests.OpenTile(others[i], "Btn_PVE", "GT_Mission_3002_Name");
            others[i].Click(Stage + "UI_Confirm/PopupAni/OKButton");
            others[i].Click(Raid + "AutoWindow/AutoToggle_On");
            others[i].Click(Raid + "Btn_Start");
            others[i].Click(SelectSkill + "Btn_OK");
            others[i].Until(i == 0 ? Battle + "UIB_BattleUI_Right/NormalAttack" : Loading + "Btn_Cancel");
        }
        return others;
    }

    const string Loading = "UI_Global/Camera/UIG_Party_Loading/Base/BG/";

    static void Dispose(OtherPlayer[] others)
    {
        foreach (OtherPlayer other in others)
            if (other != null)
                other.Dispose();
    }

    static Party PartyOf(string name)
    {
        return GameState.Instance.PartyOf(GameState.Instance.PlayerByName(name));
    }

    // A helper's hero: the data's maximum level by the operator commands typed in the chat (the
    // tutorials of the data, which the levels up to it would bring, done first), and a raid deck with the skill stone of @angel, kept
    // from the raid lobby's deck window (the lobby then asks before a raid alone: cancel, home).
    static void Helper()
    {
        for (int tutorial = 2; tutorial <= 35; tutorial++)
            PartyJobTests.TypeInChat("@tutorial " + tutorial);
        PartyJobTests.TypeInChat("@tutorial 6001");
        PartyJobTests.TypeInChat("@hlevel 60");
        PartyJobTests.TypeInChat("@angel 2001");
        PartyJobTests.RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_level == 60 && fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(2001) != null);
        PartyJobTests.ToRaidLobby();
        Play.Click(Raid + "AutoWindow/AutoToggle_Off");
        Play.Click(Raid + "Btn_Start");
        Play.Click(SelectSkill + "SkillList_Grid/SkillItem1");
        Play.Click(SelectSkill + "Skill_0");
        Play.Click(SelectSkill + "Btn_OK");
        Play.Click(Play.MessageBox + "Buttons/CloseButton");
        Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
        Play.Until("UI_Root/Camera/UIM_Main/StartButton");
    }

    // The game asks whether help is needed on its own clock (HelperRequestTime wall seconds).
    static void UntilShown(string path)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 15 && (Commands.Find(path) == null || !Commands.Find(path).activeInHierarchy))
            Host.Run(EngineHost.FrameStep);
        Play.Until(path);
    }

    [Fact]
    public void RaidHelpAskedByTwoPartiesIsGivenToTheFirstWhoseBattleStartsWithTheHelper()
    {
        string me = PartyJobTests.Nick("Hp");
        string full = PartyJobTests.Nick("Ha"), a = PartyJobTests.Nick("Hb"), b = PartyJobTests.Nick("Hc");
        PartyJobTests.ToMainMenu(me);
        OtherPlayer[] others = new OtherPlayer[0];
        try
        {
            others = RaidsStarted(full, a, b);
            Helper();

            // Two parties ask for help: the game's notice and the helper button with the stamina
            // a help takes.
            UntilShown(HelperButton);
            Assert.Contains(fcGameText.Instance.GetText("GT_Helper_Request_Contents"), Play.Screen("UI_Global/Camera/UIG_TopMessageBox"));
            Assert.Contains("StaminaLabel \"4\"", Play.Screen("UI_Root/Camera/UIM_Main/Helper"));

            // Help, the raid deck: the helper joins the party that asked first, which is full now
            // and starts its battle with the helper; the other party still asks.
            Play.Click(HelperButton);
            Play.Click(SelectSkill + "Btn_OK");
            Play.Until("BattleSceneObject");
            Assert.Equal(3002, (int)fcBattleManager.Instance._mission_data._key);
            Party first = PartyOf(a);
            Assert.Equal(first.No, fcPartyManager.Instance.p_party_info._no);
            Assert.Equal(3, first.Members.Count);
            Assert.Equal(me, first.Members[2].Name);
            Assert.Equal(new[] { PartyOf(b) }, GameState.Instance.RaidHelpAsked);
            // The helper's hero, the party's two heroes beside it and the map's goblin.
            PartyJobTests.RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 4);
        }
        finally
        {
            Dispose(others);
            PartyJobTests.Stop();
        }
    }

    [Fact]
    public void RaidHelpIsRefusedWithTheGamesMessageWhenThePartyNoLongerAsksForIt()
    {
        string me = PartyJobTests.Nick("Hr");
        string full = PartyJobTests.Nick("He"), a = PartyJobTests.Nick("Hf");
        PartyJobTests.ToMainMenu(me);
        OtherPlayer[] others = new OtherPlayer[0];
        try
        {
            others = RaidsStarted(full, a);
            Helper();
            UntilShown(HelperButton);

            // Help, and while the helper picks its deck the party stops looking (cancel on its
            // device): the server has no party to send the helper to (no_gameplay_server) and
            // the game says so.
            Play.Click(HelperButton);
            Play.Until(SelectSkill + "Btn_OK");
            others[1].Click(Loading + "Btn_Cancel");
            for (int i = 0; i < 20 && GameState.Instance.RaidHelpAsked.Contains(PartyOf(a)); i++)
                others[1].Do("wait 0.5");
            Assert.DoesNotContain(PartyOf(a), GameState.Instance.RaidHelpAsked);
            Play.Click(SelectSkill + "Btn_OK");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Helper_Request_Error"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(0ul, fcPartyManager.Instance.p_party_info._no);
            Assert.Equal(2, PartyOf(a).Members.Count);
        }
        finally
        {
            Dispose(others);
            PartyJobTests.Stop();
        }
    }
}
