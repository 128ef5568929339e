using System;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs of the ranking match: the match's result, its history and the defence deck, from the
// ranking match screen through the game's own screens against the servers' stand-in; and the
// ranking boards' scores.
public class RankingJobTests
{
    const string Result = "UI_Root/Camera/UIB_Battle_Common/UIB_DeathMatch_Result/";

    // An account signed in before the test's player (so ranked just above it): its player named
    // name with a Wizard, the class picked on the hero screen; then it signs out.
    static void WizardBefore(string name)
    {
        PartyJobTests.ToMainMenu(name, path =>
        {
            if (path.EndsWith("UIM_CreateHero/BTN_Create"))
                Play.Click("UI_Root/Camera/UIM_CreateHero/Wizard");
            Play.Click(path);
        });
        PartyJobTests.Stop();
    }

    // Battle on the opponent's row (its slot's path) and the skill deck's OK: the ranking match starts.
    static void Fight(string slot)
    {
        Play.Click(slot + "Btn_Battle");
        Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
        Play.Until("BattleSceneObject");
        PartyJobTests.RunUntil(() => fcBattleManager.Instance.p_character_list.Count == 2);
    }

    // The operator command @die brings the player's hero down: the match is lost, the result
    // screen; OK ends the battle and the title bar's home leads back to the main menu.
    static void LoseAndGoHome()
    {
        PartyJobTests.TypeInChat("@die");
        Play.Until(Result + "Lose");
        Play.Click(Result + "Btn_Ok");
        Play.Until("MainSceneObject");
        Play.Until("UI_Root/Camera/UIM_Stage/SV_WorldMap");
        Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
        Play.Until("UI_Root/Camera/UIM_Main/StartButton");
    }

