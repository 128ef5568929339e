using System;
using UnityEngine;
using Xunit;
using static ItemsJobTests;

// Jobs at the smithy (equipment: dismantle, making, alchemy, option exchange;
// artifacts: level-up, rank-up, combination, transcendence, dismantle; costumes: reinforce,
// rank-up, look and option exchange) and the skill stones (learn, level-up, engrave, spare deck),
// run from the main menu through the Player's commands. A new hero (a knight) starts with a Short
// Sword (1001), a Leather Cap (1002), Leather Armour (1003), an Iron Helm (1004), a Knight Blade
// (1006) and five Reinforce Stones (1005) in its inventory; what a job needs beyond that comes
// first from the operator's commands on the chat line (@item, @reinforce, @gold, @hlevel, @skill,
// @angel).
public class SmithingJobTests
{
    const string Smithing = "UI_Root/Camera/UIM_HeroInfo_Scene_Smithing/";
    const string Menu = Smithing + "UIM_HeroInfo_View_Menu/";
    const string Center = Smithing + "UIM_HeroInfo_View_Base/Control_Pos/Center_View/";
    const string Cells = Center + "UIM_HeroInfo_View_Inven/ScrollView_Inven/";
    const string Result = Smithing + "UIM_HeroInfo_View_SmithingResult/";

    static fcItemInfo Owned(int key)
    {
        return fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(key);
    }

    // The smithy's inventory cell that shows the item of this key.
    static string Cell(int key)
    {
        return InvenCell(Cells, key);
    }

