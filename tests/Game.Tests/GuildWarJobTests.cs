using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of issue 14 (guild war entry and battle, raid help), from the main menu through the
// game's own screens against the servers' stand-in.
public class GuildWarJobTests
{
    const string Stage = "UI_Root/Camera/UIM_Stage/";
    const string Battle = "UI_Root/Camera/UIB_Battle_Common/";

    // The player at the main menu, and the other players of the world made beforehand in the
    // stand-in's state (a guild match's other guild and a short raid party can't be reached from
    // a second device's typed commands yet: its quick menu's tiles share one name).
    static void ToMainMenu(string nickname, params string[] others)
    {
        foreach (string other in others)
        {
            Player player = GameState.Instance.CreatePlayer(GameState.Instance.Account("j14-" + Guid.NewGuid().ToString("N")), 1, other, 0);
            Hero hero = new Hero(GameState.Instance.NewUid(), 1, 0);
            lock (GameState.Instance.Sync)
            {
                player.Heroes.Add(hero);
                player.HeroNo = hero.Uid;
                player.LeaderHeroNo = hero.Uid;
            }
        }
        PartyJobTests.ToMainMenu(nickname);
    }

    static void JoinGuild(Guild guild, Player player)
    {
        lock (GameState.Instance.Sync)
        {
            player.GuildNo = guild.No;
            if (!guild.Members.Contains(player.Uid))
                guild.Members.Add(player.Uid);
        }
    }

