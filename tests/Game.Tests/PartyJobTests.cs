using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of issue 14 (raid, deathmatch, ranking match, world boss, guild match), from the main menu
// through the game's own screens against the servers' stand-in.
public class PartyJobTests
{
    const string Stage = "UI_Root/Camera/UIM_Stage/";

    // A fresh account of its own (the stand-in's state lives as long as the test process) with a
    // player named nickname at the main menu, and the other players of the world made beforehand.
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
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", "j14-" + Guid.NewGuid().ToString("N"));
        // The device's activity outlives a launch in this process: its user signs out first.
        com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
        Play.Start();
        Play.ToMainMenu(nickname);
    }

    static void Stop()
    {
        GameRun.Stop();
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", null);
        com.unity3d.player.UnityPlayer.currentActivity.Logout_JalvetixSDK();
    }

    static string Nick(string prefix)
    {
        return prefix + new System.Random().Next(1000, 9999);
    }

    // The main menu's PVP or PVE button, then the quick menu tile of the mission (found by the
    // title the tile shows).
    static void OpenTile(string button, string missionNameKey)
    {
        Play.Click("UI_Root/Camera/UIM_Main/" + button);
        string items = "UI_Root/Camera/UIM_Main/QuickMenu/Base/ScrollView/Items";
        Play.Until(items);
        string title = fcGameText.Instance.GetText(missionNameKey);
        foreach (Transform tile in Commands.Find(items).transform)
        {
            if (tile.Find("Title_Label").GetComponent<UILabel>().text != title)
                continue;
            UICamera.SimulateClick(tile.Find("Slot").gameObject);
            Host.Run(EngineHost.FrameStep);
            return;
        }
        throw new Exception("no tile " + title + "\n" + Play.Screen(items));
    }

    [Fact]
    public void RankingMatchShowsThePlayersOfTheWorldFromTheServer()
    {
        string me = Nick("Rm");
        string rival1 = Nick("Ra"), rival2 = Nick("Rb");
        ToMainMenu(me, rival1, rival2);
        try
        {
            OpenTile("Btn_PVP", "GT_Mission_3001_Name");
            string part = Stage + "UIM_Stage_RankingMatch/Ani/";
            Play.Until(part + "MyInfo");
            Host.Run(0.2f);
            // The player's own entry (its rank among the players of the world) and the others as opponents.
            string mine = Play.Screen(part + "MyInfo");
            Assert.Contains("Name_Label \"Lv.1 " + me + "\"", mine);
            string rank = System.Text.RegularExpressions.Regex.Escape(fcGameText.Instance.GetText("GT_Th")).Replace("\\{Value}", "[0-9,]+");
            Assert.Matches("MyRanking_Label \"" + rank + "\"", mine);
            string screen = Play.Screen(Stage + "UIM_Stage_RankingMatch");
            Assert.Contains(rival1 + "\"", screen);
            Assert.Contains(rival2 + "\"", screen);

            // Refresh asks again and shows the same players.
            Play.Click(part + "Btn_Reflesh");
            Host.Run(1.5f);
            Assert.Contains(rival1 + "\"", Play.Screen(Stage + "UIM_Stage_RankingMatch"));

            // The battle history window asks the server for the player's records (none yet).
            Play.Click(part + "Btn_BattleHistory");
            Play.Until(part + "BattleHistoryWindow/BG/ScrollView");
            Host.Run(0.2f);
            Assert.Contains("HistoryTitle_Label \"" + fcGameText.Instance.GetText("GT_BattleHistory") + "\"", Play.Screen(part + "BattleHistoryWindow"));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void WorldBossShowsTheBossAndThePlayersRecordFromTheServer()
    {
        string me = Nick("Wb");
        ToMainMenu(me, Nick("Wr"));
        try
        {
            OpenTile("Btn_PVE", "GT_Mission_3000_Name");
            string part = Stage + "UIM_Stage_WorldBoss/UI_Left/Ani/";
            Play.Until(part + "Btn_Enter");
            Host.Run(0.5f);
            string screen = Play.Screen(Stage + "UIM_Stage_WorldBoss");
            Assert.Contains(fcGameText.Instance.GetText("GT_Mission_3000_Name"), screen);
            // The server's record: no points yet (rank "-"), the boss of map key 3000 in slot 1.
            Assert.Contains("WorldBossRank_Label \"" + fcGameText.Instance.GetText("GT_Th").Replace("{Value}", "-") + "\"", screen);
            Assert.Equal(0, fcPlayerInfo.Instance.p_worldboss_info._all_rank);
            Assert.Equal(3000, fcPlayerInfo.Instance.p_worldboss_info._player_worldboss_info._info[1].boss_map_key);

            // The rank reward: taken once, then refused with the game's own message.
            Play.Click(part + "Btn_GetReward");
            Host.Run(0.5f);
            Assert.True(fcPlayerInfo.Instance.p_worldboss_info._is_get_rank_reward);
            Play.Click(part + "Btn_GetReward");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains("Message \"" + fcGameText.Instance.GetText("GT_Not_Get_Message") + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void DeathmatchShowsTheRecordAndRefusesTheSeasonRewardBeforeThePlacementMatches()
    {
        ToMainMenu(Nick("Dm"), Nick("Dr"));
        try
        {
            OpenTile("Btn_PVP", "GT_Mission_3003_Name");
            string part = Stage + "UIM_Stage_DeathMatch/Ani/";
            Play.Until(part + "Btn_Enter");
            Host.Run(0.5f);
            // The server's record of a player who has played no match: no wins, rank 0.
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
}