    // From the main menu to the smithy's menu.
    static void OpenSmithy(string nickname)
    {
        Play.ToMainMenu(nickname);
        Play.Click("UI_Root/Camera/UIM_Main/Btn_Hero");
        RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.Count == 6, "the starting items");
        Play.Click("UI_Root/Camera/UIM_HeroInfo_Scene_Equip/UIM_HeroInfo_View_Base/Btn_Smithing");
        Play.Until(Menu + "Tab_Equip/Btn_Dismantle");
    }

    [Fact]
    public void DismantleTheKnightBladeForReinforceStones()
    {
        Start("smithj1");
        try
        {
            OpenSmithy("SmithJ1");
            Play.Click(Menu + "Tab_Equip/Btn_Dismantle");
            string view = Center + "UIM_HeroInfo_View_Smithing_Dismantle/";

            // The smithy lists the hero's class equipment: the rare button picks the Knight Blade and
            // the Iron Helm, which the game's preview shows as two stones each (their grade's DecomposeRewardReinforce row).
            Play.Click(view + "Btn_Rare");
            RunUntil(() => Play.Screen(view + "Label_MeterialCount_0").Contains("\"4\""), "four stones previewed");

            Play.Click(view + "Btn_Process");
            RunUntil(() => Owned(1006) == null && Owned(1004) == null, "the blade and the helm dismantled");
            RunUntil(() => Owned(1005)._stack_count == 9u, "nine stones");
            string shown = "Label \"" + fcGameText.Instance.GetText("GT_ITEM_NAME_1005") + " x4\"";
            RunUntil(() => Play.Screen(Result + "MessageUI").Contains(shown), "the result shown");
            Play.Click(Result + "MessageUI/Btn_OK");
            RunUntil(() => Commands.Find(Result + "MessageUI") == null || !Commands.Find(Result + "MessageUI").activeInHierarchy, "the result closed");
            Assert.Equal(4, fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.Count);
        }
        finally
        {
            Stop();
        }
    }

    static GameServer.Player Server(string nickname)
    {
        return GameServer.GameState.Instance.PlayerByName(nickname);
    }

    static uint Count(int key)
    {
        uint count = 0;
        foreach (fcItemInfo item in fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list)
            if (item.p_key == key)
                count += item._stack_count;
        return count;
    }

    // One piece of the item from the operator's command (@item, then @reinforce or @areinforce to
    // its level); the number of the piece.
    static long Grant(int key, byte reinforce = 0)
    {
        uint before = Count(key);
        System.Collections.Generic.List<ulong> had = new System.Collections.Generic.List<ulong>();
        foreach (fcItemInfo item in fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list)
            had.Add(item.p_uid);
        Admin("@item " + key);
        RunUntil(() => Count(key) > before, "item " + key + " granted");
        fcItemInfo got = fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.Find(i => i.p_key == key && !had.Contains(i.p_uid)) ?? Owned(key);
        if (reinforce > 0)
        {
            Admin((got.p_data.p_item_type == fcE_ITEM_TYPE.Artifact ? "@areinforce " : "@reinforce ") + key + " " + reinforce);
            RunUntil(() => fcPlayerInfo.Instance.FindItem(got.p_uid).p_reinforce_level == reinforce, "item " + key + " at +" + reinforce);
        }
        return (long)got.p_uid;
    }

    static string Message(string key)
    {
        string text = fcGameText.Instance.GetText(key);
        RunUntil(() => Play.Screen(Play.MessageBox + "Message").Contains(text), "message " + key);
        return text;
    }

    [Fact]
    public void MakeAVeteranBladeRefusedWithoutEnoughStonesThenMade()
    {
        Start("smithj2");
        try
        {
            OpenSmithy("SmithJ2");
            // An Apprentice Blade at the highest reinforce (+10) and 100 gold from the server.
            Grant(1500, 10);
            GiveGold(100);

            Play.Click(Menu + "Tab_Equip/Btn_Combination");
            string view = Center + "UIM_HeroInfo_View_Smithing_Combination/";
            Play.Click(Cell(1500));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.p_smithing_view_combination.p_item_taget_uid != 0, "the Apprentice Blade chosen");
            // The making takes six stones (five owned) and 100 gold.
            Assert.Contains("Label_MeterialCount \"5/6\"", Play.Screen(view + "Icon_0"));
            Assert.Contains("Label_Price \"100\"", Play.Screen(view.TrimEnd('/')));

            // One stone short: the game refuses with its own message.
            Play.Click(view + "Btn_Process");
            Message("GT_ITEM_ERROR_NEED_MATERIAL");
            Play.Click(Play.MessageBox + "Buttons/CenterButton");
            Assert.NotNull(Owned(1500));

            // A sixth stone: the blade becomes a Veteran Blade for the stones and the gold.
            Grant(1005);
            Play.Click(view + "Btn_Process");
            RunUntil(() => Owned(1501) != null && Owned(1500) == null, "the Veteran Blade made");
            RunUntil(() => Owned(1005) == null && fcPlayerInfo.Instance.p_base_info.m_gold == 0, "stones and gold paid");
            string made = fcGameText.Instance.GetText("GT_ITEM_NAME_1501");
            RunUntil(() => Play.Screen(Smithing + "UIM_HeroInfo_View_SmithingResult").Contains(made), "the result shown");
        }
        finally
        {
            Stop();
        }
    }

    static void GiveGold(int gold)
    {
        Admin("@gold " + gold);
        RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == gold, gold + " gold");
    }

    [Fact]
    public void RefineAsManyStonesAsTheStockAllows()
    {
        Start("smithj3");
        try
        {
            OpenSmithy("SmithJ3");
            GiveGold(20);
            Play.Click(Menu + "Tab_Equip/Btn_Alchemy");
            string view = Center + "UIM_HeroInfo_View_Smithing_Alchemy/";

            // The recipe list: two Reinforce Stones and 10 gold make a Refined Stone.
            string recipe = view + "ScrollView/UIM_AlchemySlot0/";
            Play.Until(recipe + "Taget_Slot");
            Assert.Contains("Count \"5\\n/2\"", Play.Screen(recipe + "Material_Slot_0"));
            Play.Click(recipe + "Taget_Slot");
            Assert.Contains("Label_Price \"10\"", Play.Screen(view.TrimEnd('/')));

            // As many as five stones allow: two, for four stones and 20 gold.
            Play.Click(view + "Count/Btn_Max");
            RunUntil(() => Play.Screen(view + "Label_Price").Contains("\"20\""), "two to make");
            Assert.Contains("Count \"4\"", Play.Screen(view + "Item_0"));

            Play.Click(view + "Btn_Process");
            RunUntil(() => Owned(1502) != null && Owned(1502)._stack_count == 2u, "two Refined Stones");
            Assert.Equal(1u, Owned(1005)._stack_count);
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 0, "20 gold paid");
            string shown = "Label \"" + fcGameText.Instance.GetText("GT_ITEM_NAME_1502") + " x2\"";
            RunUntil(() => Play.Screen(Result + "MessageUI").Contains(shown), "the result shown");
        }
        finally
        {
            Stop();
        }
    }

    const string Stones = "UI_Root/Camera/UIM_HeroInfo_Scene_SkillStone/";
    const string StoneList = Stones + "UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_SkillList/";
    const string StonePopup = Stones + "UIM_HeroInfo_View_SkillList_DescPopup/";

    static fcSkill Stone(int key)
    {
        return fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.FindSkill(key);
    }

    [Fact]
    public void LearnASkillStoneLevelItUpOnceTheHeroIsAheadThenGradeItUpToThree()
    {
        Start("smithj4");
        try
        {
            OpenSmithy("SmithJ4");
            // Three points of the Knight's skill stone 2001 and 50 gold from the operator's commands.
            Admin("@skill 2001 3");
            RunUntil(() => Stone(2001) != null && Stone(2001).p_skill_point == 3, "three points of stone 2001");
            GiveGold(50);

            Play.Click(Smithing + "UIM_HeroInfo_View_Base/Btn_Skill");
            Play.Click(StoneList + "ScrollView_SkillList/ScrollView_SkillList_New/Grid/Skill0");
            Play.Until(StonePopup + "Btn_GradeUP");

            // Learning (grade 1) takes two points and 50 gold (the grade's cost row).
            Play.Click(StonePopup + "Btn_GradeUP");
            RunUntil(() => Play.Screen(Play.MessageBox + "Message").Contains("50"), "the cost asked");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => Stone(2001).p_skill_grade == 1, "stone 2001 learnt");
            Assert.Equal(1, Stone(2001).p_skill_point);
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 0, "50 gold paid");

            // Level 2 would pass the level-1 hero: the game refuses with its own message.
            Play.Click(StonePopup + "Btn_LevelUP");
            Message("GT_Hero_Info_View_Skill_Limit_Level");
            Assert.Equal(1, Stone(2001).p_skill_level);
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // A level-2 hero: level 2 for the CharacterLevel row's 20 gold.
            Admin("@hlevel 2");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_level == 2, "a level-2 hero");
            GiveGold(20);
            Play.Click(StonePopup + "Btn_LevelUP");
            RunUntil(() => Stone(2001).p_skill_level == 2, "stone 2001 at level 2");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 0, "20 gold paid");

            // A graded stone grades up from level 5 (MAX: three levels for 30 + 40 + 50 gold). Grade 2
            // takes its row's 4 points and 100 gold; the grade-2 stone's grade-up asks the grade-3
            // row's 150 gold and OK takes it and its 6 points.
            Admin("@hlevel 5");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_level == 5, "a level-5 hero");
            Admin("@skill 2001 9");
            RunUntil(() => Stone(2001).p_skill_point == 10, "ten points of stone 2001");
            GiveGold(120 + 100 + 150);
            Play.Click(StonePopup + "BTN_Max");
            Play.Click(StonePopup + "Btn_LevelUP");
            RunUntil(() => Stone(2001).p_skill_level == 5, "stone 2001 at level 5");
            Play.Click(StonePopup + "Btn_GradeUP");
            Play.Click(StonePopup + "GradeCompare/Btn_OK");
            RunUntil(() => Stone(2001).p_skill_grade == 2, "stone 2001 at grade 2");
            Play.Click(StonePopup + "Btn_GradeUP");
            string cost = fcGameText.Instance.GetText("GT_Hero_Info_View_Skill_Grade_Up_Cost").Replace("{Value}", "150");
            RunUntil(() => Play.Screen(StonePopup + "GradeCompare/Desc").Contains(cost), "the grade-3 cost asked");
            Play.Click(StonePopup + "GradeCompare/Btn_OK");
            RunUntil(() => Stone(2001).p_skill_grade == 3, "stone 2001 at grade 3");
            RunUntil(() => Stone(2001).p_skill_point == 0 && fcPlayerInfo.Instance.p_base_info.m_gold == 0, "6 points and 150 gold paid");
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void EngraveALearntSkillStoneRefusedWithoutItsMaterialThenDone()
    {
        Start("smithj5");
        try
        {
            OpenSmithy("SmithJ5");
            Admin("@angel 2001");
            RunUntil(() => Stone(2001) != null && Stone(2001).p_skill_grade == 1, "stone 2001 learnt");
            GiveGold(30);
            Play.Click(Smithing + "UIM_HeroInfo_View_Base/Btn_Skill");
            Play.Click(StoneList + "ScrollView_SkillList/ScrollView_SkillList_New/Grid/Skill0");

            // Engraving (reinforce) takes one Engraving Stone and 30 gold; none owned: refused.
            Play.Click(StonePopup + "Btn_Reinforce");
            Play.Click(StonePopup + "SkillReinforceInfo/Btn_OK");
            Message("GT_ITEM_ERROR_NEED_MATERIAL");
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            Grant(1503);
            Play.Click(StonePopup + "Btn_Reinforce");
            Play.Click(StonePopup + "SkillReinforceInfo/Btn_OK");
            RunUntil(() => Stone(2001).p_reinforce_level == 1, "stone 2001 engraved +1");
            RunUntil(() => Owned(1503) == null && fcPlayerInfo.Instance.p_base_info.m_gold == 0, "the stone and 30 gold paid");
            // The result's tweens write +1 and its attack bonus (SkillAddValuePerReinforce 5); a touch closes it.
            string result = StonePopup + "UIM_HeroInfo_View_SkillSmithingResult";
            string attack = fcGameText.Instance.GetText("GT_Skill_Reinforce_Increase_Attack").Replace("{Value}", "5");
            RunUntil(() => Play.Screen(result).Contains("SkillReinforce \"+1\"") && Play.Screen(result).Contains("Label_SmithingInfo \"" + attack + "\""), "+1 and its bonus shown");
            Play.Click(result + "/Center_Result");
            RunUntil(() => !Play.Screen(StonePopup.TrimEnd('/')).Contains("SkillSmithingResult"), "the result closed");

            // The second engraving (grade 1's last) shows +2.
            Grant(1503);
            GiveGold(30);
            Play.Click(StonePopup + "Btn_Reinforce");
            Play.Click(StonePopup + "SkillReinforceInfo/Btn_OK");
            RunUntil(() => Play.Screen(result).Contains("SkillReinforce \"+2\""), "+2 shown");
        }
        finally
        {
            Stop();
        }
    }

    // The smithy's inventory cell that shows the item of this number.
    static string CellOf(long uid)
    {
        Play.Until(Cells + "UIM_ItemSlot0");
        for (int i = 0; i < 30; ++i)
        {
            GameObject cell = Commands.Find(Cells + "UIM_ItemSlot" + i);
            fcItemInfo item = cell == null || !cell.activeInHierarchy ? null : cell.GetComponent<fcUIM_ItemSlot>().p_item_info;
            if (item != null && item.p_uid == (ulong)uid)
                return Cells + "UIM_ItemSlot" + i;
        }
        throw new Exception("no smithy cell for item number " + uid + "\n" + Play.Screen(Cells.TrimEnd('/')));
    }

    // The options of the piece (key and value each), empty while it has none.
    static string OptionsOf(long uid)
    {
        fcItemInfo item = fcPlayerInfo.Instance.FindItem((ulong)uid);
        string options = "";
        for (int i = 0; item != null && i < item.p_option_count; i++)
            options += item.p_options[i].p_key + ":" + item.p_options[i].p_value + " ";
        return options;
    }

    static fcItemInfo Material(string view)
    {
        return Commands.Find(view + "Icon_Meterial").GetComponentInChildren<fcUIM_ItemSlot>().p_item_info;
    }

    [Fact]
    public void ExchangeTheOptionsOfTwoVeteranBlades()
    {
        Start("smithj6");
        try
        {
            OpenSmithy("SmithJ6");
            // Two Veteran Blades, each with the one option of its grade drawn from its group; 100 gold.
            long attack = Grant(1501);
            long critical = Grant(1501);
            RunUntil(() => OptionsOf(attack) != "" && OptionsOf(critical) != "", "two blades with options");
            string first = OptionsOf(attack), second = OptionsOf(critical);
            GiveGold(100);

            Play.Click(Menu + "Tab_Equip/Btn_ReOption");
            string view = Center + "UIM_HeroInfo_View_Smithing_ExchangeOption/";
            Play.Click(CellOf(attack));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)attack), "the first blade chosen");
            Assert.Contains("Label_Price \"100\"", Play.Screen(view.TrimEnd('/')));
            Play.Click(CellOf(critical));
            RunUntil(() => Material(view) != null && Material(view).p_uid == (ulong)critical, "the second blade as material");

            Play.Click(view + "Btn_Process");
            RunUntil(() => OptionsOf(attack) == second && OptionsOf(critical) == first, "the options exchanged");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 0, "100 gold paid");
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void FeedTwoClayFiguresToTheMoonRelicForALevel()
    {
        Start("smithj7");
        try
        {
            OpenSmithy("SmithJ7");
            // A Moon Relic (grade B artifact), two Clay Figures (grade C) and 40 gold.
            long relic = Grant(1504);
            Grant(1505);
            Grant(1505);
            RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.Count == 9, "the three artifacts");
            GiveGold(40);

            Play.Click(Menu + "Btn_Tab_02");
            Play.Click(Menu + "Tab_Artifact/Btn_Reinforce_Artifact");
            string view = Center + "UIM_HeroInfo_View_Smithing_Artifact_Reinforce/";
            Play.Click(CellOf(relic));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.p_smithing_view_artifact_reinforce.p_item_taget_uid == (ulong)relic, "the Moon Relic chosen");

            // The common button feeds both figures: 60 experience each, 20 gold each.
            Play.Click(view + "Btn_Common");
            RunUntil(() => Play.Screen(view + "Btn_Process").Contains("Label_Price \"40\""), "40 gold asked");
            Play.Click(view + "Btn_Process");
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)relic).p_reinforce_level == 1, "the Moon Relic at level 1");
            Assert.Equal(20u, fcPlayerInfo.Instance.FindItem((ulong)relic).p_artifact_exp);
            Assert.Null(Owned(1505));
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 0, "40 gold paid");
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void RankUpAFullSunRelicWithAStarRelic()
    {
        Start("smithj8");
        try
        {
            OpenSmithy("SmithJ8");
            // A Sun Relic at its highest level (+5) and a Star Relic (one grade above) as material.
            long sun = Grant(1506, 5);
            long star = Grant(1507);
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)sun) != null && fcPlayerInfo.Instance.FindItem((ulong)star) != null, "the two relics");

            Play.Click(Menu + "Btn_Tab_02");
            Play.Click(Menu + "Tab_Artifact/Btn_Rankup_Artifact");
            string view = Center + "UIM_HeroInfo_View_Smithing_Artifact_RankUp/";
            Play.Click(CellOf(sun));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)sun), "the Sun Relic chosen");
            Play.Click(CellOf(star));
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)star), "the Star Relic as material");

            // Both go; the Sun Relic's next rank, a Star Relic, comes in their place.
            Play.Click(view + "Btn_Process");
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)sun) == null && fcPlayerInfo.Instance.FindItem((ulong)star) == null, "both relics taken");
            RunUntil(() => Owned(1507) != null, "a new Star Relic");
            Assert.Null(Owned(1506));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void TranscendAStarRelicWithAnother()
    {
        Start("smithj9");
        try
        {
            OpenSmithy("SmithJ9");
            // Two Star Relics (grade A) and 50 gold: the first step of transcendence.
            long star = Grant(1507);
            long other = Grant(1507);
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)other) != null, "the two relics");
            GiveGold(50);

            Play.Click(Menu + "Btn_Tab_02");
            Play.Click(Menu + "Tab_Artifact/Btn_Trans_Artifact");
            string view = Center + "UIM_HeroInfo_View_Smithing_Artifact_Transcendence/";
            Play.Click(CellOf(star));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)star), "the first relic chosen");
            Play.Click(CellOf(other));

            Play.Click(view + "Btn_Process");
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)star).p_transcendence_level == 1, "transcended once");
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)other) == null && fcPlayerInfo.Instance.p_base_info.m_gold == 0, "the material and 50 gold taken");
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void ReinforceARoyalKnightGarbWithAnother()
    {
        Start("smithj10");
        try
        {
            OpenSmithy("SmithJ10");
            // Two Royal Knight Garbs (one the material) and 60 gold (the level's AvatarReinforceInfo
            // row: always succeeds).
            long garb = Grant(1508);
            long tunic = Grant(1508);
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)tunic) != null, "the two costumes");
            GiveGold(60);

            Play.Click(Menu + "Btn_Tab_03");
            Play.Click(Menu + "Tab_Avatar/Btn_Reinforce_Avatar");
            string view = Center + "UIM_HeroInfo_View_Smithing_Avatar_Reinforce/";
            Play.Click(CellOf(garb));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)garb), "the garb chosen");
            RunUntil(() => Play.Screen(view + "Label_Price").Contains("\"60\""), "60 gold asked");
            Play.Click(CellOf(tunic));
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)tunic), "the second garb as material");

            Play.Click(view + "Btn_Process");
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)garb).p_reinforce_level == 1, "the garb at +1");
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)tunic) == null && fcPlayerInfo.Instance.p_base_info.m_gold == 0, "the second garb and 60 gold taken");
            // The next level's row: 80 gold at 80 %, Defense 25 → 30 (AvatarReinforceAddValue 5 a level).
            RunUntil(() => Play.Screen(view + "Label_Price").Contains("80\""), "80 gold asked for +2");
            Assert.Contains("25 → [00ff00]30", Play.Screen(view + "Label_Info"));
            Assert.Contains("80%", Play.Screen(view + "Label_Count"));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void RankUpSixKnightCoatsIntoAMantleByHandThenAuto()
    {
        Start("smithj11");
        try
        {
            OpenSmithy("SmithJ11");
            // Six Knight Coats (grade B costumes, six pieces from one command) and 80 gold (AvatarUpgradeCost of grade B).
            Admin("@item 1510 6");
            System.Collections.Generic.List<long> coats = null;
            RunUntil(() => (coats = fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.FindAll(i => i.p_key == 1510).ConvertAll(i => (long)i.p_uid)).Count == 6, "six coats");
            GiveGold(80);

            Play.Click(Menu + "Btn_Tab_03");
            Play.Click(Menu + "Tab_Avatar/Btn_RankUp_Avatar");
            string view = Center + "UIM_HeroInfo_View_Smithing_Avatar_RankUp/";
            Play.Click(CellOf(coats[0]));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)coats[0]), "the first coat chosen");
            for (int i = 1; i < coats.Count; ++i)
                Play.Click(CellOf(coats[i]));
            RunUntil(() => Play.Screen(view + "Label_Price").Contains("\"80\""), "five materials, 80 gold asked");

            Play.Click(view + "Btn_Process");
            RunUntil(() => Owned(1511) != null, "a Knight Mantle");
            Assert.Equal(2, Owned(1511).p_option_count);
            RunUntil(() => Owned(1510) == null && fcPlayerInfo.Instance.p_base_info.m_gold == 0, "the coats and 80 gold taken");

            // Six more coats and 80 gold; the auto rank-up of grade B makes a mantle, shown in its panel's first slot.
            Admin("@item 1510 6");
            RunUntil(() => Count(1510) == 6, "six more coats");
            GiveGold(80);
            Play.Click(view + "Btn_Auto_B");
            Play.Click(view + "Btn_AutoDismantle");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => Count(1511) == 2 && Owned(1510) == null, "a second mantle");
            Assert.Equal(1511, Play.Until(Smithing + "UIM_AutoAvatarRankUp/Slot_1/UIM_ItemSlot").GetComponent<fcUIM_ItemSlot>().p_item_info.p_key);
            Play.Click(Smithing + "UIM_AutoAvatarRankUp/Btn_Ok");
            RunUntil(() => !Play.Screen(Smithing.TrimEnd('/')).Contains("UIM_AutoAvatarRankUp"), "the panel closed");
        }
        finally
        {
            Stop();
        }
    }

    static int KeyOf(long uid)
    {
        return fcPlayerInfo.Instance.FindItem((ulong)uid).p_key;
    }

    [Fact]
    public void ExchangeTheLooksOfAMantleAndACloak()
    {
        Start("smithj12");
        try
        {
            OpenSmithy("SmithJ12");
            long mantle = Grant(1511);
            long cloak = Grant(1512);
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)cloak) != null, "the two costumes");
            GiveGold(90);

            Play.Click(Menu + "Btn_Tab_03");
            Play.Click(Menu + "Tab_Avatar/Btn_Transfer_Shape_Avatar");
            string view = Center + "UIM_HeroInfo_View_Smithing_Avatar_TransferShape/";
            Play.Click(CellOf(mantle));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)mantle), "the mantle chosen");
            Play.Click(CellOf(cloak));

            // 90 gold (AvatatTransferCost of grade A): the two take each other's look.
            Play.Click(view + "Btn_Process");
            RunUntil(() => KeyOf(mantle) == 1512 && KeyOf(cloak) == 1511, "the looks exchanged");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 0, "90 gold paid");
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void ExchangeTheOptionsOfTwoMantles()
    {
        Start("smithj13");
        try
        {
            OpenSmithy("SmithJ13");
            // Two Knight Mantles, each with the two options of its grade (its group's two, values drawn).
            long attack = Grant(1511);
            long critical = Grant(1511);
            RunUntil(() => OptionsOf(attack) != "" && OptionsOf(critical) != "", "two mantles with options");
            string first = OptionsOf(attack), second = OptionsOf(critical);
            GiveGold(70);

            Play.Click(Menu + "Btn_Tab_03");
            Play.Click(Menu + "Tab_Avatar/Btn_Transfer_Option_Avatar");
            string view = Center + "UIM_HeroInfo_View_Smithing_Avatar_TransferOption/";
            Play.Click(CellOf(attack));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)attack), "the first mantle chosen");
            Play.Click(CellOf(critical));

            // 70 gold (AvatatTransferCost of grade A): the two take each other's options.
            Play.Click(view + "Btn_Process");
            RunUntil(() => OptionsOf(attack) == second && OptionsOf(critical) == first, "the options exchanged");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 0, "70 gold paid");
        }
        finally
        {
            Stop();
        }
    }

    // The skill screen's spare decks: the first spare deck is filled on the game's skill select
    // and kept by the server (UpdateDeckInfoReq).
    [Fact]
    public void SaveALearntSkillStoneIntoTheFirstSpareDeck()
    {
        Start("smithj14");
        try
        {
            OpenSmithy("SmithJ14");
            Admin("@angel 2001");
            RunUntil(() => Stone(2001) != null && Stone(2001).p_skill_grade == 1, "stone 2001 learnt");
            Play.Click(Smithing + "UIM_HeroInfo_View_Base/Btn_Skill");
            Play.Click(StoneList + "ScrollView_SkillList/ScrollView_SkillList_New/Grid/Skill0");

            // From the open stone's popup: the spare decks, the first one's save opens the skill select.
            string spare = "UI_Global/Camera/UIG_SpareSkill/SpareSkillWindow/SpareSkill_ScrollView/Grid/SpareSkillItem/";
            Play.Click(StoneList + "Btn_Spare");
            Play.Click(spare + "Btn_Choice");
            string select = "UI_Global/Camera/UIG_SelectSkill/UI_SelectSkill/";
            Play.Click(select + "SkillList_Grid/SkillItem1");
            Play.Click(select + "Skill_0");
            Play.Click(select + "Btn_OK");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcE_DECK_TYPE.Spare_01) != null
                && fcPlayerInfo.Instance.m_PlayerHero.p_skill_controller.GetSkillDeckList(fcE_DECK_TYPE.Spare_01).Exists(slot => slot._skill_key == 2001), "2001 in the first spare deck");

            // The deck's reply clears that deck's change: nothing is left to send and the spare
            // decks' window closes; the server keeps the deck.
            RunUntil(() => !Commands.Find("UI_Global/Camera/UIG_SpareSkill").activeSelf, "the spare decks' window closed");
            Assert.Equal(2001, Server("SmithJ14").SkillDecks[(ushort)fcE_DECK_TYPE.Spare_01].info[0].skill_key);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void DismantleTwoStarRelicsForAncientDocuments()
    {
        Start("smithj15");
        try
        {
            OpenSmithy("SmithJ15");
            // Two Star Relics, one at +2: 3 + 2 documents and 3 (the ArtifactDismantleResult row).
            long first = Grant(1507, 2);
            long second = Grant(1507);
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)second) != null, "the two relics");

            Play.Click(Menu + "Btn_Tab_02");
            Play.Click(Menu + "Tab_Artifact/Btn_Dismantle_Artifact");
            string view = Center + "UIM_HeroInfo_View_Smithing_Artifact_Dismantle/";
            // The reinforced one is asked about first (the game's own question), then taken.
            Play.Click(CellOf(first));
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Play.Click(CellOf(second));
            RunUntil(() => Play.Screen(view + "Label_MeterialCount_0").Contains("\"8\""), "eight documents previewed");

            Play.Click(view + "Btn_Process");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)first) == null && fcPlayerInfo.Instance.FindItem((ulong)second) == null, "both relics dismantled");
            RunUntil(() => Owned(1513) != null && Owned(1513)._stack_count == 8u, "eight Ancient Documents");
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void CombineTwoBronzeIdolsIntoAMoonRelic()
    {
        Start("smithj16");
        try
        {
            OpenSmithy("SmithJ16");
            long first = Grant(1514);
            long second = Grant(1514);
            RunUntil(() => fcPlayerInfo.Instance.FindItem((ulong)second) != null, "the two idols");

            Play.Click(Menu + "Btn_Tab_02");
            Play.Click(Menu + "Tab_Artifact/Btn_Combination_Artifact");
            string view = Center + "UIM_HeroInfo_View_Smithing_Artifact_RankUp/";
            Play.Click(CellOf(first));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)first), "the first idol chosen");
            Play.Click(CellOf(second));
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.HasSmithingItemUID((ulong)second), "the second idol as material");

            // The idol's combination item (its ItemCombineGroupKey) comes in place of both.
            Play.Click(view + "Btn_Process");
            RunUntil(() => Owned(1504) != null, "a Moon Relic");
            Assert.Null(Owned(1514));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void AutoDismantleEveryCommonPiece()
    {
        Start("smithj17");
        try
        {
            OpenSmithy("SmithJ17");
            Play.Click(Menu + "Tab_Equip/Btn_Dismantle");
            string view = Center + "UIM_HeroInfo_View_Smithing_Dismantle/";

            // Common grade, then the auto dismantle's question: the sword, the cap and the armour
            // (unlocked, not reinforced) go for a stone each.
            Play.Click(view + "Toggle_CommonAutoDismantle");
            Play.Click(view + "Btn_AutoDismantle");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => Owned(1001) == null && Owned(1002) == null && Owned(1003) == null, "the common pieces dismantled");
            RunUntil(() => Owned(1005)._stack_count == 8u, "eight stones");
            Assert.NotNull(Owned(1004));
            string shown = "Label \"" + fcGameText.Instance.GetText("GT_ITEM_NAME_1005") + " x3\"";
            RunUntil(() => Play.Screen(Result + "MessageUI").Contains(shown), "the result shown");
        }
        finally
        {
            Stop();
        }
    }
}