    [Fact]
    public void GuildWarIsEnteredWithTheMembersOfBothGuildsAndAHeroOfTheOtherGuildBroughtDownCounts()
    {
        string me = PartyJobTests.Nick("Gw"), mate = PartyJobTests.Nick("Gm");
        string rival1 = PartyJobTests.Nick("Gx"), rival2 = PartyJobTests.Nick("Gy");
        ToMainMenu(me, mate, rival1, rival2);
        try
        {
            long guildNo = PartyJobTests.CreateGuild(me);
            // Played accounts: a member of the player's guild, and the other guild (its master
            // and a member) that has asked for map 1 already.
            Guild guild = GameState.Instance.Guild(guildNo);
            JoinGuild(guild, GameState.Instance.PlayerByName(mate));
            Player master = GameState.Instance.PlayerByName(rival1);
            Guild rival = new Guild(GameState.Instance.NewUid(), "R" + me, master.Uid);
            lock (GameState.Instance.Sync)
            {
                master.GuildNo = rival.No;
                GameState.Instance.Guilds.Add(rival);
                GameState.Instance.GuildWarRequests[rival.No] = new System.Collections.Generic.KeyValuePair<int, int>(1, 0);
            }
            JoinGuild(rival, GameState.Instance.PlayerByName(rival2));

            // The request pairs the two guilds; once the match's time has come the enter view
            // shows both guilds' members in the battle (the played ones are there from its start).
            PartyJobTests.OpenTile("Btn_PVE", "GT_Mission_3004_Name");
            PartyJobTests.RequestGuildMatch();
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Until("UI_Root/Camera/UIM_Main/Btn_PVE");
            PartyJobTests.OpenTile("Btn_PVE", "GT_Mission_3004_Name");
            Play.Until(Stage + "UIM_Stage_GuildMatch/WaitGame/EnemyGuild");
            lock (GameState.Instance.Sync)
            {
                GameState.Instance.GuildWarMatches[guildNo].Start = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60;
            }
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Until("UI_Root/Camera/UIM_Main/Btn_PVE");
            PartyJobTests.OpenTile("Btn_PVE", "GT_Mission_3004_Name");
            string enter = Stage + "UIM_Stage_GuildMatch/EnterGame/";
            Play.Until(enter + "Enemy_ScrollView/Grid/UIM_GuildMatch_EnterPlayer_Item");
            Host.Run(0.2f);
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

            // The first hero of the other guild has little HP left: the player's attacks bring it
            // down, the server counts the kill for the guild and the battle's kill score shows it.
            Player player = GameState.Instance.PlayerByName(me);
            lock (GameState.Instance.Sync)
            {
                foreach (int id in player.BattleCharacters.Keys)
                    if (id != 1)
                    {
                        player.BattleHp[id] = 30;
                        break;
                    }
            }
            for (int i = 0; i < 40 && fcUIManager.Instance.p_battle_ui.p_guildmatch_hero_kill == 0; i++)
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
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    const string HelperButton = "UI_Root/Camera/UIM_Main/Helper/ButtonIcon/Btn_HelperReq";

    // A raid party of played accounts (the first its master) short of a player.
    static Party ShortParty(params string[] names)
    {
        Party party = new Party((ulong)GameState.Instance.NewUid(), 3002);
        lock (GameState.Instance.Sync)
        {
            foreach (string name in names)
                party.Members.Add(GameState.Instance.PlayerByName(name));
            GameState.Instance.Parties.Add(party);
        }
        return party;
    }

    // These parties ask for help, in this order (those of earlier tests ask no more).
    static void AskHelp(params Party[] parties)
    {
        lock (GameState.Instance.Sync)
        {
            GameState.Instance.RaidHelpAsked.Clear();
            GameState.Instance.RaidHelpAsked.AddRange(parties);
        }
    }

    // The player's hero at the data's maximum level with a raid deck, as a helper's is; the game
    // gets it on entering the world again.
    static void Helper(string me)
    {
        Player player = GameState.Instance.PlayerByName(me);
        SkillDeckListInfo deck = new SkillDeckListInfo();
        deck.type = (ushort)fcE_DECK_TYPE.Raid;
        deck.info[0].skill_key = 2001;
        deck.count = 1;
        lock (GameState.Instance.Sync)
        {
            player.Hero(player.HeroNo).Level = 60;
            player.SkillDecks[deck.type] = deck;
        }
        ShopJobTests.ReEnter();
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
        string a1 = PartyJobTests.Nick("Ha"), a2 = PartyJobTests.Nick("Hb"), b1 = PartyJobTests.Nick("Hc"), b2 = PartyJobTests.Nick("Hd");
        ToMainMenu(me, a1, a2, b1, b2);
        try
        {
            Party first = ShortParty(a1, a2), second = ShortParty(b1, b2);
            AskHelp(first, second);
            Helper(me);

            // Two parties ask for help: the game's notice and the helper button with the stamina
            // a help takes.
            UntilShown(HelperButton);
            Assert.Contains(fcGameText.Instance.GetText("GT_Helper_Request_Contents"), Play.Screen("UI_Global/Camera/UIG_TopMessageBox"));
            Assert.Contains("StaminaLabel \"4\"", Play.Screen("UI_Root/Camera/UIM_Main/Helper"));

            // Help, the raid deck: the helper joins the party that asked first, which is full now
            // and starts its battle with the helper; the other party still asks.
            Play.Click(HelperButton);
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            Assert.Equal(3002, (int)fcBattleManager.Instance._mission_data._key);
            Assert.Equal(first.No, fcPartyManager.Instance.p_party_info._no);
            Assert.Equal(3, first.Members.Count);
            Assert.Equal(me, first.Members[2].Name);
            Assert.Equal(new[] { second }, GameState.Instance.RaidHelpAsked);
            // The helper's hero, the party's two heroes beside it and the map's goblin.
            PartyJobTests.RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 4);
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    [Fact]
    public void RaidHelpIsRefusedWithTheGamesMessageWhenThePartyNoLongerNeedsIt()
    {
        string me = PartyJobTests.Nick("Hr");
        string a1 = PartyJobTests.Nick("He"), a2 = PartyJobTests.Nick("Hf"), a3 = PartyJobTests.Nick("Hg");
        ToMainMenu(me, a1, a2, a3);
        try
        {
            Party party = ShortParty(a1, a2);
            AskHelp(party);
            Helper(me);
            UntilShown(HelperButton);

            // The party is filled by another player before the help comes: the server has no
            // party to send the helper to (no_gameplay_server) and the game says so.
            lock (GameState.Instance.Sync)
            {
                party.Members.Add(GameState.Instance.PlayerByName(a3));
            }
            Play.Click(HelperButton);
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Helper_Request_Error"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.Equal(0ul, fcPartyManager.Instance.p_party_info._no);
            Assert.Equal(3, party.Members.Count);
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }
}
