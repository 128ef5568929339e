// Stand-in for the game server's answers to the level-up and purchase rewards.
namespace GameServer
{
	public partial class GameplayServer
	{
		// The reward parts ask for the quest list and take a step's reward (GetQuestListReq, RewardQuestReq:
		// HandleQuests); what they count is kept here.
		private void HandleRewards()
		{
		}

		// Before the quest list is sent: the level-up quests count the playing hero's level, those of the
		// level-up package only once the package was bought; the day's purchase starts anew each day.
		private static void CountRewardQuests(Player player)
		{
			NewPurchaseDay(player);
			Hero hero = player.Hero(player.HeroNo);
			int level = hero == null ? 0 : hero.Level;
			bool bought = player.ShopPackages.Contains(GameState.Instance.OtherDataInt("LevelUpPackageKey"));
			foreach (int key in GameState.Instance.QuestKeys("GetHeroLevel"))
				SetQuestCount(player, key, level);
			foreach (int key in GameState.Instance.QuestKeys("OnceLevelUpPakage_"))
				SetQuestCount(player, key, bought ? level : 0);
		}

		// A new level of the playing hero (counted from the level before): the level-up quests' steps it reaches are told to its client.
		private static void HeroLevelQuests(Player player, int before, int level)
		{
			if (level <= before)
				return;
			CountQuests(player, "GetHeroLevel", level - before);
			if (player.ShopPackages.Contains(GameState.Instance.OtherDataInt("LevelUpPackageKey")))
				CountQuests(player, "OnceLevelUpPakage_", level - before);
		}

		private static void SetQuestCount(Player player, int key, int count)
		{
			player.CountQuest(key, 0);
			player.Quests[key].Count = count;
		}

		// A step's reward that is an item (the first purchase's box) goes to the playing hero's inventory: AddItemAck.
		private static void GiveGroupItem(Connection connection, Player player, int groupKey)
		{
			GroupReward reward = GameState.Instance.GroupRewardOne(groupKey);
			if (reward == null || reward.Type != "Item")
				return;
			Item item = new Item(GameState.Instance.NewUid(), reward.ValueKey, player.HeroNo);
			item.StackCount = (uint)reward.Count;
			player.Items.Add(item);
			connection.Send(UseAddItemAck(item, fcE_CHANGE_ITEM_REASON.ADD_QUEST_REWARD));
		}

		// A paid carat purchase counts its carat for the purchase quests: the first, the total, the day's.
		private static void CountPurchaseQuests(Player player, ShopRow row)
		{
			if (row.SellType != "Carat_Purchase")
				return;
			NewPurchaseDay(player);
			foreach (string type in new[] { "FirstPurchase", "StackPurchase", "DailyPurchase" })
				CountQuests(player, type, row.SellValue);
		}

		// The day's purchase quests (ResetTime Day) are dropped at the first count or list of a new day (UTC).
		private static void NewPurchaseDay(Player player)
		{
			if (player.PurchaseDay == System.DateTime.UtcNow.Date)
				return;
			player.PurchaseDay = System.DateTime.UtcNow.Date;
			foreach (int key in GameState.Instance.QuestKeys("DailyPurchase"))
				player.Quests.Remove(key);
		}
	}
}
