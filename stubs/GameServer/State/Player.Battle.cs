// Stand-in for the game server's per-player battle state (stages and battle job).
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		// The mission of the battle running now (0: none) and the sector of its map the battle is in.
		public int BattleMission;
		public int BattleSector;
		// HP of each character of that battle, by battle id (1: the player's hero).
		public readonly Dictionary<int, int> BattleHp = new Dictionary<int, int>();
		// The characters of that battle, by battle id.
		public readonly Dictionary<int, StageCharacter> BattleCharacters = new Dictionary<int, StageCharacter>();
		// When that battle's clock started, and how often its hero rose again in it.
		public System.DateTime BattleStart;
		public int BattleResurrections;
		// The skill stones the player owns, by skill key.
		public readonly Dictionary<int, SkillInfo> SkillStones = new Dictionary<int, SkillInfo>();
		// The battle's clock (null: not running) and whether the hero attacks by itself on it.
		public System.Threading.Timer BattleTimer;
		// The clock is held (SetBattleSpeedReq Stop) until the battle's speed is set again.
		public bool BattleHeld;
		public bool BattleAutoTarget;
		// The seconds left of the hero's return to the start point (BattleZoneReturnReq; 0: none).
		public float BattleReturnLeft;
		// Whether the hero uses its deck's skills by itself and rises by itself (AutoSkillReq; the
		// client's result screen then asks for the rise: ResurrectionReq).
		public bool BattleAutoSkill;
		public bool BattleAutoResurrection;
		// The enemy the hero's attacks go to, by battle id (ChangeTargetReq, SetNextTargetReq; 0: none
		// chosen, the first still standing).
		public int BattleTarget;
		// The potions the hero has picked up in this battle.
		public int BattlePotions;
		// The hero's mana in this battle (100 at its start).
		public int BattleMana;
		// The hero's walk in that battle (a tap on the ground, the virtual pad held): where and when it
		// started; it goes to the hero's kept X/Z.
		public float WalkFromX, WalkFromZ;
		public System.DateTime WalkStart;
		// When each skill was last used in this battle, by skill key.
		public readonly Dictionary<int, System.DateTime> BattleSkillUsed = new Dictionary<int, System.DateTime>();
		// The players whose heroes fight in that battle, by battle id (1: the player's own); the
		// characters the player's hero has brought down in its battle and the gold it has won there.
		public readonly Dictionary<int, Player> BattleFighters = new Dictionary<int, Player>();
		public int BattleKills;
		public int BattleGold;
		// The skill decks, by deck type.
		public readonly Dictionary<ushort, SkillDeckListInfo> SkillDecks = new Dictionary<ushort, SkillDeckListInfo>();
	}
}
