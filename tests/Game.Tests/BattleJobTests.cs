using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs of stages and battle: stage choice, the battle, its result and rewards.
public class BattleJobTests
{
    const string Stage = "UI_Root/Camera/UIM_Stage/";
    const string Battle = "UI_Root/Camera/UIB_Battle_Common/";

    // The stage screen starts the chosen mission (StartBattleAck → battle scene), the battle
    // loads the stage's characters, normal attacks bring the monsters down, the mission is
    // cleared, the result shows the reward and OK takes the player back to the main scene with
    // the mission's gold.
    [Fact]
    public void AStageBattleIsFoughtToItsResultAndTheRewardReachesThePlayer()
    {
        ItemsJobTests.Start("battle");
        try
        {
            Play.ToMainMenu("BattleHero");
            Play.Click("UI_Root/Camera/UIM_Main/StartButton");
            Play.Click(Stage + "SV_WorldMap/WorldMap/Stage1/Enter_Stage1");
            Play.Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
            Assert.Contains("StageTitle \"" + fcGameText.Instance.GetText("GT_Mission_Name_2001") + "\"", Play.Screen(Stage + "UI_Stage_Normal"));
            Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
            Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
            Play.Until("BattleSceneObject");
            Assert.Equal(2001, (int)fcBattleManager.Instance._mission_data._key);

            Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
            // The player's hero and the stage's two goblins.
            Assert.Equal(3, fcBattleManager.Instance.p_character_list.Count);

            for (int i = 0; i < 20 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            Assert.Equal(fcE_BATTLEROOM_STATE.GameClear, fcBattleManager.Instance.p_battle_room_state);

            string result = Battle + "GameResult/UIB_RewardUI/";
            Play.Until(result + "UI/ClearButton/Type_1/BTN_Ok", 120f);
            Assert.Equal(500, fcPlayerInfo.Instance.p_drop_gold);
            // The result screen ignores a press within a second (real time) of the last one.
            System.Threading.Thread.Sleep(1100);
            Host.Run(5f);
            Play.Click(result + "UI/ClearButton/Type_1/BTN_Ok");

            Play.Until("MainSceneObject");
            RunUntil(() => Play.Screen("UI_Global/Camera/UIM_TitleBar").Contains("Label_Money \"750\""));
            Assert.Equal(fcE_GAMESCENE_TYPE.MainScene, fcGameManager.Instance.p_eCurrentGameSceneType);
            // With the mission gold event's bonus (AClearDuringTheGoldEventShowsItsBonus).
            Assert.Equal(750, fcPlayerInfo.Instance.p_base_info.m_gold);
            Assert.Contains("Label_Money \"750\"", Play.Screen("UI_Global/Camera/UIM_TitleBar"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // A new account of its own to the main menu.
    static void Begin(string nickname)
    {
        ItemsJobTests.Start("battle-" + Guid.NewGuid().ToString("N"));
        Play.ToMainMenu(nickname);
    }

    // The first stage's mission from the main menu to the skill select before the battle.
    static void ToMission()
    {
        Play.Click("UI_Root/Camera/UIM_Main/StartButton");
        Play.Click(Stage + "SV_WorldMap/WorldMap/Stage1/Enter_Stage1");
        Play.Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem");
        Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
    }

    // From the main menu: the first stage's mission fought with normal attacks to its clear; the
    // path of its result screen.
    internal static string ClearFirstMission()
    {
        ToMission();
        Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
        Play.Until("BattleSceneObject");
        Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
        RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run);
        for (int i = 0; i < 20 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
        {
            Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
            Host.Run(0.5f);
        }
        string result = Battle + "GameResult/UIB_RewardUI/UI/";
        Play.Until(result + "ClearButton/Type_1/BTN_Ok", 120f);
        return result;
    }

    // The result's OK (it takes a press a second (real time) after the last): back to the stage screen.
    internal static void LeaveResult()
    {
        System.Threading.Thread.Sleep(1100);
        Host.Run(5f);
        Play.Click(Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Ok");
        Play.Until("MainSceneObject");
        Play.Until(Stage + "UI_Confirm/PopupAni/OKButton");
    }

    // A clear's experience (the mission's 100) goes to the hero played: at its level's full 100
    // (CharacterLevel) it rises to level 2 (UpdateHeroLevelAndExpAck), which the result shows.
    [Fact]
    public void AClearRaisesTheHerosExperienceAndAtItsFullItsLevel()
    {
        try
        {
            Begin("BattleExp");
            Assert.Equal(1, fcPlayerInfo.Instance.m_PlayerHero.p_level);
            string result = ClearFirstMission();
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_level == 2);
            Assert.Equal(2, fcPlayerInfo.Instance.m_PlayerHero.p_level);
            Assert.Equal(0u, fcPlayerInfo.Instance.m_PlayerHero.p_exp);
            RunUntil(() => Play.Screen(result + "Value_HeroLevel").Contains("\"2\""));
            Assert.Contains("Value_HeroLevel \"2\"", Play.Screen(result + "Value_HeroLevel"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // Events.txt's mission gold event (+50 %) runs: a clear's 500 gold brings 250 more
    // (BattleRewardListAck's event_gold), which the result shows as the event's bonus.
    [Fact]
    public void AClearDuringTheGoldEventShowsItsBonus()
    {
        try
        {
            Begin("BattleEvent");
            string result = ClearFirstMission();
            string bonus = fcGameText.Instance.GetText("GT_Gold_Bonus_Event").Replace("{n}", "250");
            RunUntil(() => Play.Screen(result + "Value_GoldBonus").Contains(bonus), 20f);
            Assert.Contains("Value_GoldBonus \"" + bonus + "\"", Play.Screen(result + "Value_GoldBonus"));
            RunUntil(() => Play.Screen(result + "Value_Gold").Contains("\"750\""));
            Assert.Equal(750, fcPlayerInfo.Instance.p_base_info.m_gold);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The battle zone (the PVP list's second row, open at level 60): the server sends the
    // fighters' scores (BattleScoreAck) at the start and at each kill; the score board, held open
    // by its button, shows the hero's row with its kills, and the result shows the kills made.
    [Fact]
    public void TheBattleZoneShowsTheHerosKillsOnItsScoreBoardAndResult()
    {
        try
        {
            ToBattleZone("ZoneHero");
            Play.Until(Battle + "UIB_BattleUI_Right/BattleStateInfo");
            int enemies = fcBattleManager.Instance.p_character_list.Count - 1;
            Commands.Execute("press " + Battle + "UIB_BattleUI_Right/BattleStateInfo", Play.Output);
            string row = Battle + "BattleState/UIB_BattleState/Player1/";
            RunUntil(() => Play.Screen(row + "Kill").Contains("\"" + enemies + "\""), 30f);
            Assert.Contains("Kill \"" + enemies + "\"", Play.Screen(row + "Kill"));
            Assert.Contains("ZoneHero", Play.Screen(row + "Name"));
            Commands.Execute("release", Play.Output);
            Assert.DoesNotContain("Kill", Play.Screen(Battle + "BattleState"));
            Play.Until(Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Ok", 120f);
            Assert.Contains("Value_HeroKill \"" + enemies + "\"", Play.Screen(Battle + "GameResult/UIB_RewardUI/UI/Value_HeroKill"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    static void RunUntil(Func<bool> done, float seconds = 10f)
    {
        for (float t = 0f; t < seconds && !done(); t += 0.1f)
            Host.Run(0.1f);
    }

    static fcCharacter Enemy(int battleId)
    {
        return fcBattleManager.Instance.GetCharacter(battleId);
    }

    // The skill stone (given by the operator command @angel) goes into the deck's first slot on
    // the skill select before the battle (UpdateDeckInfoReq); in the battle it sits on the first
    // skill button, its use (UseSkillReq) takes its mana, starts its cooldown and brings a goblin
    // down at once (the skill's damage); within the cooldown the button makes a normal attack,
    // and normal attacks bring the other goblin down: the mission is cleared.
    [Fact]
    public void ASkillChosenBeforeTheBattleIsUsedInItAndNormalAttacksFinishTheStage()
    {
        try
        {
            Begin("BattleSkill");
            ItemsJobTests.Admin("@angel 2001");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(2001) != null);
            Assert.NotNull(fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(2001));

            ToMission();
            string select = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
            Play.Until(select + "SkillList_Grid/SkillItem1");
            string name = fcGameText.Instance.GetText("GT_Skill_Name_2001");
            Assert.Contains("SkillName \"Lv.1 " + name + "\"", Play.Screen(select + "SkillList_Grid"));
            Play.Click(select + "SkillList_Grid/SkillItem1");
            Play.Click(select + "Skill_0");
            Play.Click(select + "Btn_OK");
            Play.Until("BattleSceneObject");
            Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
            List<fcSkillSlotInfo> deck = fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcE_DECK_TYPE.Normal);
            Assert.Equal(2001, deck[0]._skill_key);
            fcSkill skill = fcPlayerInfo.Instance.m_PlayerHero.p_battle_skill_list[2001];
            Assert.Same(skill, fcUIManager.Instance.p_battle_ui.p_battle_ui.GetSkill(1));

            RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run);
            Play.Click(Battle + "UIB_BattleUI_Right/SkillList/Skill1");
            RunUntil(() => Enemy(101).p_hp == 0);
            // 50 attack × 150 % + 100 less the goblin's 5 defense is more than its 150 HP.
            Assert.Equal(0, Enemy(101).p_hp);
            Assert.Equal(150, Enemy(102).p_hp);
            Assert.False(Enemy(101).p_live);
            // The characters have their (blank) models, so the server's AI states are applied in
            // the battle: the hero is in its skill attack, the goblin is dead.
            RunUntil(() => Enemy(101).p_current_ai_state == fcE_AI_STATE.Dead, 1f);
            Assert.Equal(fcE_AI_STATE.Dead, Enemy(101).p_current_ai_state);
            Assert.Equal(fcE_AI_STATE.SkillAttack, fcPlayerInfo.Instance.m_PlayerHero.p_current_ai_state);
            // The skill's 10 mana of the hero's 100, and its 5 s cooldown runs.
            Assert.Equal(90, fcPlayerInfo.Instance.m_PlayerHero.p_mana);
            Assert.False(skill.IsUseSkillTime());

            // Within the cooldown the game makes the button a normal attack (45 damage).
            Play.Click(Battle + "UIB_BattleUI_Right/SkillList/Skill1");
            RunUntil(() => Enemy(102).p_hp < 150);
            Assert.Equal(105, Enemy(102).p_hp);
            Assert.Equal(90, fcPlayerInfo.Instance.m_PlayerHero.p_mana);

            for (int i = 0; i < 20 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            Assert.Equal(fcE_BATTLEROOM_STATE.GameClear, fcBattleManager.Instance.p_battle_room_state);
            Assert.Equal(0, Enemy(102).p_hp);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The battle zone (the PVP list's second row, open at level 60), entered by a new level-60 hero.
    static void ToBattleZone(string nickname)
    {
        Begin(nickname);
        ItemsJobTests.Admin("@hlevel 60");
        RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_level == 60);
        Play.Click("UI_Root/Camera/UIM_Main/StartButton");
        Play.Click(Stage + "SV_WorldMap/WorldMap/PVP");
        Play.Click(Stage + "UI_Mission/UI/SV_Mission/Grid/MissionItem[1]");
        Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
        Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
    }

    static void ToBattle(string nickname)
    {
        Begin(nickname);
        ToMission();
        Play.Click("UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/Btn_OK");
        Play.Until("BattleSceneObject");
        Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
        RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run);
    }

    // The goblins hit the hero on the battle's clock (its HP falls with no button pressed); the
    // auto button (AutoTargetReq) lets the hero fight by itself until the stage is cleared.
    [Fact]
    public void MonstersHitTheHeroAndAutoModeFightsTheStageToItsEnd()
    {
        try
        {
            ToBattle("BattleAuto");
            // Tutorial 1 ended in auto battle, which the game keeps on: a touch turns it off.
            Assert.True(fcUserConfig.Instance.p_auto_target_battle);
            Play.Click(Battle + "UIB_BattleUI_Right/BTN_Auto");
            RunUntil(() => !fcUserConfig.Instance.p_auto_target_battle, 2f);
            fcCharacter hero = fcPlayerInfo.Instance.m_PlayerHero;
            // Goblins that are down leave the battle once they have faded out.
            fcCharacter goblin1 = Enemy(101), goblin2 = Enemy(102);
            int full = hero.p_hp;
            RunUntil(() => hero.p_hp < full);
            // Two goblins (attack 20) against the hero's defense 40: 1 a hit each.
            Assert.True(hero.p_hp < full && hero.p_hp > full - 20, "hero HP " + hero.p_hp);
            Assert.Equal(150, Enemy(101).p_hp);
            // They walk up to the hero (AttackMove on the server's path, the game's own AI).
            RunUntil(() => (goblin1.p_Position - hero.p_Position).magnitude < 3f);
            Assert.True((goblin1.p_Position - hero.p_Position).magnitude < 3f, "goblin at " + goblin1.p_Position);
            Assert.Equal(fcE_AI_STATE.AttackMove, goblin1.p_current_ai_state);

            Assert.False(fcUserConfig.Instance.p_auto_target_battle);
            Play.Click(Battle + "UIB_BattleUI_Right/BTN_Auto");
            RunUntil(() => fcUserConfig.Instance.p_auto_target_battle, 2f);
            Assert.True(fcUserConfig.Instance.p_auto_target_battle);
            RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameClear, 30f);
            Assert.Equal(fcE_BATTLEROOM_STATE.GameClear, fcBattleManager.Instance.p_battle_room_state);
            Assert.Equal(0, goblin1.p_hp);
            Assert.Equal(0, goblin2.p_hp);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The hero goes down (the operator command @die): GameOver, and the result screen offers
    // resurrection. With too little carat the game refuses it (GT_Resurrection_Empty_Cash); with
    // the cost (10 carat) the hero stands again (ResurrectionReq) with its HP, the carat is
    // taken, and the battle goes on to its end.
    [Fact]
    public void AHeroDownRisesAgainForItsCostInCaratAndNotWithout()
    {
        try
        {
            ToBattle("BattleRise");
            fcCharacter hero = fcPlayerInfo.Instance.m_PlayerHero;
            ItemsJobTests.Admin("@die");
            RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameOver);
            Assert.Equal(0, hero.p_hp);

            string rise = Battle + "GameResult/UIB_RewardUI/UI/FailedButton/Type_3/BTN_Resurrection";
            // The result screen takes a press once its items are shown and a second (real time)
            // after the last one.
            Play.Until(rise);
            Assert.Contains("Label \"" + fcGameText.Instance.GetText("GT_Faild_Revive").Replace("{Value}", "10") + "\"", Play.Screen(rise));
            System.Threading.Thread.Sleep(1100);
            Host.Run(5f);
            Play.Click(rise);
            Play.Until(Play.MessageBox + "Buttons/CenterButton");
            string refusal = fcGameText.Instance.GetText("GT_Resurrection_Empty_Cash");
            Assert.Contains("Message \"" + refusal + "\"", Play.Screen(Play.MessageBox.TrimEnd('/')));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            Assert.Equal(0, hero.p_hp);

            ItemsJobTests.Admin("@carat 15");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_carat == 15);
            System.Threading.Thread.Sleep(1100);
            Play.Click(rise);
            RunUntil(() => hero.p_hp > 0);
            Assert.True(hero.p_hp > 900, "hero HP " + hero.p_hp);
            Assert.Equal(1, fcPlayerInfo.Instance.p_resurrection_count);
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_carat == 5);
            Assert.Equal(5, fcPlayerInfo.Instance.p_base_info.m_carat);
            Assert.Equal(fcE_BATTLEROOM_STATE.Run, fcBattleManager.Instance.p_battle_room_state);

            for (int i = 0; i < 20 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            Assert.Equal(fcE_BATTLEROOM_STATE.GameClear, fcBattleManager.Instance.p_battle_room_state);
            // A clear after a resurrection has grade C (the client's rule), and so has its record.
            RunUntil(() => fcBattleRecordManager.Instance.GetMissionGrade(2001) == fcE_MISSION_CLEAR_GRADE.C);
            Assert.Equal(fcE_MISSION_CLEAR_GRADE.C, fcBattleManager.Instance.p_clear_grade);
            Assert.Equal(fcE_MISSION_CLEAR_GRADE.C, fcBattleRecordManager.Instance.GetMissionGrade(2001));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // A goblin brought down drops a potion (its count on the potion button); the goblins' hits
    // have cost the hero some HP, and the potion button (UsePotionReq) brings it back (30 % of
    // the full HP, up to full) and the count falls.
    [Fact]
    public void AFallenGoblinDropsAPotionThatGivesTheHeroItsHpBack()
    {
        try
        {
            ToBattle("BattlePotion");
            fcCharacter hero = fcPlayerInfo.Instance.m_PlayerHero;
            int full = hero.p_hp;
            for (int i = 0; i < 10 && Enemy(101).p_hp > 0; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            RunUntil(() => fcBattleManager.Instance.p_potion_count == 1);
            Assert.Equal(1, fcBattleManager.Instance.p_potion_count);
            Assert.Contains("LabelReturn \"1\"", Play.Screen(Battle + "UIB_BattleUI_Right/BTN_Buff"));
            Assert.True(hero.p_hp < full, "hero HP " + hero.p_hp + " max " + hero.p_max_hp);

            Play.Click(Battle + "UIB_BattleUI_Right/BTN_Buff");
            RunUntil(() => fcBattleManager.Instance.p_potion_count == 0);
            Assert.Equal(0, fcBattleManager.Instance.p_potion_count);
            // Full again (a goblin's hit may land right after).
            Assert.InRange(hero.p_hp, full - 2, full);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // A stage battle is seen through the camera its map names (MapInfo Camera), as the tutorial's
    // is: the battle's main camera (Camera.main), which a goblin's dropped potion starts from.
    [Fact]
    public void AStageBattleIsSeenThroughItsMapsCamera()
    {
        try
        {
            ToBattle("CameraHero");
            Assert.Contains("Main Camera", Play.Screen("BattleCamera"));
            Assert.Same(Commands.Find("BattleCamera/Main Camera").GetComponent<Camera>(), Camera.main);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // Tutorial 1 turned the move guide off (its mission has none); in the next stage battle the
    // guide (Guide_Circle) shows again once the hero has stood 3 seconds out of combat.
    [Fact]
    public void TheMoveGuideShowsAgainInTheStageBattleAfterTheTutorial()
    {
        try
        {
            ToBattle("GuideHero");
            RunUntil(() => Play.Screen().Contains("Guide_Circle"), 4.5f);
            Assert.Contains("Guide_Circle", Play.Screen());
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // After a clear the result's Again button (StartBattleReq with is_restart) starts the same
    // mission anew: the goblins stand again with their full HP and can be brought down again.
    [Fact]
    public void AClearedStageIsPlayedAgainFromItsResult()
    {
        try
        {
            ToBattle("BattleAgain");
            for (int i = 0; i < 20 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            string again = Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Again";
            Play.Until(again, 120f);
            System.Threading.Thread.Sleep(1100);
            Host.Run(5f);
            Play.Click(again);
            RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run && Enemy(101) != null && Enemy(101).p_hp == 150, 60f);
            Assert.Equal(fcE_BATTLEROOM_STATE.Run, fcBattleManager.Instance.p_battle_room_state);
            Assert.Equal(150, Enemy(101).p_hp);
            Assert.Equal(150, Enemy(102).p_hp);

            Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
            for (int i = 0; i < 20 && fcBattleManager.Instance.p_battle_room_state != fcE_BATTLEROOM_STATE.GameClear; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            Assert.Equal(fcE_BATTLEROOM_STATE.GameClear, fcBattleManager.Instance.p_battle_room_state);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The path from the root of the first object of that name under the path given.
    static string PathOf(string under, string name)
    {
        foreach (Transform t in Play.Until(under).GetComponentsInChildren<Transform>(true))
            if (t.name == name)
            {
                string path = t.name;
                for (Transform p = t.parent; p != null; p = p.parent)
                    path = p.name + "/" + path;
                return path;
            }
        throw new Exception("no " + name + " under " + under);
    }

    // The skill stones and decks are kept by the server: the hero goes into the battle with the
    // skill stone in its deck, leaves it, and after a re-entry (the server select, the game's own
    // path) the entry brings the stone (AngelStoneListAck) and the deck (UpdateDeckInfoListAck) back.
    [Fact]
    public void TheSkillStoneAndItsDeckComeBackAtTheNextEntry()
    {
        try
        {
            Begin("BattleKeep");
            ItemsJobTests.Admin("@angel 2001");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(2001) != null);
            ToMission();
            string select = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
            Play.Click(select + "SkillList_Grid/SkillItem1");
            Play.Click(select + "Skill_0");
            Play.Click(select + "Btn_OK");
            Play.Until("BattleSceneObject");
            Play.Until(Battle + "UIB_BattleUI_Right/NormalAttack");
            ItemsJobTests.Admin("@die");
            string quit = Battle + "GameResult/UIB_RewardUI/UI/FailedButton/Type_3/BTN_Main";
            Play.Until(quit);
            System.Threading.Thread.Sleep(1100);
            Host.Run(5f);
            Play.Click(quit);
            Play.Until("MainSceneObject");
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");

            string main = "UI_Root/Camera/UIM_Main";
            Play.Click(PathOf(main, "Btn_PlayerInfo"));
            Play.Click(main + "/Tween_PlayerInfo/PlayerInfo/Btn_ServerChange");
            Play.Click("UI_Root/Camera/UIS_ServerSelect/Btn_Enter");
            Play.Until(main + "/StartButton");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(2001) != null);
            Assert.NotNull(fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(2001));
            List<fcSkillSlotInfo> deck = fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcE_DECK_TYPE.Normal);
            Assert.Equal(2001, deck[0]._skill_key);
            Assert.Equal(0, deck[0]._slot_index);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The battle zone's return (BTN_Return, BattleZoneReturnReq): the hero is in its Return state
    // while the gauge runs out the countdown (the data's BattleZoneReturnTime) and then stands at the
    // map's start point (WarpPositionAck), where the battle placed it, with the button back.
    [Fact]
    public void TheBattleZonesReturnRunsItsGaugeAndTakesTheHeroToTheStartPoint()
    {
        try
        {
            ToBattleZone("BattleReturn");
            Play.Until(Battle + "UIB_BattleUI_Right/BTN_Return");
            RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run);
            fcCharacter hero = fcPlayerInfo.Instance.m_PlayerHero;
            Vector3 start = hero.p_Position;
            // Auto battle off, so that the zone is not cleared before the hero is back.
            Play.Click(Battle + "UIB_BattleUI_Right/BTN_Auto");
            // The virtual pad held up walks the hero away from the start point.
            Commands.Execute("press " + Battle + "VirtualPadPosL/VirtualPad 0 80", Play.Output);
            RunUntil(() => (hero.p_Position - start).magnitude > 2f, 10f);
            Commands.Execute("release", Play.Output);
            Play.Click(Battle + "UIB_BattleUI_Right/BTN_Return");
            string gauge = Battle + "UIB_BattleUI_Right/ReturnGaugeInfo";
            Play.Until(gauge);
            Assert.Equal(fcE_AI_STATE.Return, hero.p_current_ai_state);
            Assert.Contains("ReturnLabel \"", Play.Screen(gauge));
            Assert.Contains(" %\"", Play.Screen(gauge));
            RunUntil(() => hero.p_current_ai_state == fcE_AI_STATE.Wait, 30f);
            Assert.Equal("", Play.Screen(gauge));
            Assert.Contains("BTN_Return", Play.Screen(Battle + "UIB_BattleUI_Right/BTN_Return"));
            Assert.True((hero.p_Position - start).magnitude < 0.1f, "hero at " + hero.p_Position);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // The auto skill toggle (AutoSkillReq; the VIP level the VIP sheet asks for it, given by @vip)
    // shows its new state after a touch and again in the next battle, where the hero uses its
    // deck's skill by itself: its cooldown runs with no skill button pressed.
    [Fact]
    public void AutoSkillIsKeptForTheNextBattleWhereTheHeroUsesItsSkillByItself()
    {
        try
        {
            Begin("AutoSkill1");
            ItemsJobTests.Admin("@vip 2");
            ItemsJobTests.Admin("@angel 2001");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(2001) != null && fcPlayerInfo.Instance.p_base_info._vip == 2);
            ToMission();
            string select = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
            Play.Click(select + "SkillList_Grid/SkillItem1");
            Play.Click(select + "Skill_0");
            Play.Click(select + "Btn_OK");
            string toggle = Battle + "UIB_BattleUI_Right/BTN_SkillAuto";
            Play.Until(toggle);
            RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.Run);
            Assert.Contains("BTN_SkillAuto [off]", Play.Screen(toggle));
            Play.Click(toggle);
            RunUntil(() => Play.Screen(toggle).Contains("[on]"), 2f);
            Assert.Contains("BTN_SkillAuto [on]", Play.Screen(toggle));

            RunUntil(() => fcBattleManager.Instance.p_battle_room_state == fcE_BATTLEROOM_STATE.GameClear, 30f);
            Play.Until(Battle + "GameResult/UIB_RewardUI/UI/ClearButton/Type_1/BTN_Ok", 120f);
            LeaveResult();
            Play.Click(Stage + "UI_Confirm/PopupAni/OKButton");
            Play.Click(select + "Btn_OK");
            Play.Until(toggle);
            string cooltime = Battle + "UIB_BattleUI_Right/SkillList/Skill1/Label_Cooltime";
            RunUntil(() => Play.Screen(cooltime).Contains("Label_Cooltime \""), 5f);
            Assert.Contains("BTN_SkillAuto [on]", Play.Screen(toggle));
            Assert.Matches("Label_Cooltime \"[1-5]\"", Play.Screen(cooltime));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // A new hero that picks the touch move type in its first battle: the touch on the ground at the
    // tutorial's marker (MovePositionReq) walks the hero from its spawn to that point (the server's
    // Move on its path), which ends the tutorial's first step; the rest of it leads to the main menu.
    [Fact]
    public void TheTutorialsTouchMoveTypeWalksTheHeroToTheTouchedPoint()
    {
        try
        {
            ItemsJobTests.Start("battle-" + Guid.NewGuid().ToString("N"));
            Play.ToMainMenu("BattleTouch", path =>
            {
                if (!path.EndsWith("/Btn_VirtualPad"))
                {
                    Play.Click(path);
                    return;
                }
                Play.Click(Play.Tutorial + "UI_Tutorial_Select_MoveType/Btn_Touch");
                Assert.Contains("Knight @ (0.0, 0.0, -5.0)", Play.Screen("Knight"));
                Play.Click(Play.Tutorial + "Step1_Target");
                Play.Until(Play.Tutorial + "Step2");
                Assert.DoesNotContain("Knight @ (0.0, 0.0, -5.0)", Play.Screen("Knight"));
            });
            Assert.Contains("PlayerName_Label \"BattleTouch\"", Play.Screen("UI_Root/Camera/UIM_Main"));
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }

    // A tap on the second goblin (ChangeTargetReq) makes it the hero's target: the circle under
    // it and its HP bar at the top of the screen (ChangeTargetAck); the hero's normal attacks
    // bring it down while the first goblin keeps its full HP.
    [Fact]
    public void ATapOnTheSecondGoblinMakesItTheTargetOfTheHerosHits()
    {
        try
        {
            ToBattle("BattleTarget");
            Play.Click(Battle + "UIB_BattleUI_Right/BTN_Auto");
            RunUntil(() => !fcUserConfig.Instance.p_auto_target_battle, 2f);
            fcCharacter goblin1 = Enemy(101), goblin2 = Enemy(102);
            string tapped = Play.PathOf(goblin2.m_GameObject.transform);
            Play.Click(tapped);
            Play.Until(tapped + "/TagetCircle", 5f);
            Assert.Contains("BossName \"" + goblin2.m_GameObject.name + "\"", Play.Screen(Battle + "BossGageInfo"));

            for (int i = 0; i < 20 && goblin2.p_hp > 0; i++)
            {
                Play.Click(Battle + "UIB_BattleUI_Right/NormalAttack");
                Host.Run(0.5f);
            }
            Assert.Equal(0, goblin2.p_hp);
            Assert.Equal(150, goblin1.p_hp);
        }
        finally
        {
            ItemsJobTests.Stop();
        }
    }
}