    // A row of the ranking board opens the popup of the player it ranks; its info shows that
    // player from the server: its hero, its skill stones and its records. The player is another
    // device's, with the skill stone of @angel 2001 in its deck and the world boss (300 points)
    // brought down by the auto attack of its tutorial; the world boss board's row of it opens it.
    [Fact]
    public void RankingRowOpensThePlayersPopupAndItsInfo()
    {
        string name = PartyJobTests.Nick("Ro");
        PartyJobTests.ToMainMenu(PartyJobTests.Nick("Rr"));
        try
        {
            using (OtherPlayer other = new OtherPlayer("party-" + Guid.NewGuid().ToString("N")))
            {
                other.ToMainMenu(name);
                SocialJobTests.ConnectChat(other);
                other.Click("UI_Global/Camera/UIG_Chat/SimpleChatUI/Btn_ShowChatUI");
                other.Type("UI_Global/Camera/UIG_Chat/ChatUI/InputChat", "@angel 2001");
                other.Click("UI_Global/Camera/UIG_Chat/ChatUI/Btn_Close");
                PartyJobTests.OpenTile(other, "Btn_PVE", "GT_Mission_3000_Name");
                other.Click("UI_Root/Camera/UIM_Stage/UIM_Stage_WorldBoss/UI_Left/Ani/Btn_Enter");
                string select = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
                other.Click(select + "SkillList_Grid/SkillItem1");
                other.Click(select + "Skill_0");
                other.Click(select + "Btn_OK");
                other.Click("UI_Root/Camera/UIB_Battle_Common/UIB_Battle_Worldboss/Btn_Finish");
                other.Until("UI_Root/Camera/UIM_Stage/UIM_Stage_WorldBoss/UI_Left/Ani/Btn_Enter");
            }
            const string ranking = "UI_Root/Camera/UIM_Ranking/";
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Rank");
            Play.Until(ranking + "Part_ScrollView/Part_ScrollView/Grid/UIM_Ranking_PartItem");
            Host.Run(0.5f);
            foreach (Transform part in Commands.Find(ranking + "Part_ScrollView/Part_ScrollView/Grid").transform)
                if (part.Find("Part_Label").GetComponent<UILabel>().text == fcGameText.Instance.GetText("GT_Ranking_Tab_WorldBoss"))
                    Play.Click(Play.PathOf(part.Find("Background")));
            // The board's rows from the server: the player's row with its 300 points.
            string points = fcGameText.Instance.GetText("GT_Point").Replace("{Value}", "300");
            Transform row = null;
            PartyJobTests.RunUntil(() =>
            {
                foreach (Transform item in Commands.Find(ranking + "ScrollView/Grid").transform)
                    if (item.Find("Player/Name_Label").GetComponent<UILabel>().text == name && item.Find("Player/Player_Point_Label").GetComponent<UILabel>().text == points)
                        row = item;
                return row != null;
            });
            string rank = row.Find("Rank_Label").GetComponent<UILabel>().text;
            Play.Click(Play.PathOf(row.Find("ClickBG")));
            Play.Until(ranking + "UIM_Rank_Popup/BG/Btn_Info");
            Assert.Contains("Name_Label \"" + name + "\"", Play.Screen(ranking + "UIM_Rank_Popup"));

            Play.Click(ranking + "UIM_Rank_Popup/BG/Btn_Info");
            string info = "UI_Global/Camera/UIM_TitleBar/UIM_OtherPlayerInfo/Hero/";
            Play.Until(info + "PlayerName_Label");
            Assert.EndsWith(" " + name, Commands.Find(info + "PlayerName_Label").GetComponent<UILabel>().text);
            Play.Click(info + "OtherPlayerAngelstone");
            Play.Until(info + "SelectObject_OtherPlayerAngelstone/SelectObject/PlayerAngelstone/ScrollView/Items/UIM_OtherPlayerInfo_SkillItem");
            Assert.Contains("SkillNameLabel \"" + fcGameText.Instance.GetText("GT_Skill_Name_2001") + "\"", Play.Screen(info + "SelectObject_OtherPlayerAngelstone"));
            Assert.Contains("AngelStonePoint_Label \"" + fcGameText.Instance.GetText("GT_Skill_Battle_Point") + "\\n10\"", Play.Screen(info + "SelectObject_OtherPlayerAngelstone"));
            Play.Click(info + "OtherPlayerRank");
            string shown = points + "\\n\\n" + fcGameText.Instance.GetText("GT_Main_Rank") + " : " + rank;
            PartyJobTests.RunUntil(() => Play.Screen(info + "SelectObject_OtherPlayerRank").Contains(shown));
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    [Fact]
    public void RankingMatchWonTakesTheOpponentsRankShownOnTheResultScreen()
    {
        string me = PartyJobTests.Nick("Kw"), rival = PartyJobTests.Nick("Kr");
        WizardBefore(rival);
        PartyJobTests.ToMainMenu(me);
        try
        {
            // The opponent (ranked just above) fights with a wizard, the player's knight beats it.
            int mine = GameState.Instance.RankingMatchRanks(1).IndexOf(GameState.Instance.PlayerByName(me)) + 1;
            Fight(PartyJobTests.RankingMatchSlotOf(rival));
            // The server fights both heroes; the result screen: won, the player's new rank (the
            // opponent's) and the climb of one on the player's row.
            Play.Until(Result + "Win", 120f);
            string result = Play.Screen(Result.TrimEnd('/'));
            string rank = fcGameText.Instance.GetNumberComma(mine - 1);
            Assert.Contains("Rating_Label \"" + rank + "\"", result);
            string row = Play.Screen(Result + "MyTeam_Grid");
            Assert.Contains(me + "\"", row);
            Assert.Contains("Up", row);
            Assert.Contains("Rank_Label \"1\"", row);
            Assert.Contains("KillCount \"" + rank + "\"", row);
            Assert.Contains("Down", Play.Screen(Result + "EnemyTeam_Grid"));

            // OK ends the battle (back to the stage map); home, and the ranking match screen shows
            // the player at its new rank; the opponent is ranked below it.
            Play.Click(Result + "Btn_Ok");
            Play.Until("MainSceneObject");
            Play.Until("UI_Root/Camera/UIM_Stage/SV_WorldMap");
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Until("UI_Root/Camera/UIM_Main/StartButton");
            System.Collections.Generic.List<Player> ranks = GameState.Instance.RankingMatchRanks(1);
            Assert.Equal(mine, ranks.IndexOf(GameState.Instance.PlayerByName(rival)) + 1);
            // An opponent the screen lists: the player now just above (the opponent when none is).
            PartyJobTests.RankingMatchSlotOf(mine >= 3 ? ranks[mine - 3].Name : rival);
            Assert.Contains("MyRanking_Label \"" + fcGameText.Instance.GetText("GT_Th").Replace("{Value}", rank) + "\"", Play.Screen(PartyJobTests.RankingMatch + "MyInfo"));
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    [Fact]
    public void RankingMatchHistoryShowsTheTwoMatchesPlayed()
    {
        string me = PartyJobTests.Nick("Hm");
        PartyJobTests.ToMainMenu(me);
        try
        {
            // Two of the opponents the screen offers (the players ranked nearest above).
            System.Collections.Generic.List<Player> ranks = GameState.Instance.RankingMatchRanks(1);
            int mine = ranks.IndexOf(GameState.Instance.PlayerByName(me));
            System.Collections.Generic.List<Player> offered = ranks.GetRange(Math.Max(0, mine - 4), Math.Min(5, ranks.Count - Math.Max(0, mine - 4)));
            offered.RemoveAt(offered.IndexOf(GameState.Instance.PlayerByName(me)));
            string first = offered[0].Name, second = offered[1].Name;
            // 50 carat (the operator command typed in the chat) for the server to end the wait
            // after the first match (its cost).
            PartyJobTests.TypeInChat("@carat 50");
            Fight(PartyJobTests.RankingMatchSlotOf(first));
            LoseAndGoHome();
            // The wait follows the match; refresh offers to end it for carat; OK.
            string slot = PartyJobTests.RankingMatchSlotOf(second);
            Assert.True(Commands.Find(PartyJobTests.RankingMatch + "CoolTimeBG").activeInHierarchy);
            Play.Click(PartyJobTests.RankingMatch + "Btn_Reflesh");
            Play.Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            PartyJobTests.RunUntil(() => !Commands.Find(PartyJobTests.RankingMatch + "CoolTimeBG").activeInHierarchy);
            Fight(slot);
            LoseAndGoHome();

            // The history window: the two matches from the server, the latest first, both lost.
            PartyJobTests.RankingMatchSlotOf(second);
            Play.Click(PartyJobTests.RankingMatch + "Btn_BattleHistory");
            string grid = PartyJobTests.RankingMatch + "BattleHistoryWindow/BG/ScrollView/Grid";
            PartyJobTests.RunUntil(() => Commands.Find(grid).transform.childCount == 2);
            string list = Play.Screen(grid);
            Assert.InRange(list.IndexOf(second + "\""), 0, list.IndexOf(first + "\""));
            Assert.DoesNotContain("Win", Play.Screen(grid));
            Assert.Contains("Time_Label \"" + fcGameText.Instance.GetText("GT_Old_Time").Replace("{Time}", fcGameText.Instance.GetOnePartTimeString(0)) + "\"", Play.Screen(grid));
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    [Fact]
    public void DefenceDeckIsSavedAndShownWhenOpenedAgain()
    {
        string me = PartyJobTests.Nick("Dd");
        PartyJobTests.ToMainMenu(me);
        try
        {
            // The skill stone of the operator command @angel typed in the chat, then the defence
            // deck's window from the ranking match screen: the stone into the first slot, OK.
            PartyJobTests.TypeInChat("@angel 2001");
            PartyJobTests.RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(2001) != null);
            PartyJobTests.RankingMatchSlotOf(PartyJobTests.RankedAbove(me));
            Play.Click(PartyJobTests.RankingMatch + "Btn_SaveDeck");
            string select = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
            Play.Click(select + "SkillList_Grid/SkillItem1");
            Play.Click(select + "Skill_0");
            Play.Click(select + "Btn_OK");

            // The server keeps it as the defence deck and sends it back: the game's message.
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Deck_Save_Success"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            SkillDeckListInfo kept = GameState.Instance.PlayerByName(me).SkillDecks[(ushort)fcE_DECK_TYPE.RankingMatchDefense];
            Assert.Equal(1, kept.count);
            Assert.Equal(2001, kept.info[0].skill_key);
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // Opened again, the window shows the saved deck: the stone marked as in the deck.
            Play.Click(PartyJobTests.RankingMatch + "Btn_SaveDeck");
            Play.Until(select + "SkillList_Grid/SkillItem1");
            Assert.Equal(2001, fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcE_DECK_TYPE.RankingMatchDefense)[0]._skill_key);
            Assert.True(Commands.Find(select + "SkillList_Grid/SkillItem1/Select").activeInHierarchy);
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    [Fact]
    public void WaitAfterAMatchIsNotEndedWithoutTheCaratItCosts()
    {
        string me = PartyJobTests.Nick("Wm");
        PartyJobTests.ToMainMenu(me);
        try
        {
            string rival = PartyJobTests.RankedAbove(me);
            Fight(PartyJobTests.RankingMatchSlotOf(rival));
            LoseAndGoHome();
            // The wait; refresh offers to end it for carat; the player has none: the game's own
            // message, and the server's wait stays.
            PartyJobTests.RankingMatchSlotOf(rival);
            Play.Click(PartyJobTests.RankingMatch + "Btn_Reflesh");
            Play.Click("UI_Global/Camera/UIG_Purchase/PurchaseWindow/BG/Btn_Ok");
            Play.Until(Play.MessageBox + "Buttons/OKButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Shop_Message"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.True(GameState.Instance.PlayerByName(me).RankingMatchCooltimeEnd > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Assert.True(Commands.Find(PartyJobTests.RankingMatch + "CoolTimeBG").activeInHierarchy);
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }
    [Fact]
    public void RankingRewardOfTheRankIsGivenOnceAndRefusedWhenTakenAgain()
    {
        string me = PartyJobTests.Nick("Rw");
        PartyJobTests.ToMainMenu(me);
        try
        {
            string rival = PartyJobTests.RankedAbove(me);
            // Get reward on the ranking match screen: the server gives the reward of the player's
            // rank (its points into the ranking match shop's currency) and the game's reward box
            // shows the points and the rank.
            PartyJobTests.RankingMatchSlotOf(rival);
            Assert.True(Commands.Find(PartyJobTests.RankingMatch + "Btn_GetReward/Is_GetReward").activeInHierarchy);
            int rank = GameState.Instance.RankingMatchRanks(1).IndexOf(GameState.Instance.PlayerByName(me)) + 1;
            Play.Click(PartyJobTests.RankingMatch + "Btn_GetReward");
            string box = "UI_Global/Camera/UIG_Contents_GetRewardWindow/BG/";
            Play.Until(box + "Reward/Reward1");
            int points = fcPlayerInfo.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BattleZonePoint);
            Assert.True(points > 0);
            string shown = Play.Screen(box.TrimEnd('/'));
            Assert.Contains("Reward_Label1 \"" + fcGameText.Instance.GetNumberComma(points) + "\"", shown);
            Assert.Contains("Rank_Label \"" + fcGameText.Instance.GetText("GT_Th").Replace("{Value}", fcGameText.Instance.GetNumberComma(rank)), shown);
            Assert.False(Commands.Find(PartyJobTests.RankingMatch + "Btn_GetReward/Is_GetReward").activeInHierarchy);
            Play.Click(box + "Btn_OK");

            // Home and the ranking match screen again: the server says it was taken, and the
            // button gives the game's own message; the points stay as they were.
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Until("UI_Root/Camera/UIM_Main/StartButton");
            PartyJobTests.RankingMatchSlotOf(rival);
            Play.Click(PartyJobTests.RankingMatch + "Btn_GetReward");
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            Assert.Contains(fcGameText.Instance.GetText("GT_Not_Get_Message"), Play.Screen(Play.MessageBox.TrimEnd('/')));
            Assert.True(GameState.Instance.PlayerByName(me).RankingMatchRewarded);
            Assert.Equal(points, fcPlayerInfo.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BattleZonePoint));
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }

    [Fact]
    public void BattlePowerBoardShowsThePowerOfTheEquippedWeapon()
    {
        PartyJobTests.ToMainMenu(PartyJobTests.Nick("Bp"));
        try
        {
            // The hero screen: the Knight's blade (equip point 20) from the inventory, Equip; the
            // main menu shows the power the game counts.
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Hero");
            string inven = "UI_Root/Camera/UIM_HeroInfo_Scene_Equip/UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_Inven/";
            Play.Click(ItemsJobTests.InvenCell(inven + "ScrollView_Inven/", 1006));
            Play.Click(inven + "UIM_Popup_ItemInfo/Btn_Action");
            PartyJobTests.RunUntil(() => fcPlayerInfo.Instance.GetBattlePoint() == 20);
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");

            // The ranking's battle power board (its first tab): the server's score of the player
            // is the same power, shown on the player's own row once its page is open.
            string ranking = "UI_Root/Camera/UIM_Ranking/";
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Rank");
            Play.Click(ranking + "Part_ScrollView/Part_ScrollView/Grid/UIM_Ranking_PartItem/Background");
            // A page has come once its number shows and its rows are built, or the player's own row.
            GameObject mine = Commands.Find(ranking + "Info/Player");
            for (int page = 1; ; page++)
            {
                PartyJobTests.RunUntil(() => mine.activeInHierarchy || Play.Screen(ranking + "PageUI").Contains("\"" + page + " / ") && Commands.Find(ranking + "ScrollView/Grid").transform.childCount > 0);
                if (mine.activeInHierarchy)
                    break;
                Play.Click(ranking + "PageUI/Btn_Next");
            }
            Assert.Contains("Point_Label \"" + fcGameText.Instance.GetText("GT_Power_Score").Replace("{Value}", "20") + "\"", Play.Screen(ranking + "Info"));
        }
        finally
        {
            PartyJobTests.Stop();
        }
    }
}
