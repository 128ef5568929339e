using System;
using UnityEngine;
using Xunit;

// Jobs of the items, heroes, smithing, skill stones and player skills, run from the main menu
// through the Player's commands; a new Knight starts with a Short Sword (1001), a Leather Cap (1002),
// Leather Armour (1003), an Iron Helm (1004), a Knight Blade (1006), and five Reinforce Stones
// (1005) in its inventory; a hero of another class with its own class's pieces of those kinds.
public class ItemsJobTests
{
    const string Equip = "UI_Root/Camera/UIM_HeroInfo_Scene_Equip/";
    const string Center = Equip + "UIM_HeroInfo_View_Base/Control_Pos/Center_View/";
    internal const string Inven = Center + "UIM_HeroInfo_View_Inven/";
    const string Cells = Inven + "ScrollView_Inven/";
    const string InvenPopup = Inven + "UIM_Popup_ItemInfo/";
    const string EquipView = Center + "UIM_HeroInfo_View_Equip/";
    const string EquipPopup = EquipView + "UIM_Popup_ItemInfo/";
    const string HelmetSlot = EquipView + "Slot_Helmet/Slot/UIM_ItemSlot";

    internal static void RunUntil(Func<bool> done, string what)
    {
        for (float t = 0f; t < 30f; t += EngineHost.FrameStep)
        {
            if (done())
                return;
            Host.Run(EngineHost.FrameStep);
        }
        throw new Exception("not reached: " + what + "\n" + Play.Screen());
    }

    static fcItemInfo SlotItem(string path)
    {
        return Commands.Find(path).GetComponent<fcUIM_ItemSlot>().p_item_info;
    }

    // The inventory cell that shows the item of this key.
    static string InvenCell(int key)
    {
        return InvenCell(Cells, key);
    }

    // The cell of the inventory grid (the path of its cells) that shows the item of this key.
    internal static string InvenCell(string cells, int key)
    {
        Play.Until(cells + "UIM_ItemSlot0");
        for (int i = 0; i < 30; ++i)
        {
            GameObject cell = Commands.Find(cells + "UIM_ItemSlot" + i);
            if (cell == null || !cell.activeInHierarchy)
                continue;
            fcItemInfo item = cell.GetComponent<fcUIM_ItemSlot>().p_item_info;
            if (item != null && item.p_key == key)
                return cells + "UIM_ItemSlot" + i;
        }
        throw new Exception("no cell for item " + key + "\n" + Play.Screen(cells.TrimEnd('/')));
    }

    // An operator command on the chat line (fcGameAdmin: AdminCommandReq), as an operator types it.
    internal static void Admin(string command)
    {
        const string chat = "UI_Global/Camera/UIG_Chat/";
        Play.Click(chat + "SimpleChatUI/Btn_ShowChatUI");
        Play.Type(chat + "ChatUI/InputChat", command);
        Play.Click(chat + "ChatUI/Btn_Close");
    }

    // Each test signs in with its own account (the servers' stand-in keeps its state in-process).
    internal static void Start(string account)
    {
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", account);
        Play.Start();
    }

    // The game's sockets are closed before the servers stop, so none reports into the next launch.
    // The game keeps the device's activity (signed in) across launches in one process: sign out
    // through the game's SDK class so the next launch signs in anew.
    internal static void Stop()
    {
        fcSingleton<fcNetManager>.Instance.NetClose();
        fcSingleton<fcNetManager>.Instance.NetClose_chat();
        fcJalvetixSDK.Logout_JalvetixSDK();
        GameRun.Stop();
        Environment.SetEnvironmentVariable("STANDIN_ACCOUNT", null);
    }

