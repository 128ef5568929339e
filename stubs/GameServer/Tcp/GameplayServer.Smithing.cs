// Stand-in for the game server's answers to the requests of the jobs: smithing (equipment, artifacts, costumes) and skill stones, and the server's grants (an operator's item and hero level, skill stone points, a hero's experience).
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameplayServer
	{
		private static GameplayServer _smithing_server;

		private void HandleSmithing()
		{
			_smithing_server = this;
			Handle(fcPacketType.Packet_DismantleReq, Dismantle);
			Handle(fcPacketType.Packet_CombinationItemReq, CombinationItem);
			Handle(fcPacketType.Packet_CombinationConsumableReq, CombinationConsumable);
			Handle(fcPacketType.Packet_EquipOptionExchangeReq, EquipOptionExchange);
			Handle(fcPacketType.Packet_ArtifactLevelUpReq, ArtifactLevelUp);
			Handle(fcPacketType.Packet_ArtifactGradeUpReq, ArtifactGradeUp);
			Handle(fcPacketType.Packet_ArtifactCombinationReq, ArtifactCombination);
			Handle(fcPacketType.Packet_ArtifactTranscendenceReq, ArtifactTranscendence);
			Handle(fcPacketType.Packet_CostumeReinforceReq, CostumeReinforce);
			Handle(fcPacketType.Packet_CostumeGradeUpReq, CostumeGradeUp);
			Handle(fcPacketType.Packet_CostumeShapeExchangeReq, (c, f) => CostumeExchange(c, f, true));
			Handle(fcPacketType.Packet_CostumeOptionExchangeReq, (c, f) => CostumeExchange(c, f, false));
			Handle(fcPacketType.Packet_AngelStoneGradeUpReq, AngelStoneGradeUp);
			Handle(fcPacketType.Packet_AngelStoneLevelUpReq, AngelStoneLevelUp);
			Handle(fcPacketType.Packet_AngelStoneReinforceReq, AngelStoneReinforce);
		}

		// The server's grant of an item to the played hero (as the operator's item command does), told
		// to its client, with the options a new piece gets (GrantOptions); what does not stack comes
		// as count pieces.
		private static void SmithGrant(Player player, int key, uint count)
		{
			Dictionary<string, string> data = GameState.SheetRow("Item", key);
			uint each = data != null && data["StackCountMax"].Trim() == "1" ? 1 : count;
			for (uint given = 0; given < count; given += each)
			{
				Item item;
				lock (GameState.Instance.Sync)
				{
					item = SmithGive(player, key, each);
					ItemOption[] options = GrantOptions(key);
					if (options.Length > 0)
						player.ItemOptions[item.Uid] = options;
				}
				GameplayServer server = _smithing_server;
				if (server != null)
				{
					foreach (Connection connection in server.Connections())
					{
						if (connection.Player == player)
							connection.Send(SmithAddItemAck(player, item, fcE_CHANGE_ITEM_REASON.ADD_ADMIN));
					}
				}
			}
		}

		// The options of a new piece of equipment or costume, by the client's rule: as many as its grade
		// gives (SmithOptionCount) of the ItemOption rows of its OptionGroupKey group, all of them in
		// order when the group holds that many, else drawn by their rates; each value between the
		// option's MinValue and MaxValue.
		private static ItemOption[] GrantOptions(int key)
		{
			Dictionary<string, string> data = GameState.SheetRow("Item", key);
			List<RandomGroupRow> group = data != null ? GameState.Instance.RandomGroup(int.Parse(data["OptionGroupKey"])).FindAll(r => r.Type == "ItemOption") : new List<RandomGroupRow>();
			if (group.Count == 0)
				return new ItemOption[0];
			int count = SmithOptionCount(data["ItemType"].Trim(), (int)System.Enum.Parse(typeof(fcE_ITEM_GRADE), data["ItemGrade"].Trim()));
			List<ItemOption> options = new List<ItemOption>();
			while (options.Count < count && group.Count > 0)
			{
				RandomGroupRow row = group[0];
				if (group.Count > count - options.Count)
				{
					int total = 0;
					foreach (RandomGroupRow r in group)
						total += r.Rate;
					int roll = _smithing_dice.Next(total);
					foreach (RandomGroupRow r in group)
					{
						row = r;
						if ((roll -= r.Rate) < 0)
							break;
					}
				}
				group.Remove(row);
				Dictionary<string, string> option = GameState.SheetRow("ItemOption", row.Value);
				float min = float.Parse(option["MinValue"], System.Globalization.CultureInfo.InvariantCulture);
				float max = float.Parse(option["MaxValue"], System.Globalization.CultureInfo.InvariantCulture);
				options.Add(new ItemOption { item_option_no = (ushort)row.Value, item_option_value = (float)System.Math.Round(min + _smithing_dice.NextDouble() * (max - min), 1) });
			}
			return options.ToArray();
		}

		// How many options a piece of the item type and grade gets (equipment B 1, A 2, R and above 3;
		// costumes C 1, A and R 2, SR and above 3).
		private static int SmithOptionCount(string type, int grade)
		{
			return type == "Equip"
				? (grade >= (int)fcE_ITEM_GRADE.Grade_R ? 3 : grade == (int)fcE_ITEM_GRADE.Grade_A ? 2 : grade == (int)fcE_ITEM_GRADE.Grade_B ? 1 : 0)
				: (grade >= (int)fcE_ITEM_GRADE.Grade_SR ? 3 : grade >= (int)fcE_ITEM_GRADE.Grade_A ? 2 : grade == (int)fcE_ITEM_GRADE.Grade_C ? 1 : 0);
		}

		// The item as the acks carry it, with the options and transcendence the player's record keeps for it.
		private static ItemProperty SmithProperty(Player player, Item item)
		{
			ItemProperty property = item.Property();
			player.Transcendence.TryGetValue(item.Uid, out property.transcendence);
			ItemOption[] options;
			if (player.ItemOptions.TryGetValue(item.Uid, out options))
			{
				property.option_count = (byte)options.Length;
				options.CopyTo(property.item_options, 0);
			}
			return property;
		}

		// AddItemAck with the whole stack as it is now (the client counts the difference).
		private static byte[] SmithAddItemAck(Player player, Item item, fcE_CHANGE_ITEM_REASON reason)
		{
			fcPacket_AddItemAck ack = new fcPacket_AddItemAck();
			ack.item = SmithProperty(player, item);
			ack.reason = (byte)reason;
			return new AckWriter(ack, fcPacketType.Packet_AddItemAck).Put(ack.tmp1).Put(s => ack.item.Serialize(ref s)).Put(ack.reason).Bytes();
		}

		// Adds count of the item key to the played hero's stack of it (a new stack if none; one item a
		// piece for what does not stack).
		private static Item SmithGive(Player player, int key, uint count)
		{
			Item stack = null;
			Dictionary<string, string> data = GameState.SheetRow("Item", key);
			foreach (Item owned in player.ItemsOf(player.HeroNo))
			{
				if (owned.Key == key && owned.HeroNo == player.HeroNo && data != null && data["StackCountMax"].Trim() != "1")
					stack = owned;
			}
			if (stack == null)
			{
				stack = new Item(GameState.Instance.NewUid(), key, player.HeroNo);
				stack.StackCount = 0;
				player.Items.Add(stack);
			}
			stack.StackCount += count;
			return stack;
		}

		// The material a dismantled piece gives: its grade's DecomposeRewardReinforce row (material,
		// count) plus, per reinforce level, the grade's ReinforceCost count × DecomposeRewardReinforceBonus;
		// for an artifact, ArtifactAncientMaterialKey and its grade's ArtifactDismantleResult row (Param2
		// + level × Param3 + transcendence × Param4).
		private static KeyValuePair<int, int> DismantleReward(Player player, Item item)
		{
			Dictionary<string, string> data = GameState.SheetRow("Item", item.Key);
			string grade = data != null ? data["ItemGrade"].Trim() : null;
			if (data != null && data["ItemType"].Trim() == "Artifact")
			{
				Dictionary<string, string> result = GameState.OtherDataListRow("ArtifactDismantleResult", grade);
				if (result == null)
					return new KeyValuePair<int, int>(0, 0);
				byte step;
				player.Transcendence.TryGetValue(item.Uid, out step);
				return new KeyValuePair<int, int>((int)GameState.SmithingValue("ArtifactAncientMaterialKey", "Int1"),
					int.Parse(result["Param2"]) + item.Reinforce * int.Parse(result["Param3"]) + step * int.Parse(result["Param4"]));
			}
			if (data == null || data["ItemType"].Trim() != "Equip")
				return new KeyValuePair<int, int>(0, 0);
			Dictionary<string, string> reward = GameState.OtherDataListRow("DecomposeRewardReinforce", grade);
			Dictionary<string, string> cost = GameState.OtherDataListRow("ReinforceCost", grade);
			if (reward == null || cost == null)
				return new KeyValuePair<int, int>(0, 0);
			int count = int.Parse(reward["Param3"]) + (int)(int.Parse(cost["Param3"]) * item.Reinforce * GameState.SmithingValue("DecomposeRewardReinforceBonus"));
			return new KeyValuePair<int, int>(int.Parse(reward["Param2"]), count);
		}

		// DismantleReq (up to 10 numbers, 0 = none) → each piece's RemoveItemAck, the materials'
		// AddItemAck, then DismantleAck with the pieces and the materials (key, count).
		private void Dismantle(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_DismantleReq req = new fcPacket_DismantleReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.auto_combination = reader.Get(req.auto_combination);

			lock (GameState.Instance.Sync)
			{
				fcPacket_DismantleAck ack = new fcPacket_DismantleAck();
				Dictionary<int, int> materials = new Dictionary<int, int>();
				foreach (ulong no in req.item_no)
				{
					Item item = no != 0 ? player.Item((long)no) : null;
					if (item == null || item.Position != 0 || (item.State & 0x02) != 0)
						continue;
					KeyValuePair<int, int> reward = DismantleReward(player, item);
					if (reward.Key == 0)
						continue;
					player.Items.Remove(item);
					connection.Send(RemoveItemAck(item, (int)item.StackCount, fcE_CHANGE_ITEM_REASON.REMOVE_DISMANTLE));
					ack.item_no[ack.item_count++] = no;
					int sum;
					materials.TryGetValue(reward.Key, out sum);
					materials[reward.Key] = sum + reward.Value;
				}
				int i = 0;
				foreach (KeyValuePair<int, int> material in materials)
				{
					connection.Send(SmithAddItemAck(player, SmithGive(player, material.Key, (uint)material.Value), fcE_CHANGE_ITEM_REASON.ADD_DISMANTLE));
					ack.new_item_key[i] = (uint)material.Key;
					ack.new_item_cnt[i] = (uint)material.Value;
					++i;
				}
				ack.auto_combination = req.auto_combination;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_DismantleAck).Put(ack.tmp1).Put(ack.item_no).Put(ack.item_count)
					.Put(ack.new_item_key).Put(ack.new_item_cnt).Put(ack.result).Put(ack.auto_combination).Bytes());
			}
		}

		// The sum of count of an item key over the played hero's items.
		private static uint SmithCount(Player player, int key)
		{
			uint count = 0;
			foreach (Item owned in player.ItemsOf(player.HeroNo))
			{
				if (owned.Key == key)
					count += owned.StackCount;
			}
			return count;
		}

		// Takes count of an item key from the played hero's stacks (RemoveItemAck for each).
		private static void SmithTake(Connection connection, Player player, int key, uint count, fcE_CHANGE_ITEM_REASON reason)
		{
			foreach (Item owned in player.ItemsOf(player.HeroNo))
			{
				if (count == 0 || owned.Key != key)
					continue;
				uint taken = System.Math.Min(count, owned.StackCount);
				owned.StackCount -= taken;
				count -= taken;
				if (owned.StackCount == 0)
					player.Items.Remove(owned);
				connection.Send(RemoveItemAck(owned, (int)taken, reason));
			}
		}

		// Takes gold, reward gold first (false and nothing taken when too little).
		private static bool SmithPay(Player player, int gold)
		{
			if (player.GoldReward + player.GoldPurchase < gold)
				return false;
			int fromReward = System.Math.Min(player.GoldReward, gold);
			player.GoldReward -= fromReward;
			player.GoldPurchase -= gold - fromReward;
			return true;
		}

		// The Combine sheet's rows of a group: item key → count.
		private static Dictionary<int, int> CombineRows(string groupKey)
		{
			Dictionary<int, int> rows = new Dictionary<int, int>();
			foreach (Dictionary<string, string> row in GameState.SheetRows("Combine"))
			{
				if (row["GroupKey"].Trim() == groupKey)
					rows[int.Parse(row["ValueKey"])] = int.Parse(row["Count"]);
			}
			return rows;
		}

		// CombinationItemReq (the item) → its combine group's cost: the group's materials and gold and,
		// below the highest reinforce, the reinforce cost of the levels left (ReinforceCost × levels);
		// the item and the materials are taken (RemoveItemAck), the gold (GetPlayerAdditoryInfoAck),
		// the group's result for the item's class is given in its place (AddItemAck), then
		// CombinationItemAck with the old number and the new item. Too little gold or material: no answer.
		private void CombinationItem(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CombinationItemReq req = new fcPacket_CombinationItemReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.material_item_no = reader.Get(req.material_item_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.material_item_no);
				Dictionary<string, string> data = item != null ? GameState.SheetRow("Item", item.Key) : null;
				Dictionary<string, string> group = data != null ? GameState.SheetRow("CombineGroup", int.Parse(data["ItemCombineGroupKey"])) : null;
				if (group == null)
					return;
				Dictionary<int, int> materials = CombineRows(group["MaterialGroupKey"].Trim());
				int gold = int.Parse(group["Gold"]);
				int levels = (int)GameState.SmithingValue("MaxItemReinforce", "Int1") - item.Reinforce;
				Dictionary<string, string> cost = GameState.OtherDataListRow("ReinforceCost", data["ItemGrade"].Trim());
				if (levels > 0 && cost != null)
				{
					int stone = int.Parse(cost["Param2"]), sum;
					materials.TryGetValue(stone, out sum);
					materials[stone] = sum + int.Parse(cost["Param3"]) * levels;
					gold += int.Parse(cost["Param4"]) * levels;
				}
				int result = 0;
				foreach (int key in CombineRows(group["ResultGroupKey"].Trim()).Keys)
				{
					Dictionary<string, string> made = GameState.SheetRow("Item", key);
					if (made != null && made["CharacterType"] == data["CharacterType"])
						result = key;
				}
				foreach (KeyValuePair<int, int> material in materials)
				{
					if (SmithCount(player, material.Key) < material.Value)
						return;
				}
				if (result == 0 || !SmithPay(player, gold))
					return;
				foreach (KeyValuePair<int, int> material in materials)
					SmithTake(connection, player, material.Key, (uint)material.Value, fcE_CHANGE_ITEM_REASON.REMOVE_COMBINATION);
				player.Items.Remove(item);
				connection.Send(RemoveItemAck(item, 1, fcE_CHANGE_ITEM_REASON.REMOVE_COMBINATION));
				connection.Send(AdditoryInfoAck(player));
				Item made_item = new Item(GameState.Instance.NewUid(), result, item.HeroNo);
				player.Items.Add(made_item);
				connection.Send(SmithAddItemAck(player, made_item, fcE_CHANGE_ITEM_REASON.ADD_COMBINATION));
				fcPacket_CombinationItemAck ack = new fcPacket_CombinationItemAck();
				ack.old_item_no = req.material_item_no;
				ack.item = made_item.Property();
				connection.Send(new AckWriter(ack, fcPacketType.Packet_CombinationItemAck).Put(ack.tmp1).Put(ack.old_item_no).Put(s => ack.item.Serialize(ref s)).Bytes());
			}
		}

		// CombinationConsumableReq (an alchemy group, how many) → the group's materials and gold
		// times the count are taken (RemoveItemAck, GetPlayerAdditoryInfoAck), its result times the
		// count is given (AddItemAck), then CombinationConsumableAck with the result and the group
		// (no waiting time). Too little gold or material: no answer.
		private void CombinationConsumable(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CombinationConsumableReq req = new fcPacket_CombinationConsumableReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.combination_key = reader.Get(req.combination_key);
			req.combination_count = reader.Get(req.combination_count);

			lock (GameState.Instance.Sync)
			{
				Dictionary<string, string> group = GameState.SheetRow("CombineGroup", req.combination_key);
				if (group == null || group["IsAlchemy"].Trim().ToLowerInvariant() != "true" || req.combination_count <= 0)
					return;
				Dictionary<int, int> materials = CombineRows(group["MaterialGroupKey"].Trim());
				foreach (KeyValuePair<int, int> material in materials)
				{
					if (SmithCount(player, material.Key) < material.Value * req.combination_count)
						return;
				}
				KeyValuePair<int, int> result = new KeyValuePair<int, int>();
				foreach (KeyValuePair<int, int> row in CombineRows(group["ResultGroupKey"].Trim()))
					result = row;
				if (result.Key == 0 || !SmithPay(player, int.Parse(group["Gold"]) * req.combination_count))
					return;
				foreach (KeyValuePair<int, int> material in materials)
					SmithTake(connection, player, material.Key, (uint)(material.Value * req.combination_count), fcE_CHANGE_ITEM_REASON.REMOVE_COMBINATION_CONSUMABLE);
				connection.Send(AdditoryInfoAck(player));
				int made = result.Value * req.combination_count;
				connection.Send(SmithAddItemAck(player, SmithGive(player, result.Key, (uint)made), fcE_CHANGE_ITEM_REASON.ADD_COMBINATION_CONSUMABLE));
				fcPacket_CombinationConsumableAck ack = new fcPacket_CombinationConsumableAck();
				ack.new_item_key = result.Key;
				ack.add_item_cnt = made;
				ack.combination_info.combination_key = req.combination_key;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_CombinationConsumableAck).Put(ack.tmp1).Put(ack.new_item_key).Put(ack.add_item_cnt)
					.Put(s => ack.combination_info.Serialize(ref s)).Bytes());
			}
		}

		private static byte[] SkillStoneAck(fcPacketBase ack, fcPacketType type, SkillInfo skill)
		{
			return new AckWriter(ack, type).Put((long)0).Put(s => skill.Serialize(ref s)).Bytes();
		}

		// The server's grant of skill stone points to the player (as the shop or a reward does): a new
		// stone is owned at level 1, grade 0 (not learnt yet); told to its client (AngelStoneUpdateAck).
		public static void SkillStoneGrant(Player player, int key, int point)
		{
			SkillInfo skill;
			lock (GameState.Instance.Sync)
			{
				if (!player.SkillStones.TryGetValue(key, out skill))
				{
					skill = new SkillInfo { skill_key = key, level = 1 };
					player.SkillStones[key] = skill;
				}
				skill.point += point;
			}
			GameplayServer server = _smithing_server;
			if (server == null)
				return;
			foreach (Connection connection in server.Connections())
			{
				if (connection.Player == player)
					connection.Send(SkillStoneAck(new fcPacket_AngelStoneUpdateAck(), fcPacketType.Packet_AngelStoneUpdateAck, skill));
			}
		}

		// The server's raise of the played hero's level (as the operator's hlevel does), told to its
		// client (UpdateHeroLevelAndExpAck).
		private static void HeroLevelGrant(Player player, ushort level)
		{
			byte[] ack;
			lock (GameState.Instance.Sync)
			{
				Hero hero = player.Hero(player.HeroNo);
				if (hero == null)
					return;
				CountRewardQuests(player);
				int before = hero.Level;
				hero.Level = level;
				HeroLevelQuests(player, before, level);
				ack = HeroLevelAck(hero);
			}
			GameplayServer server = _smithing_server;
			if (server == null)
				return;
			foreach (Connection connection in server.Connections())
			{
				if (connection.Player == player)
					connection.Send(ack);
			}
		}

		// UpdateHeroLevelAndExpAck: the hero's level and its experience within that level.
		private static byte[] HeroLevelAck(Hero hero)
		{
			fcPacket_UpdateHeroLevelAndExpAck ack = new fcPacket_UpdateHeroLevelAndExpAck();
			ack.hero_no = (ulong)hero.Uid;
			ack.level = hero.Level;
			ack.exp = hero.Exp;
			return new AckWriter(ack, fcPacketType.Packet_UpdateHeroLevelAndExpAck).Put(ack.tmp1).Put(ack.hero_no).Put(ack.battle_uid)
				.Put(ack.level).Put(ack.exp).Put(ack.max_hp).Put(ack.max_mana).Put(ack.level_up_time).Bytes();
		}

		// Experience for the played hero (a clear, a skip): each full HeroMaxExp of its level (the
		// CharacterLevel sheet, up to its last row) raises it a level; its UpdateHeroLevelAndExpAck.
		private static byte[] HeroExpGrant(Player player, int exp)
		{
			Hero hero = player.Hero(player.HeroNo);
			if (hero == null)
				return null;
			CountRewardQuests(player);
			int before = hero.Level;
			hero.Exp += (uint)exp;
			Dictionary<string, string> row;
			while ((row = GameState.SheetRow("CharacterLevel", hero.Level)) != null && GameState.SheetRow("CharacterLevel", hero.Level + 1) != null
				&& hero.Exp >= uint.Parse(row["HeroMaxExp"]))
			{
				hero.Exp -= uint.Parse(row["HeroMaxExp"]);
				hero.Level += 1;
			}
			HeroLevelQuests(player, before, hero.Level);
			return HeroLevelAck(hero);
		}

		// AngelStoneGradeUpReq (the skill) → the next grade's SkillstoneReinforceAndGradeUpgradeGoldCost
		// row: its points and gold are taken, the grade rises (GetPlayerAdditoryInfoAck,
		// AngelStoneGradeUpAck). Too few points or too little gold: no answer.
		private void AngelStoneGradeUp(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AngelStoneGradeUpReq req = new fcPacket_AngelStoneGradeUpReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.skill_key = reader.Get(req.skill_key);

			lock (GameState.Instance.Sync)
			{
				SkillInfo skill;
				if (!player.SkillStones.TryGetValue(req.skill_key, out skill))
					return;
				Dictionary<string, string> cost = GameState.OtherDataListRow("SkillstoneReinforceAndGradeUpgradeGoldCost", (skill.grade + 1).ToString());
				if (cost == null || skill.point < int.Parse(cost["Param2"]) || !SmithPay(player, int.Parse(cost["Param3"])))
					return;
				skill.point -= int.Parse(cost["Param2"]);
				skill.grade += 1;
				connection.Send(AdditoryInfoAck(player));
				connection.Send(SkillStoneAck(new fcPacket_AngelStoneGradeUpAck(), fcPacketType.Packet_AngelStoneGradeUpAck, skill));
			}
		}

		// AngelStoneLevelUpReq (the skill, how many levels) → the gold of each level (the CharacterLevel
		// sheet's SkillUpgradeGold) is taken and the level rises, up to the played hero's level
		// (GetPlayerAdditoryInfoAck, AngelStoneLevelUpAck). Too little gold or past the hero: no answer.
		private void AngelStoneLevelUp(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AngelStoneLevelUpReq req = new fcPacket_AngelStoneLevelUpReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.skill_key = reader.Get(req.skill_key);
			req.add_level = reader.Get(req.add_level);

			lock (GameState.Instance.Sync)
			{
				SkillInfo skill;
				Hero hero = player.Hero(player.HeroNo);
				if (!player.SkillStones.TryGetValue(req.skill_key, out skill) || hero == null || req.add_level <= 0 || skill.level + req.add_level > hero.Level)
					return;
				int gold = 0;
				for (int level = skill.level + 1; level <= skill.level + req.add_level; ++level)
				{
					Dictionary<string, string> row = GameState.SheetRow("CharacterLevel", level);
					if (row == null)
						return;
					gold += int.Parse(row["SkillUpgradeGold"]);
				}
				if (!SmithPay(player, gold))
					return;
				skill.level += (ushort)req.add_level;
				connection.Send(AdditoryInfoAck(player));
				connection.Send(SkillStoneAck(new fcPacket_AngelStoneLevelUpAck(), fcPacketType.Packet_AngelStoneLevelUpAck, skill));
			}
		}

		// AngelStoneReinforceReq (the skill, one level) → up to the grade's SkillReinforceMaxLevel: the
		// SkillReinforceNeedMaterialInfo row of the present level names the count of the stone type's
		// material (SkillReinforceNeedMaterialKey) and the gold; both are taken (RemoveItemAck,
		// GetPlayerAdditoryInfoAck) and AngelStoneReinforceAck carries the new level. Too little: no answer.
		private void AngelStoneReinforce(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_AngelStoneReinforceReq req = new fcPacket_AngelStoneReinforceReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.skill_key = reader.Get(req.skill_key);
			req.add_reinforce_level = reader.Get(req.add_reinforce_level);

			lock (GameState.Instance.Sync)
			{
				SkillInfo skill;
				Dictionary<string, string> data = GameState.SheetRow("Skill", req.skill_key);
				if (!player.SkillStones.TryGetValue(req.skill_key, out skill) || data == null)
					return;
				Dictionary<string, string> max = GameState.OtherDataListRow("SkillReinforceMaxLevel", skill.grade.ToString());
				Dictionary<string, string> need = GameState.OtherDataListRow("SkillReinforceNeedMaterialInfo", skill.reinforce_level.ToString());
				string[] columns = { "Int1", "Float1", "Float2" };
				string[] counts = { "Param2", "Param3", "Param4" };
				int type = System.Array.IndexOf(new[] { "Active", "Passive", "Ultimate" }, data["ItemSkillStoneType"].Trim());
				if (max == null || need == null || type < 0 || skill.reinforce_level + 1 > int.Parse(max["Param2"]))
					return;
				int material = (int)GameState.SmithingValue("SkillReinforceNeedMaterialKey", columns[type]);
				int count = int.Parse(need[counts[type]]);
				if (SmithCount(player, material) < count || !SmithPay(player, int.Parse(need["Param5"])))
					return;
				SmithTake(connection, player, material, (uint)count, fcE_CHANGE_ITEM_REASON.REMOVE_SKILLSTONE_REINFORCE);
				skill.reinforce_level += 1;
				connection.Send(AdditoryInfoAck(player));
				connection.Send(SkillStoneAck(new fcPacket_AngelStoneReinforceAck(), fcPacketType.Packet_AngelStoneReinforceAck, skill));
			}
		}

		// EquipOptionExchangeReq (the item, the material) → the item grade's OptionChangeCost gold is
		// taken (GetPlayerAdditoryInfoAck), the two items exchange their options, and
		// EquipOptionExchangeAck carries both. Too little gold: no answer.
		private void EquipOptionExchange(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_EquipOptionExchangeReq req = new fcPacket_EquipOptionExchangeReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.main_item_no = reader.Get(req.main_item_no);
			req.material_item_no = reader.Get(req.material_item_no);

			lock (GameState.Instance.Sync)
			{
				Item main = player.Item((long)req.main_item_no);
				Item material = player.Item((long)req.material_item_no);
				Dictionary<string, string> data = main != null ? GameState.SheetRow("Item", main.Key) : null;
				Dictionary<string, string> cost = data != null ? GameState.OtherDataListRow("OptionChangeCost", data["ItemGrade"].Trim()) : null;
				if (material == null || main == material || cost == null || !SmithPay(player, int.Parse(cost["Param2"])))
					return;
				ItemOption[] mainOptions, materialOptions;
				player.ItemOptions.TryGetValue(main.Uid, out mainOptions);
				player.ItemOptions.TryGetValue(material.Uid, out materialOptions);
				player.ItemOptions[main.Uid] = materialOptions ?? new ItemOption[0];
				player.ItemOptions[material.Uid] = mainOptions ?? new ItemOption[0];
				connection.Send(AdditoryInfoAck(player));
				fcPacket_EquipOptionExchangeAck ack = new fcPacket_EquipOptionExchangeAck();
				ack.main_item = SmithProperty(player, main);
				ack.material_item = SmithProperty(player, material);
				connection.Send(new AckWriter(ack, fcPacketType.Packet_EquipOptionExchangeAck).Put(ack.tmp1)
					.Put(s => ack.main_item.Serialize(ref s)).Put(s => ack.material_item.Serialize(ref s)).Bytes());
			}
		}

		// ArtifactLevelUpReq (the artifact, up to 12 material artifacts) → each material gives the
		// ArtifactReinforceApplyExp row's experience (for the two grades: Param3 + its level × Param4)
		// and costs the artifact grade's ArtifactReinforceCost gold; every ArtifactMaxExp experience
		// is a level, up to the grade's highest. The materials and gold are taken (RemoveItemAck,
		// GetPlayerAdditoryInfoAck), then ArtifactLevelUpAck with the new level and experience.
		private void ArtifactLevelUp(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ArtifactLevelUpReq req = new fcPacket_ArtifactLevelUpReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.item_no = reader.Get(req.item_no);
			req.material_item_no = reader.Get(req.material_item_no);
			req.request_consume = reader.Get(req.request_consume);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.item_no);
				Dictionary<string, string> data = item != null ? GameState.SheetRow("Item", item.Key) : null;
				Dictionary<string, string> cost = data != null ? GameState.OtherDataListRow("ArtifactReinforceCost", data["ItemGrade"].Trim()) : null;
				if (cost == null)
					return;
				List<Item> materials = new List<Item>();
				int exp = 0;
				foreach (ulong no in req.material_item_no)
				{
					Item material = no != 0 ? player.Item((long)no) : null;
					if (material == null || material == item)
						continue;
					string grade = GameState.SheetRow("Item", material.Key)["ItemGrade"].Trim();
					foreach (Dictionary<string, string> row in GameState.SheetRows("OtherDataList"))
					{
						if (row["Type"].Trim() == "ArtifactReinforceApplyExp" && row["Param1"].Trim() == data["ItemGrade"].Trim() && row["Param2"].Trim() == grade)
							exp += int.Parse(row["Param3"]) + material.Reinforce * int.Parse(row["Param4"]);
					}
					materials.Add(material);
				}
				if (materials.Count == 0 || !SmithPay(player, int.Parse(cost["Param2"]) * materials.Count))
					return;
				foreach (Item material in materials)
				{
					player.Items.Remove(material);
					connection.Send(RemoveItemAck(material, 1, fcE_CHANGE_ITEM_REASON.REMOVE_ARTIFACT_EXP_LEVEL));
				}
				int maxExp = (int)GameState.SmithingValue("ArtifactMaxExp", "Int1");
				int maxLevel = int.Parse(cost["Param3"]);
				exp += (int)item.Exp;
				while (maxExp > 0 && exp >= maxExp && item.Reinforce < maxLevel)
				{
					exp -= maxExp;
					item.Reinforce += 1;
				}
				item.Exp = item.Reinforce < maxLevel ? (uint)exp : 0u;
				connection.Send(AdditoryInfoAck(player));
				fcPacket_ArtifactLevelUpAck ack = new fcPacket_ArtifactLevelUpAck();
				ack.item_no = req.item_no;
				ack.ret_level = item.Reinforce;
				ack.ret_exp = item.Exp;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ArtifactLevelUpAck).Put(ack.tmp1).Put(ack.item_no).Put(ack.ret_level).Put(ack.ret_exp).Bytes());
			}
		}

		// ArtifactGradeUpReq (the artifact at its grade's highest level, a material artifact one grade
		// above) → both are taken (RemoveItemAck) with the grade's rank-up gold (ArtifactReinforceCost
		// Param4: GetPlayerAdditoryInfoAck), the artifact's ChangeItemKey item is given in its place
		// (AddItemAck), then ArtifactGradeUpAck with the old and the new number.
		private void ArtifactGradeUp(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ArtifactGradeUpReq req = new fcPacket_ArtifactGradeUpReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.main_item_no = reader.Get(req.main_item_no);
			req.material_item_no = reader.Get(req.material_item_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.main_item_no);
				Item material = player.Item((long)req.material_item_no);
				Dictionary<string, string> data = item != null ? GameState.SheetRow("Item", item.Key) : null;
				Dictionary<string, string> cost = data != null ? GameState.OtherDataListRow("ArtifactReinforceCost", data["ItemGrade"].Trim()) : null;
				int result = data != null ? int.Parse(data["ChangeItemKey"]) : 0;
				if (material == null || material == item || cost == null || result == 0 || item.Reinforce < int.Parse(cost["Param3"])
					|| !SmithPay(player, string.IsNullOrEmpty(cost["Param4"].Trim()) ? 0 : int.Parse(cost["Param4"])))
					return;
				foreach (Item taken in new[] { item, material })
				{
					player.Items.Remove(taken);
					connection.Send(RemoveItemAck(taken, 1, fcE_CHANGE_ITEM_REASON.REMOVE_ARTIFACT_GRADEUP));
				}
				connection.Send(AdditoryInfoAck(player));
				Item made = new Item(GameState.Instance.NewUid(), result, item.HeroNo);
				player.Items.Add(made);
				connection.Send(SmithAddItemAck(player, made, fcE_CHANGE_ITEM_REASON.ADD_ARTIFACT_GRADEUP));
				fcPacket_ArtifactGradeUpAck ack = new fcPacket_ArtifactGradeUpAck();
				ack.old_item_no = req.main_item_no;
				ack.main_item_no = (ulong)made.Uid;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ArtifactGradeUpAck).Put(ack.tmp1).Put(ack.old_item_no).Put(ack.main_item_no).Bytes());
			}
		}

		// ArtifactTranscendenceReq (the artifact, a material artifact of its grade) → the grade's
		// ArtifactTranscendence row of the next step: its gold (Param3) and the material are taken
		// (GetPlayerAdditoryInfoAck, RemoveItemAck), the step rises, then ArtifactTranscendenceAck.
		private void ArtifactTranscendence(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ArtifactTranscendenceReq req = new fcPacket_ArtifactTranscendenceReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.main_item_no = reader.Get(req.main_item_no);
			req.material_item_no = reader.Get(req.material_item_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.main_item_no);
				Item material = player.Item((long)req.material_item_no);
				Dictionary<string, string> data = item != null ? GameState.SheetRow("Item", item.Key) : null;
				byte step;
				player.Transcendence.TryGetValue((long)req.main_item_no, out step);
				Dictionary<string, string> cost = null;
				foreach (Dictionary<string, string> row in GameState.SheetRows("OtherDataList"))
				{
					if (data != null && row["Type"].Trim() == "ArtifactTranscendence" && row["Param1"].Trim() == data["ItemGrade"].Trim() && row["Param2"].Trim() == (step + 1).ToString())
						cost = row;
				}
				if (material == null || material == item || cost == null || !SmithPay(player, int.Parse(cost["Param3"])))
					return;
				player.Items.Remove(material);
				connection.Send(RemoveItemAck(material, 1, fcE_CHANGE_ITEM_REASON.REMOVE_ARTIFACT_TRANS));
				player.Transcendence[item.Uid] = (byte)(step + 1);
				connection.Send(AdditoryInfoAck(player));
				fcPacket_ArtifactTranscendenceAck ack = new fcPacket_ArtifactTranscendenceAck();
				ack.main_item_no = req.main_item_no;
				ack.main_trans_value = (ushort)(step + 1);
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ArtifactTranscendenceAck).Put(ack.tmp1).Put(ack.main_item_no).Put(ack.main_trans_value).Bytes());
			}
		}

		private static readonly System.Random _smithing_dice = new System.Random();

		// CostumeReinforceReq (the costume, a material costume) → the AvatarReinforceInfo row of the
		// next level: its gold (Param4) and the material are taken (GetPlayerAdditoryInfoAck,
		// RemoveItemAck); a roll below its success rate (Param2) raises the level, below success +
		// fail (Param3) fails; CostumeReinforceAck with the result and the level. Without the material
		// or the gold, or past the last row: Fail, nothing taken.
		private void CostumeReinforce(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CostumeReinforceReq req = new fcPacket_CostumeReinforceReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.main_item_no = reader.Get(req.main_item_no);
			req.material_item_no = reader.Get(req.material_item_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.main_item_no);
				Item material = player.Item((long)req.material_item_no);
				Dictionary<string, string> info = item != null ? GameState.OtherDataListRow("AvatarReinforceInfo", (item.Reinforce + 1).ToString()) : null;
				if (item == null)
					return;
				fcPacket_CostumeReinforceAck ack = new fcPacket_CostumeReinforceAck();
				ack.result = (uint)fcE_RESULT_TYPE.Fail;
				if (material != null && material != item && info != null && SmithPay(player, int.Parse(info["Param4"])))
				{
					player.Items.Remove(material);
					connection.Send(RemoveItemAck(material, 1, fcE_CHANGE_ITEM_REASON.REMOVE_COSTUME_REINFORCE));
					connection.Send(AdditoryInfoAck(player));
					int dice = _smithing_dice.Next(100);
					ack.result = (uint)fcE_RESULT_TYPE.None;
					if (dice < int.Parse(info["Param2"]))
					{
						item.Reinforce += 1;
						ack.result = (uint)fcE_RESULT_TYPE.Success;
					}
					else if (dice < int.Parse(info["Param2"]) + int.Parse(info["Param3"]))
						ack.result = (uint)fcE_RESULT_TYPE.Fail;
				}
				ack.item_no = req.main_item_no;
				ack.reinforce = item.Reinforce;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_CostumeReinforceAck).Put(ack.tmp1).Put(ack.result).Put(ack.item_no).Put(ack.reinforce).Bytes());
			}
		}

		// CostumeGradeUpReq (the costume, five material costumes of its grade) → the grade's
		// AvatarUpgradeCost gold and all six are taken (GetPlayerAdditoryInfoAck, RemoveItemAck); a
		// costume of the next grade for the same class and place is made (its first in the item
		// sheet) with the options a new piece gets (GrantOptions) and CostumeGradeUpAck carries it (the
		// client adds it itself).
		private void CostumeGradeUp(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CostumeGradeUpReq req = new fcPacket_CostumeGradeUpReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.original = reader.Get(req.original);
			req.auto_combination = reader.Get(req.auto_combination);
			req.main_item_no = reader.Get(req.main_item_no);
			req.material_item_no = reader.Get(req.material_item_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.main_item_no);
				Dictionary<string, string> data = item != null ? GameState.SheetRow("Item", item.Key) : null;
				Dictionary<string, string> cost = data != null ? GameState.OtherDataListRow("AvatarUpgradeCost", data["ItemGrade"].Trim()) : null;
				List<Item> taken = new List<Item> { item };
				foreach (ulong no in req.material_item_no)
				{
					Item material = player.Item((long)no);
					if (material != null && !taken.Contains(material))
						taken.Add(material);
				}
				int result = 0;
				string next = cost != null ? ((fcE_ITEM_GRADE)((int)System.Enum.Parse(typeof(fcE_ITEM_GRADE), data["ItemGrade"].Trim()) + 1)).ToString() : null;
				foreach (Dictionary<string, string> row in GameState.SheetRows("Item"))
				{
					if (result == 0 && next != null && row["ItemType"].Trim() == "Avatar" && row["ItemGrade"].Trim() == next
						&& row["CharacterType"] == data["CharacterType"] && row["SubType"] == data["SubType"])
						result = int.Parse(row["Key"]);
				}
				if (taken.Count != req.material_item_no.Length + 1 || result == 0 || !SmithPay(player, int.Parse(cost["Param2"])))
					return;
				foreach (Item gone in taken)
				{
					player.Items.Remove(gone);
					connection.Send(RemoveItemAck(gone, 1, fcE_CHANGE_ITEM_REASON.REMOVE_COSTUME_GRADE_UP));
				}
				connection.Send(AdditoryInfoAck(player));
				Item made = new Item(GameState.Instance.NewUid(), result, item.HeroNo);
				player.Items.Add(made);
				player.ItemOptions[made.Uid] = GrantOptions(result);
				fcPacket_CostumeGradeUpAck ack = new fcPacket_CostumeGradeUpAck();
				ack.auto_combination = req.auto_combination;
				ack.new_item_no = SmithProperty(player, made);
				connection.Send(new AckWriter(ack, fcPacketType.Packet_CostumeGradeUpAck).Put(ack.tmp1).Put(ack.auto_combination).Put(s => ack.new_item_no.Serialize(ref s)).Bytes());
			}
		}

		// CostumeShapeExchangeReq / CostumeOptionExchangeReq (the costume, another costume) → the
		// costume grade's AvatatTransferCost gold (Param2 for the options, Param3 for the look) is
		// taken (GetPlayerAdditoryInfoAck) and the two exchange their looks (item keys) or their
		// options; the ack carries both numbers (the client exchanges them itself).
		private void CostumeExchange(Connection connection, byte[] frame, bool shape)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_CostumeShapeExchangeReq req = new fcPacket_CostumeShapeExchangeReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.main_item_no = reader.Get(req.main_item_no);
			req.material_item_no = reader.Get(req.material_item_no);

			lock (GameState.Instance.Sync)
			{
				Item item = player.Item((long)req.main_item_no);
				Item other = player.Item((long)req.material_item_no);
				Dictionary<string, string> data = item != null ? GameState.SheetRow("Item", item.Key) : null;
				Dictionary<string, string> cost = data != null ? GameState.OtherDataListRow("AvatatTransferCost", data["ItemGrade"].Trim()) : null;
				if (other == null || other == item || cost == null || !SmithPay(player, int.Parse(cost[shape ? "Param3" : "Param2"])))
					return;
				if (shape)
				{
					player.Items[player.Items.IndexOf(item)] = SmithRekey(item, other.Key);
					player.Items[player.Items.IndexOf(other)] = SmithRekey(other, item.Key);
				}
				else
				{
					ItemOption[] itemOptions, otherOptions;
					player.ItemOptions.TryGetValue(item.Uid, out itemOptions);
					player.ItemOptions.TryGetValue(other.Uid, out otherOptions);
					player.ItemOptions[item.Uid] = otherOptions ?? new ItemOption[0];
					player.ItemOptions[other.Uid] = itemOptions ?? new ItemOption[0];
				}
				connection.Send(AdditoryInfoAck(player));
				fcPacket_CostumeShapeExchangeAck ack = new fcPacket_CostumeShapeExchangeAck();
				ack.main_item_no = req.main_item_no;
				ack.material_item_no = req.material_item_no;
				connection.Send(new AckWriter(ack, shape ? fcPacketType.Packet_CostumeShapeExchangeAck : fcPacketType.Packet_CostumeOptionExchangeAck)
					.Put(ack.tmp1).Put(ack.main_item_no).Put(ack.material_item_no).Bytes());
			}
		}

		// The same item (number, owner, place, levels, state) under another item key.
		private static Item SmithRekey(Item item, int key)
		{
			Item rekeyed = new Item(item.Uid, key, item.HeroNo);
			rekeyed.Position = item.Position;
			rekeyed.Reinforce = item.Reinforce;
			rekeyed.Exp = item.Exp;
			rekeyed.StackCount = item.StackCount;
			rekeyed.State = item.State;
			return rekeyed;
		}

		// ArtifactCombinationReq (two artifacts of one grade) → both are taken (RemoveItemAck) with the
		// grade's rank-up gold (ArtifactReinforceCost Param4, none without a row); the first one's
		// combination item (the item sheet's ItemCombineGroupKey of an artifact) is given (AddItemAck),
		// then ArtifactCombinationAck with its number.
		private void ArtifactCombination(Connection connection, byte[] frame)
		{
			Player player = connection.Player;
			if (player == null)
				return;
			fcPacket_ArtifactCombinationReq req = new fcPacket_ArtifactCombinationReq();
			ReqReader reader = new ReqReader(req, frame);
			req.tmp1 = reader.Get(req.tmp1);
			req.tmp2 = reader.Get(req.tmp2);
			req.first_item_no = reader.Get(req.first_item_no);
			req.second_item_no = reader.Get(req.second_item_no);

			lock (GameState.Instance.Sync)
			{
				Item first = player.Item((long)req.first_item_no);
				Item second = player.Item((long)req.second_item_no);
				Dictionary<string, string> data = first != null ? GameState.SheetRow("Item", first.Key) : null;
				int result = data != null ? int.Parse(data["ItemCombineGroupKey"]) : 0;
				Dictionary<string, string> cost = data != null ? GameState.OtherDataListRow("ArtifactReinforceCost", data["ItemGrade"].Trim()) : null;
				int gold = cost != null && cost["Param4"].Trim().Length > 0 ? int.Parse(cost["Param4"]) : 0;
				if (second == null || second == first || result == 0 || !SmithPay(player, gold))
					return;
				foreach (Item taken in new[] { first, second })
				{
					player.Items.Remove(taken);
					connection.Send(RemoveItemAck(taken, 1, fcE_CHANGE_ITEM_REASON.REMOVE_ARTIFACT_COMBINATION));
				}
				connection.Send(AdditoryInfoAck(player));
				Item made = new Item(GameState.Instance.NewUid(), result, first.HeroNo);
				player.Items.Add(made);
				connection.Send(SmithAddItemAck(player, made, fcE_CHANGE_ITEM_REASON.ADD_ARTIFACT_COMBINATION));
				fcPacket_ArtifactCombinationAck ack = new fcPacket_ArtifactCombinationAck();
				ack.new_item_no = (ulong)made.Uid;
				connection.Send(new AckWriter(ack, fcPacketType.Packet_ArtifactCombinationAck).Put(ack.tmp1).Put(ack.new_item_no).Bytes());
			}
		}
	}
}