    static void OpenHeroInfo(string nickname)
    {
        Play.ToMainMenu(nickname);
        Play.Click("UI_Root/Camera/UIM_Main/Btn_Hero");
        RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.Count == 6, "the starting items");
        Play.Until(Cells + "UIM_ItemSlot5");
    }

    // Waits for the message box to show the text; returns what it shows.
    static string Message(string text)
    {
        RunUntil(() => Play.Screen(Play.MessageBox + "Message").Contains(text), "message " + text);
        return Play.Screen(Play.MessageBox + "Message");
    }

    [Fact]
    public void EquipTwoHelmetsInTurnThenUnequip()
    {
        Start("items1");
        try
        {
            OpenHeroInfo("Items1");
            Assert.Contains("Label_InventoryCount \"6 / 30\"", Play.Screen(Inven.TrimEnd('/')));

            // Iron Helm: the popup lists its one option and offers Equip; the server's answer puts it in the helmet slot.
            Play.Click(InvenCell(1004));
            Assert.Contains(Assert.Single(SlotItem(InvenCell(1004)).p_options).ToGameText_ItemOption(), Play.Screen(InvenPopup + "ScrollView_OptionInfo"));
            Assert.Contains("Label_Name", Play.Screen(InvenPopup + "Label_Name"));
            Assert.Contains(fcGameText.Instance.GetText("GT_ITEM_EQUIP"), Play.Screen(InvenPopup + "Btn_Action"));
            Play.Click(InvenPopup + "Btn_Action");
            RunUntil(() => SlotItem(HelmetSlot) != null && SlotItem(HelmetSlot).p_key == 1004, "Iron Helm worn");
            Assert.Contains("Label_InventoryCount \"5 / 30\"", Play.Screen(Inven.TrimEnd('/')));

            // Leather Cap into the same slot: the Iron Helm goes back to the inventory.
            Play.Click(InvenCell(1002));
            Play.Click(InvenPopup + "Btn_Action");
            RunUntil(() => SlotItem(HelmetSlot) != null && SlotItem(HelmetSlot).p_key == 1002, "Leather Cap worn");
            InvenCell(1004);
            Assert.NotNull(fcPlayerInfo.Instance.p_hero_equip_manamger.FindItem(SlotItem(HelmetSlot).p_uid));

            // The worn cap's popup offers Unequip.
            Play.Click(HelmetSlot);
            Assert.Contains(fcGameText.Instance.GetText("GT_ITEM_UNEQUIP"), Play.Screen(EquipPopup + "Btn_Action"));
            Play.Click(EquipPopup + "Btn_Action");
            RunUntil(() => SlotItem(HelmetSlot) == null, "helmet slot empty");
            Assert.Contains("Label_InventoryCount \"6 / 30\"", Play.Screen(Inven.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }

    // A new Ranger (the class picked on the hero screen) starts with its class's piece of the
    // Knight's starting kinds, the Hunting Bow (1007, Item.txt's one Ranger piece), and wears it.
    [Fact]
    public void ANewRangerStartsWithItsOwnClasssEquipmentAndWearsIt()
    {
        Start("items-ranger");
        try
        {
            Play.ToMainMenu("Ranger1", path =>
            {
                if (path.EndsWith("UIM_CreateHero/BTN_Create"))
                    Play.Click("UI_Root/Camera/UIM_CreateHero/Ranger");
                Play.Click(path);
            });
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Hero");
            RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.Count == 2, "the starting items");
            Assert.Equal(fcE_CHARACTER_TYPE.Ranger, fcPlayerInfo.Instance.m_PlayerHero.p_character_type);
            Assert.Null(fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1006));
            Play.Click(InvenCell(1007));
            Assert.DoesNotContain("888888", Play.Screen(InvenPopup + "Label_ReqLV"));
            Play.Click(InvenPopup + "Btn_Action");
            RunUntil(() => SlotItem(EquipView + "Slot_Weapon/Slot/UIM_ItemSlot") != null && SlotItem(EquipView + "Slot_Weapon/Slot/UIM_ItemSlot").p_key == 1007, "Hunting Bow worn");
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void SellOneItemThenAllOfItsGrade()
    {
        Start("items2");
        try
        {
            OpenHeroInfo("Items2");
            int gold = fcPlayerInfo.Instance.p_base_info.m_gold;

            // One Short Sword (grade C, 100 gold by the game's sale price table).
            Play.Click(InvenCell(1001));
            Play.Click(InvenPopup + "Btn_Sell");
            Play.Click(InvenPopup + "SellMenu/Btn_Sell_Single");
            Message("100");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == gold + 100, "100 gold for the sword");
            Assert.Null(fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1001));

            // Every grade C piece with the Leather Cap: the cap and the armour, 200 gold.
            Play.Click(InvenCell(1002));
            Play.Click(InvenPopup + "Btn_Sell");
            Play.Click(InvenPopup + "SellMenu/Btn_Sell_Multi");
            Message("200");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == gold + 300, "200 gold for the cap and the armour");
            Assert.Equal(3, fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.Count);
            Assert.Contains("Label_InventoryCount \"3 / 30\"", Play.Screen(Inven.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void SellAllFromAWolfPeltsPopup()
    {
        Start("items11");
        try
        {
            Play.ToMainMenu("Items11");
            Admin("@item 4201 4");
            RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(4201) != null, "the pelts");
            Play.Click(Main + "Btn_Hero");
            int gold = fcPlayerInfo.Instance.p_base_info.m_gold;

            // Sell all: four Wolf Pelts (25 gold each) and the five starting pieces (three of grade C
            // at 100, two of grade B at 200); the Reinforce Stones have no price and stay.
            Play.Click(InvenCell(4201));
            Play.Click(InvenPopup + "Btn_Sell");
            Play.Click(InvenPopup + "SellMenu/Btn_Sell_Multi");
            Message("800");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == gold + 800, "800 gold for all");
            RunUntil(() => Play.Screen(Inven.TrimEnd('/')).Contains("Label_InventoryCount \"1 / 30\""), "only the stones left");
            Assert.NotNull(fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1005));
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void ASecondItemDeckIsRefusedBelowItsVipLevel()
    {
        Start("items3");
        try
        {
            OpenHeroInfo("Items3");
            fcE_ITEM_DECK_TYPE deck = fcPlayerInfo.Instance.m_PlayerHero.p_cur_deck_type;
            Play.Click(EquipView + "DeckSelect/Btn_2");
            Message(fcGameText.Instance.GetText("GT_EquipDeckSave_VIP_Error"));
            Assert.Equal(deck, fcPlayerInfo.Instance.m_PlayerHero.p_cur_deck_type);
        }
        finally
        {
            Stop();
        }
    }

    const string Skills = "UI_Root/Camera/UIM_PlayerSkill/";
    const string SkillItem = Skills + "ScrollView/Items/PlayerSkill_Skill_Item/";

    [Fact]
    public void SetAPlayerSkillPointThenResetForGold()
    {
        Start("skills1");
        try
        {
            Play.ToMainMenu("Skills1");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_PlayerSkill");
            Play.Until(SkillItem + "Btn_Plus");

            // Nothing set yet: the reset is refused with the game's own message.
            Play.Click(Skills + "Btn_Reset");
            Message(fcGameText.Instance.GetText("GT_PlayerSkill_Reset_NoSkillPoint"));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // Level 1 gives one Attack point: put it on Power and save.
            Assert.Contains("SkillPoint_Label \"1 / 1\"", Play.Screen(Skills.TrimEnd('/')));
            // The Resource and Contents tabs list their skills (no point at level 1).
            Play.Click(Skills + "Resource");
            RunUntil(() => Play.Screen(Skills + "ScrollView").Contains(fcGameText.Instance.GetText("GT_PSKILL_NAME_1004")), "its skill listed");
            Play.Click(Skills + "Contents");
            RunUntil(() => Play.Screen(Skills + "ScrollView").Contains(fcGameText.Instance.GetText("GT_PSKILL_NAME_1005")), "its skill listed");
            // Two tabs touched with no wait between (Defense, then Attack): the grid lists Attack's two skills once.
            Play.Click(Skills + "Defense");
            Play.Click(Skills + "Attack");
            RunUntil(() => Play.Screen(Skills + "ScrollView").Contains(fcGameText.Instance.GetText("GT_PSKILL_NAME_1001")), "Power listed");
            Play.Click(SkillItem + "Btn_Plus");
            Assert.Equal(2, Array.FindAll(Play.Screen(Skills + "ScrollView/Items").Split('\n'), l => l.TrimEnd() == "  PlayerSkill_Skill_Item").Length);
            Assert.Contains("SkillPoint_Label \"0 / 1\"", Play.Screen(Skills.TrimEnd('/')));
            Play.Click(Skills + "Btn_Save");
            Message(fcGameText.Instance.GetText("GT_PlayerSkill_Save_Comment"));
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => Play.Screen(SkillItem.TrimEnd('/')).Contains("Count_Label \"[ffffff]1/5\""), "Power at 1");

            // The reset costs 100 gold (SkillInitializationCash): sell the Short Sword for it first.
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_Hero");
            Play.Click(InvenCell(1001));
            Play.Click(InvenPopup + "Btn_Sell");
            Play.Click(InvenPopup + "SellMenu/Btn_Sell_Single");
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 100, "100 gold");
            Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_PlayerSkill");
            Play.Click(Skills + "Btn_Reset");
            Message(fcGameText.Instance.GetText("GT_PlayerSkill_Reset_Comment"));
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => fcPlayerInfo.Instance.p_player_skill[fcE_PLAYERSKILL_TYPE.Attack]._point == 0, "points cleared");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 0, "100 gold paid");
            Assert.Contains("SkillPoint_Label \"1 / 1\"", Play.Screen(Skills.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }

    // A save past the title's share of the player's level (the level fell by the operator's @plevel
    // after the screen opened): the server refuses with the ack's result, the game shows its own
    // message and keeps nothing.
    [Fact]
    public void APlayerSkillPointPastTheLevelsShareIsRefusedWithTheGamesMessage()
    {
        Start("skills2");
        try
        {
            Play.ToMainMenu("Skills2");
            Play.Click("UI_Root/Camera/UIM_Main/Btn_PlayerSkill");
            Play.Click(SkillItem + "Btn_Plus");
            Admin("@plevel 0");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.p_level == 0, "player level 0");
            Play.Click(Skills + "Btn_Save");
            Message(fcGameText.Instance.GetText("GT_PlayerSkill_Save_Comment"));
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            Message(fcGameText.Instance.GetText("GT_PlayerSkill_Error_Message_01"));
            Assert.Equal(0, fcPlayerInfo.Instance.p_player_skill[fcE_PLAYERSKILL_TYPE.Attack]._point);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void LockTwoItemsThenUnlockOne()
    {
        Start("items4");
        try
        {
            OpenHeroInfo("Items4");
            foreach (int key in new[] { 1004, 1001 })
            {
                Play.Click(InvenCell(key));
                Play.Click(InvenPopup + "Btn_Lock");
                RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(key).p_is_lock, "item " + key + " locked");
                Assert.Contains("Lock", Play.Screen(InvenCell(key)));
            }

            // The lock button again takes the lock off.
            Play.Click(InvenCell(1004));
            Play.Click(InvenPopup + "Btn_Lock");
            RunUntil(() => !fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1004).p_is_lock, "Iron Helm unlocked");
            Assert.DoesNotContain("Lock", Play.Screen(InvenCell(1004)));
            Assert.True(fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1001).p_is_lock);
        }
        finally
        {
            Stop();
        }
    }

    const string Warehouse = "UI_Root/Camera/UIM_HeroInfo_Scene_Warehouse/UIM_HeroInfo_View_Base/Control_Pos/Center_View/";

    static fcItemInfo Cell(string view, int index)
    {
        GameObject cell = Commands.Find(view + "ScrollView_Inven/UIM_ItemSlot" + index);
        return cell == null ? null : cell.GetComponent<fcUIM_ItemSlot>().p_item_info;
    }

    [Fact]
    public void MoveTwoItemsToTheWarehouseAndOneBack()
    {
        Start("items5");
        try
        {
            OpenHeroInfo("Items5");
            Play.Click(Equip + "UIM_HeroInfo_View_Base/Btn_Warehouse");
            string inven = Warehouse + "UIM_HeroInfo_View_Inven/";
            string store = Warehouse + "UIM_HeroInfo_View_Warehouse/";
            Play.Until(inven + "ScrollView_Inven/UIM_ItemSlot5");

            // A click on an inventory item moves it into the warehouse.
            for (int moved = 1; moved <= 2; ++moved)
            {
                int key = Cell(inven, 0).p_key;
                Play.Click(inven + "ScrollView_Inven/UIM_ItemSlot0");
                RunUntil(() => fcPlayerInfo.Instance.p_warehouse_item_manamger.FindItem(key) != null, "item " + key + " in the warehouse");
                Assert.Equal(6 - moved, fcPlayerInfo.Instance.p_inven_item_manamger.p_item_list.Count);
            }
            RunUntil(() => Cell(store, 1) != null, "two items shown in the warehouse");

            // A click on a warehouse item brings it back to the hero's inventory.
            int back = Cell(store, 0).p_key;
            Play.Click(store + "ScrollView_Inven/UIM_ItemSlot0");
            RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(back) != null, "item " + back + " back");
            Assert.Single(fcPlayerInfo.Instance.p_warehouse_item_manamger.p_item_list);
            Assert.Null(Cell(store, 1));
        }
        finally
        {
            Stop();
        }
    }

    const string Smithing = "UI_Root/Camera/UIM_HeroInfo_Scene_Smithing/";
    const string SmithingCells = Smithing + "UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_Inven/ScrollView_Inven/";
    const string ReinforceView = Smithing + "UIM_HeroInfo_View_Base/Control_Pos/Center_View/UIM_HeroInfo_View_Smithing_Reinforce/";

    static string SmithingCell(int key)
    {
        Play.Until(SmithingCells + "UIM_ItemSlot0");
        for (int i = 0; i < 30; ++i)
        {
            GameObject cell = Commands.Find(SmithingCells + "UIM_ItemSlot" + i);
            if (cell == null || !cell.activeInHierarchy)
                continue;
            fcItemInfo item = cell.GetComponent<fcUIM_ItemSlot>().p_item_info;
            if (item != null && item.p_key == key)
                return SmithingCells + "UIM_ItemSlot" + i;
        }
        throw new Exception("no smithing cell for item " + key + "\n" + Play.Screen(SmithingCells.TrimEnd('/')));
    }

    [Fact]
    public void ReinforceRefusedWithoutGoldThenTwoLevelsOnTheKnightBlade()
    {
        Start("smith1");
        try
        {
            OpenHeroInfo("Smith1");
            Play.Click(Equip + "UIM_HeroInfo_View_Base/Btn_Smithing");
            Play.Click(Smithing + "UIM_HeroInfo_View_Menu/Tab_Equip/Btn_Reinforce");
            Play.Click(SmithingCell(1006));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => Play.Screen(ReinforceView.TrimEnd('/')).Contains("Label_Process_Price \"[ff0000]100\""), "the Knight Blade chosen, 100 gold a level");

            // No gold yet: the game refuses with its own message.
            Play.Click(ReinforceView + "Btn_Process");
            Message(fcGameText.Instance.GetText("GT_Not_Enough_Carat_Go_Gold"));
            Play.Click(Play.MessageBox + "Buttons/CloseButton");
            Assert.Equal(0, fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1006).p_reinforce_level);

            // 200 gold from the Short Sword and the Leather Cap, back on the equipment tab.
            Play.Click(Smithing + "UIM_HeroInfo_View_Base/Btn_Equip");
            foreach (int key in new[] { 1001, 1002 })
            {
                Play.Click(InvenCell(key));
                Play.Click(InvenPopup + "Btn_Sell");
                Play.Click(InvenPopup + "SellMenu/Btn_Sell_Single");
                Message("100");
                Play.Click(Play.MessageBox + "Buttons/OKButton");
                RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(key) == null, "item " + key + " sold");
            }
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == 200, "200 gold");

            // Two levels on the Knight Blade, each for two stones and 100 gold.
            Play.Click(Equip + "UIM_HeroInfo_View_Base/Btn_Smithing");
            Play.Click(Smithing + "UIM_HeroInfo_View_Menu/Tab_Equip/Btn_Reinforce");
            Play.Click(SmithingCell(1006));
            Play.Click(Smithing + "UIM_Popup_ItemInfo/Btn_Action_Long");
            RunUntil(() => fcUIManager.Instance.p_smithing_ui.p_smithing_view_reinforce.p_item_taget_uid != 0, "the Knight Blade chosen");
            for (int level = 1; level <= 2; ++level)
            {
                // The blade stays chosen after a level.
                Play.Click(ReinforceView + "Btn_Process");
                int reached = level;
                RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1006).p_reinforce_level == reached, "+" + level);
                Play.Click("UI_Global/Camera/UIG_TalkBox/CollisionBG");
                RunUntil(() => !fcUIManager.Instance.p_smithing_ui.p_smithing_result.gameObject.activeSelf, "result closed");
            }
            Assert.Equal(0, fcPlayerInfo.Instance.p_base_info.m_gold);
            Assert.Equal(1u, fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1005)._stack_count);
            Assert.Contains("Reinforce \"+2\"", Play.Screen(SmithingCell(1006)));
            // Each level adds the ItemReinforceValue row's 3 (grade B, attack) to the blade's 30.
            Assert.Contains("Label_ReinforceValue \"" + fcGameText.Instance.GetText("GT_ITEM_HERO_STATUS_Attack") + ": 36\"", Play.Screen(ReinforceView.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }

    const string Main = "UI_Root/Camera/UIM_Main/";
    const string SelectHero = "UI_Root/Camera/UIM_SelectHero/";

    // Carat from the operator's command.
    static void GiveCarat(int carat)
    {
        Admin("@carat " + carat);
        RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_carat == carat, carat + " carat");
    }

    // The heroes screen through the main menu's player info: Hero Change.
    static void OpenHeroes()
    {
        Play.Click(Main + "CharacterInfo/Btn_PlayerInfo");
        Play.Click(Main + "Tween_PlayerInfo/PlayerInfo/Btn_HeroChange");
        Play.Until(SelectHero + "Scroll_View/Grid");
        Host.Run(0.1f);
    }

    // The slot of the hero (0 = the first empty slot) on the heroes screen.
    static fcUIM_SelectHero_Slot_Item HeroSlot(ulong heroNo)
    {
        foreach (Transform child in Play.Until(SelectHero + "Scroll_View/Grid").transform)
        {
            fcUIM_SelectHero_Slot_Item slot = child.GetComponent<fcUIM_SelectHero_Slot_Item>();
            if (slot != null && child.gameObject.activeSelf && (slot.p_data == null ? heroNo == 0 : slot.p_data._no == heroNo))
                return slot;
        }
        throw new Exception("no slot for hero " + heroNo + "\n" + Play.Screen(SelectHero.TrimEnd('/')));
    }

    static void ClickHeroSlot(ulong heroNo)
    {
        Play.Click(Play.PathOf(HeroSlot(heroNo).transform));
        Host.Run(0.1f);
    }

    // A second hero through the game: the Knight wears the Iron Helm, a hero slot is bought for
    // 50 carat on the heroes screen (the paid slot), the free slot opens the hero creation and a
    // Ranger is made (it becomes the hero played; the Knight stays the leader).
    static ulong TwoHeroes(string name)
    {
        OpenHeroInfo(name);
        Play.Click(InvenCell(1004));
        Play.Click(InvenPopup + "Btn_Action");
        RunUntil(() => SlotItem(HelmetSlot) != null, "Iron Helm worn");
        ulong knight = fcPlayerInfo.Instance.m_PlayerHero.p_Uid;
        Play.Click("UI_Global/Camera/UIM_TitleBar/Btn_Home");
        GiveCarat(50);

        OpenHeroes();
        Assert.Contains("Label \"" + fcGameText.Instance.GetText("GT_Hero_Add_Slot"), Play.Screen(SelectHero.TrimEnd('/')));
        Assert.Contains("Cost \"50\"", Play.Screen(SelectHero.TrimEnd('/')));
        ClickHeroSlot(0);
        Message("50");
        Play.Click(Play.MessageBox + "Buttons/OKButton");
        RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_slot_count == 2, "a second hero slot");
        Assert.Equal(0, fcPlayerInfo.Instance.p_base_info.m_carat);
        Host.Run(0.1f);
        ClickHeroSlot(0);
        Play.Click("UI_Root/Camera/UIM_CreateHero/BTN_Create");
        RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_Uid != knight && fcPlayerInfo.Instance.m_PlayerHero.p_Uid != 0, "the Ranger made");
        Play.Until(Main + "StartButton");
        Assert.Equal(fcE_CHARACTER_TYPE.Ranger, fcPlayerInfo.Instance.m_PlayerHero.p_data_character._character_type);
        return knight;
    }

    [Fact]
    public void ASecondHeroForCaratThenTheKnightWithItsHelmIsPlayedAgain()
    {
        Start("heroes1");
        try
        {
            ulong knight = TwoHeroes("Heroes1");
            ulong ranger = fcPlayerInfo.Instance.m_PlayerHero.p_Uid;

            // The hero in use comes first; a click on the Knight asks for its equipment.
            OpenHeroes();
            Assert.Equal(2, fcPlayerInfo.Instance.p_hero_list.Count);
            Assert.True(HeroSlot(ranger).p_using_hero);
            Assert.Contains(fcGameText.Instance.GetText("GT_CHARACTER_TYPE_Ranger") + "\\nLv.1", Play.Screen(SelectHero.TrimEnd('/')));
            ClickHeroSlot(knight);
            RunUntil(() => fcUIManager.Instance.p_select_hero_ui.select_hero != null && fcUIManager.Instance.p_select_hero_ui.select_hero._no == knight, "the Knight chosen");
            Assert.Equal(new[] { 1004 }, fcUIManager.Instance.p_select_hero_ui.select_hero._equip_item_list.ToArray());

            // Play the Knight: its items come back with it.
            Play.Click(SelectHero + "BTN_CharacterSelect");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_Uid == knight, "the Knight played");
            Play.Until(Main + "StartButton");
            RunUntil(() => fcPlayerInfo.Instance.p_hero_equip_manamger.FindItem(1004) != null, "the Knight's helm");
            Assert.Equal(fcE_CHARACTER_TYPE.Knight, fcPlayerInfo.Instance.m_PlayerHero.p_data_character._character_type);
        }
        finally
        {
            Stop();
        }
    }

    [Fact]
    public void TheLeaderIsNotDeletedThenTheRangerLeadsAndTheKnightIsDeletedAndRestored()
    {
        Start("heroes2");
        try
        {
            ulong knight = TwoHeroes("Heroes2");
            ulong ranger = fcPlayerInfo.Instance.m_PlayerHero.p_Uid;
            OpenHeroes();

            // The Knight leads: the game refuses to delete it.
            ClickHeroSlot(knight);
            RunUntil(() => fcUIManager.Instance.p_select_hero_ui.select_hero._no == knight, "the Knight chosen");
            Play.Click(SelectHero + "BTN_Delete");
            Message(fcGameText.Instance.GetText("GT_Leader_Delete_Error"));
            Play.Click(Play.MessageBox + "Buttons/CenterButton");

            // The Ranger becomes the leader.
            ClickHeroSlot(ranger);
            RunUntil(() => fcUIManager.Instance.p_select_hero_ui.select_hero._no == ranger, "the Ranger chosen");
            Play.Click(SelectHero + "BTN_LeaderSelect");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_leader_hero_no == ranger, "the Ranger leads");
            Assert.Equal(ranger, fcUIManager.Instance.p_select_hero_ui.leader_hero_info._no);

            // Delete the Knight: the confirm box wants the OK text typed, and names it.
            ClickHeroSlot(knight);
            RunUntil(() => fcUIManager.Instance.p_select_hero_ui.select_hero._no == knight, "the Knight chosen");
            Play.Click(SelectHero + "BTN_Delete");
            const string Input = "UI_Global/Camera/UIG_InputBox/UI/";
            Play.Until(Input + "Message");
            Assert.Contains(fcGameText.Instance.GetText("GT_OK"), Play.Screen(Input + "Message"));
            Play.Type(Input + "Input", fcGameText.Instance.GetText("GT_OK"));
            if (Commands.Find(Input + "Buttons/OKButton").activeInHierarchy)
                Play.Click(Input + "Buttons/OKButton");
            RunUntil(() => Play.Screen(SelectHero.TrimEnd('/')).Contains(fcGameText.Instance.GetText("GT_Delete_RemainTime").Replace("{time}", fcGameText.Instance.GetText("GT_Days").Replace("{Value}", "1"))), "the Knight waits to be deleted");

            // A click on it offers the restore.
            ClickHeroSlot(knight);
            Message(fcGameText.Instance.GetText("GT_Cancel_DeleteHero"));
            Play.Click(Play.MessageBox + "Buttons/OKButton");
            RunUntil(() => !Play.Screen(SelectHero.TrimEnd('/')).Contains(fcGameText.Instance.GetText("GT_Delete_RemainTime").Replace("{time}", "")), "the Knight restored");
            Assert.Equal(0ul, fcPlayerInfo.Instance.GetHeroInfo(knight)._remain_time);
        }
        finally
        {
            Stop();
        }
    }

    const string Counting = "UI_Global/Camera/UIG_CountingBox/Tween/";

    [Fact]
    public void InventorySlotsRefusedWithoutCaratThenEightBoughtForForty()
    {
        Start("items6");
        try
        {
            OpenHeroInfo("Items6");
            Assert.Contains("Label_InventoryCount \"6 / 30\"", Play.Screen(Inven.TrimEnd('/')));

            // Four slots cost 20 carat (InvenSlotExpandCost): with none the game refuses.
            Play.Click(Inven + "Btn_AddInventory");
            Play.Click(Counting + "BTN_Ok");
            Message(fcGameText.Instance.GetText("GT_Shop_Message"));
            Play.Click(Play.MessageBox + "Buttons/CloseButton");
            Assert.Equal(30u, fcPlayerInfo.Instance.m_PlayerHero.p_info_max_inven);

            // With 40 carat, twice four slots.
            GiveCarat(40);
            Play.Click(Inven + "Btn_AddInventory");
            Play.Click(Counting + "Btn_Up");
            Host.Run(0.3f);
            Assert.Equal("2", Commands.Find(Counting + "Input").GetComponent<UIInput>().value);
            Play.Click(Counting + "BTN_Ok");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_info_max_inven == 38, "38 slots");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_carat == 0, "40 carat paid");
            Assert.Contains("Label_InventoryCount \"6 / 38\"", Play.Screen(Inven.TrimEnd('/')));
        }
        finally
        {
            Stop();
        }
    }

    const string Reward = "UI_Global/Camera/UIG_RewardPopup/";

    [Fact]
    public void TwoGoldPouchesAreUsedFromTheInventoryOneAfterTheOther()
    {
        Start("items7");
        try
        {
            Play.ToMainMenu("Items7");
            Admin("@item 1010 2");
            RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1010) != null, "the pouches");
            Play.Click(Main + "Btn_Hero");
            int gold = fcPlayerInfo.Instance.p_base_info.m_gold;

            // The pouch's popup offers Use; the server gives its 500 gold and the reward shows.
            Play.Click(InvenCell(1010));
            Assert.Contains(fcGameText.Instance.GetText("GT_ITEM_USE"), Play.Screen(InvenPopup + "Btn_Action_Long"));
            Play.Click(InvenPopup + "Btn_Action_Long");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == gold + 500, "500 gold");
            Play.Until(Reward + "UI/TwoBTN/Btn_DrawAgain");
            Assert.Equal(1u, fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1010)._stack_count);

            // One is left: the reward offers to use it again.
            Play.Click(Reward + "UI/TwoBTN/Btn_DrawAgain");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info.m_gold == gold + 1000, "1000 gold");
            RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1010) == null, "no pouch left");
            Play.Until(Reward + "UI/Btn_OK");
        }
        finally
        {
            Stop();
        }
    }

    const string Artifact = "UI_Root/Camera/UIM_HeroInfo_Scene_Artifact/UIM_HeroInfo_View_Base/Control_Pos/Center_View/";

    [Fact]
    public void AnArtifactIsWornInItsSlotOnTheArtifactScreen()
    {
        Start("items8");
        try
        {
            Play.ToMainMenu("Items8");
            Admin("@item 1011");
            RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1011) != null, "the relic");

            // The artifact tab of the hero screen: its inventory shows the artifacts only.
            Play.Click(Main + "Btn_Hero");
            Play.Click(Equip + "UIM_HeroInfo_View_Base/Btn_Artifact");
            string cell = Artifact + "UIM_HeroInfo_View_Inven/ScrollView_Inven/UIM_ItemSlot0";
            Play.Until(cell);
            RunUntil(() => SlotItem(cell) != null, "the relic shown");
            Assert.Equal(1011, SlotItem(cell).p_key);

            // Its popup offers Equip; the server's answer puts it in the Relic slot.
            Play.Click(cell);
            string popup = Artifact + "UIM_HeroInfo_View_Inven/UIM_Popup_ItemInfo/";
            string action = Commands.Find(popup + "Btn_Action").activeInHierarchy ? "Btn_Action" : "Btn_Action_Long";
            Assert.Contains(fcGameText.Instance.GetText("GT_ITEM_EQUIP"), Play.Screen(popup + action));
            Play.Click(popup + action);
            fcUIM_HeroInfo_View_Artifact view = fcUIManager.Instance.p_artifact_ui.p_artifact_view;
            RunUntil(() => view.GetEquipItemSlot(fcE_ITEM_ARTIFACT_TYPE.Relic).p_item_info != null, "the relic worn");
            Assert.Equal(1011, view.GetEquipItemSlot(fcE_ITEM_ARTIFACT_TYPE.Relic).p_item_info.p_key);
            Assert.NotNull(fcPlayerInfo.Instance.p_hero_equip_manamger.FindItem(1011));
            Assert.Null(fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1011));

            // The artifact book lists on each tab an upgrade chain of its kind.
            Play.Click("UI_Root/Camera/UIM_HeroInfo_Scene_Artifact/Btn_Collection");
            string book = "UI_Root/Camera/UIM_HeroInfo_Scene_Artifact/UIM_HeroInfo_View_Base/Control_Pos/UIM_Artifact_Collection/Artifact_Collection_Window/";
            foreach (string tab in new[] { "Collections", "Relic", "Decor", "Statue", "Machine" })
            {
                Play.Click(book + "Tab/Tab_" + tab);
                Play.Until(book + "ScrollView_" + tab.TrimEnd('s') + "/Grid/Artifact_Collection_Item");
            }
        }
        finally
        {
            Stop();
        }
    }

    // VIP level 1 (100 VIP points, the VIP point item) gives three item decks (DeckSaveRight).
    [Fact]
    public void WithVipPointsTheSecondItemDeckWearsItsOwnHelmAndTheFirstComesBack()
    {
        Start("items9");
        try
        {
            OpenHeroInfo("Items9");
            Assert.Equal(fcE_ITEM_DECK_TYPE.Equip_Deck_1, fcPlayerInfo.Instance.m_PlayerHero.p_cur_deck_type);
            Play.Click(InvenCell(1004));
            Play.Click(InvenPopup + "Btn_Action");
            RunUntil(() => SlotItem(HelmetSlot) != null && SlotItem(HelmetSlot).p_key == 1004, "Iron Helm worn in deck 1");

            // The operator's VIP level 1: its points reach the client as the VIP point item, and the game's VIP popup.
            Admin("@vip 1");
            RunUntil(() => fcPlayerInfo.Instance.p_base_info._vip == 1, "VIP level 1");
            Assert.Equal(100, fcPlayerInfo.Instance.p_base_info._vip_point);
            Play.Until(Reward + "UI/VIPMark");
            Assert.Contains("VIP_Label \"1\"", Play.Screen(Reward + "UI/VIPMark"));
            Play.Click(Reward + "UI/Btn_OK");

            // Deck 2: the helm comes off; the Leather Cap is worn in it.
            Play.Click(EquipView + "DeckSelect/Btn_2");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_cur_deck_type == fcE_ITEM_DECK_TYPE.Equip_Deck_2, "deck 2");
            RunUntil(() => SlotItem(HelmetSlot) == null, "helmet slot empty in deck 2");
            Play.Click(InvenCell(1002));
            Play.Click(InvenPopup + "Btn_Action");
            RunUntil(() => SlotItem(HelmetSlot) != null && SlotItem(HelmetSlot).p_key == 1002, "Leather Cap worn in deck 2");

            // Deck 1 again: its Iron Helm is worn, the cap goes back to the inventory.
            Play.Click(EquipView + "DeckSelect/Btn_1");
            RunUntil(() => fcPlayerInfo.Instance.m_PlayerHero.p_cur_deck_type == fcE_ITEM_DECK_TYPE.Equip_Deck_1, "deck 1");
            RunUntil(() => SlotItem(HelmetSlot) != null && SlotItem(HelmetSlot).p_key == 1004, "Iron Helm worn again");
            Assert.NotNull(fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1002));
            lock (GameServer.GameState.Instance.Sync)
                Assert.Equal(1u, GameServer.GameState.Instance.PlayerByName("Items9").Hero((long)fcPlayerInfo.Instance.m_PlayerHero.p_Uid).CurrentDeckNo);
        }
        finally
        {
            Stop();
        }
    }

    const string Costume = "UI_Root/Camera/UIM_HeroInfo_Scene_Avatar/UIM_HeroInfo_View_Base/Control_Pos/Center_View/";

    [Fact]
    public void AKnightsCostumeHatIsWornOnTheCostumeScreen()
    {
        Start("items10");
        try
        {
            Play.ToMainMenu("Items10");
            Admin("@item 1401");
            RunUntil(() => fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1401) != null, "the hat");

            // The costume tab of the hero screen (the Avatar content is on): its inventory shows the costumes only.
            Play.Click(Main + "Btn_Hero");
            Play.Click(Equip + "UIM_HeroInfo_View_Base/Btn_Costume");
            string cell = Costume + "UIM_HeroInfo_View_Inven/ScrollView_Inven/UIM_ItemSlot0";
            Play.Until(cell);
            RunUntil(() => SlotItem(cell) != null, "the hat shown");
            Assert.Equal(1401, SlotItem(cell).p_key);
            Assert.Null(SlotItem(Costume + "UIM_HeroInfo_View_Inven/ScrollView_Inven/UIM_ItemSlot1"));

            // The Knight's hat: its popup offers Equip; the server's answer puts it in the costume helmet slot.
            Play.Click(cell);
            string popup = Costume + "UIM_HeroInfo_View_Inven/UIM_Popup_ItemInfo/";
            Assert.Contains(fcGameText.Instance.GetText("GT_ITEM_EQUIP"), Play.Screen(popup + "Btn_Action"));
            Play.Click(popup + "Btn_Action");
            fcUIM_HeroInfo_View_Avatar view = fcUIManager.Instance.p_avatar_view;
            RunUntil(() => view.GetEquipItemSlot(fcE_ITEM_AVATAR_TYPE.Helmet).p_item_info != null, "the hat worn");
            Assert.Equal(1401, view.GetEquipItemSlot(fcE_ITEM_AVATAR_TYPE.Helmet).p_item_info.p_key);
            Assert.NotNull(fcPlayerInfo.Instance.p_hero_equip_manamger.FindItem(1401));
            Assert.Null(fcPlayerInfo.Instance.p_inven_item_manamger.FindItem(1401));
        }
        finally
        {
            Stop();
        }
    }
}
