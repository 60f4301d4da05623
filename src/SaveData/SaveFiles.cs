/*
 * Declares the protobuf-net save model: an abstract SaveFile with two concrete kinds, General for
 * player-wide settings and records and Campaign for one numbered slot, plus the dungeon, reward,
 * buff, achievement and config records they hold. Data nests from the root down: a Campaign owns
 * its current Dungeon, which owns floors, then rooms, then events and cells, while General owns
 * achievements, goodies and daily challenges. The Create factories apply a file name (and a slot
 * for Campaign) to a freshly constructed object, so all constructor defaults are already in place.
 * Properties whose default is true or nonzero use IsRequired, so a stored false or zero is written
 * and is not replaced by that default on load.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;

#region General save

namespace SaveData
{
	/// <summary>
	/// dungeonEventType and source are plain ints, so the codes listed beside them hold only by
	/// convention; an out-of-range value still saves and loads unchanged.
	/// </summary>
	[ProtoContract]
	public class DungeonEvent
	{
		public DungeonEvent ()
		{
		}

		[ProtoMember(1)]
		public int dungeonEventType {get; set;} // 0 - Counter, 1 - Battle, 2 - Custom

		[ProtoMember(2)]
		public int DECID {get; set;}	// ID of counter, battle or custom event

		[ProtoMember(3)]
		public int source {get; set;}	// 0 - dungeon, 1 - category

		[ProtoMember(4)]
		public string stacked {get; set;}	// only the stacked events' ids
	}
	
	/// <summary>
	/// Stores the whole layout in Floors next to a FloorIndex and RoomIndex pair; nothing here
	/// checks that those indexes fall inside Floors.
	/// </summary>
	[ProtoContract]
	public class Dungeon
	{
		public Dungeon ()
		{
		}

		[ProtoMember(1)]
		public string PlaceName { get; set; }

		[ProtoMember(2)]
		public int RoomIndex { get; set; }

		[ProtoMember(3)]
		public int FloorIndex { get; set; }

		[ProtoMember(4)]
		public bool ShowMap { get; set; }

		[ProtoMember(5)]
		public bool IsQuestDungeon { get; set; }

		/// <summary>
		/// Not created in the constructor, so it is null on a new Dungeon. protobuf-net writes an
		/// empty list as nothing, so a list saved empty also loads back as null, and the lists in
		/// DungeonFloor and DungeonRoom behave the same way.
		/// </summary>
		[ProtoMember(6)]
		public List<DungeonFloor> Floors { get; set; }

		[ProtoMember(7)]
		public bool TrapRemoved { get; set; }
	}

	[ProtoContract]
	public class DungeonFloor
	{
		public DungeonFloor ()
		{

		}
		
		[ProtoMember(1)]
		public int floorIndex { get; set; }

		[ProtoMember(2)]
		public List<Item> uniqueItems { get; set; }

		[ProtoMember(3)]
		public List<DungeonRoom> rooms { get; set; }

		[ProtoMember(4)]
		public List<int> visitedRooms { get; set; }
	}

	[ProtoContract]
	public class DungeonRoom
	{
		public DungeonRoom ()
		{
		}

		[ProtoMember(1)]
		public int roomId { get; set; }

		[ProtoMember(2)]
		public int roomSize { get; set; }

		[ProtoMember(3)]
		public bool isEntrance { get; set; }

		[ProtoMember(4)]
		public int roomType { get; set; }

		[ProtoMember(5)]
		public List<int> nearbyRooms { get; set; }

		[ProtoMember(6)]
		public List <DungeonEvent> dungeonEvents{ get; set; }

		/// <summary>
		/// Cell compares by coordinates, so List.Contains or IndexOf finds a cell with the same x
		/// and y even when it is a different object.
		/// </summary>
		[ProtoMember(7)]
		public List<Cell> ownCells{ get; set; }

		[ProtoMember(8)]
		public bool rotateIcon { get; set; }

		[ProtoMember(9)]
		public bool showdoor { get; set; }

		[ProtoMember(10)]
		public bool rotateDoor { get; set; }

		[ProtoMember(11)]
		public float iconPosX { get; set; }

		[ProtoMember(12)]
		public float iconPosY { get; set; }

		[ProtoMember(13)]
		public float doorIconX { get; set; }

		[ProtoMember(14)]
		public float doorIconY { get; set; }

	}

	/// <summary>
	/// Stored inside a SaveFile under include tag 2; its own tags 1 to 34 sit in a separate nested
	/// message, so they do not clash with the base tags 10 and 11.
	/// </summary>
	[ProtoContract]
	public class Campaign : SaveFile
	{
		/// <summary>
		/// Every list and dictionary is created here, along with Achievements, so a new campaign
		/// and one loaded from a save lacking them start with empty containers; CurrentQuest,
		/// CurrentDungeon, CurrentSecretEncounter and DungeonReward stay null until assigned.
		/// </summary>
		public Campaign()
		{
			Inventory 						= new List<Item>();
			Stash							= new List<Item>();
			TableCharacters 				= new List<Character>();
			CompletedQuests			 		= new List<string>();
			TavernCharacters 				= new List<Character>();
			PlacesVisited 					= new Dictionary<string, int>();
			CluesFound  					= new Dictionary<string, int>();
			SecretsFound 					= new List<string>();
			UnlockedRecipes					= new List<string>();
			SecretEncountersCompleted		= new List<string>();
			MagazineContentProvisioned		= new List<string>();
			MonsterManualEntries			= new List<MonsterEntry>();
			// Starts at 1, not 0; member 12 is IsRequired, so a stored 0 is written and is not
			// overwritten by this 1 on load.
			CampaingDuration 				= 1;
			// Same pattern for true, kept by IsRequired on member 26.
			IsMasterEnabled					= true;
			Achievements					= new Achievements();
			PinkTroglodytes					= false;
			playthrough_id					= "";
			ItemBundles						= new List<string>();
			TimedBuffs						= new List<TimedBuffSave>();
		}
		/// <summary>
		/// The object initializer runs after the constructor, so only fileName and SlotNumber
		/// change; CompabilityVersion stays 0 unless the caller sets it.
		/// </summary>
		public static Campaign Create(string fileName, int slot)
		{
			return new Campaign(){ fileName = fileName, SlotNumber = slot };
		}
		
		[ProtoMember(1)]
		public int SlotNumber { get; set; }

		[ProtoMember(2)]
		public DateTime LastSaved { get; set; }	// Only for saving and UI

		[ProtoMember(3)]
		public List<Item> Inventory { get; set; }

		[ProtoMember(4)]
		public List<Item> Stash  { get; set; }

		[ProtoMember(5)]
		public List<Character> TableCharacters { get; set; } // Used for initial guys

		[ProtoMember(6)]
		public bool IntroShown  { get; set; }

		[ProtoMember(7)]
		public bool TutorialShown  { get; set; }

		[ProtoMember(8)]
		public string Place { get; set; }

		[ProtoMember(9)]
		public Quest CurrentQuest { get; set; }

		[ProtoMember(10)]
		public List<string> CompletedQuests { get; set; } // Keep track of completed quests

		[ProtoMember(11)]
		public string CampaingName  { get; set; }	// User given name

		[ProtoMember(12, IsRequired = true)]
		public int CampaingDuration  { get; set; }

		[ProtoMember(13)]
		public Dungeon CurrentDungeon  { get; set; }

		[ProtoMember(14)]
		public SecretEncounter CurrentSecretEncounter {get; set;}

		[ProtoMember(15)]
		public List<Character> TavernCharacters { get; set; } // Gets removed upon quest failure or party change etc.

		[ProtoMember(16)]
		public bool InitialQuestCompleted { get; set; }

		[ProtoMember(17)]
		public Dictionary<string, int> PlacesVisited { get; set; }

		[ProtoMember(18)]
		public Dictionary<string, int> CluesFound { get; set; }

		[ProtoMember(19)]
		public List<string> SecretsFound { get; set; }

		[ProtoMember(20)]
		public List<string> UnlockedRecipes { get; set; }

		[ProtoMember(21)]
		public List<string> SecretEncountersCompleted { get; set; }

		[ProtoMember(22)]
		public List<string> MagazineContentProvisioned { get; set; }

		[ProtoMember(23)]
		public bool NewGamePlusAvailable { get; set; }

		[ProtoMember(24)]
		public List<MonsterEntry> MonsterManualEntries { get; set; }

		[ProtoMember(25)]
		public int NewGamePlus { get; set; }

		[ProtoMember(26, IsRequired = true)]
		public bool IsMasterEnabled { get; set; }

		[ProtoMember(27)]
		public int NumPartyChanges  { get; set; }

		[ProtoMember(28)]
		public Achievements Achievements { get; set; }	// Used for in-campaign achievement tracking

		[ProtoMember(29)]
		public bool PinkTroglodytes {get;set;}

		[ProtoMember(30)]
		public string playthrough_id {get;set;}

		[ProtoMember(31)]
		public string LastFunnelStage {get;set;}

		[ProtoMember(32)]
		public DailyDungeonReward DungeonReward {get;set;}

		[ProtoMember(33)]
		public List<string> ItemBundles {get;set;}

		[ProtoMember(34)]
		public List<TimedBuffSave> TimedBuffs {get;set;}
	}
	
	/// <summary>
	/// Stored under include tag 1 of SaveFile; like Campaign, its member tags restart at 1 in their
	/// own message.
	/// </summary>
	[ProtoContract]
	public class General : SaveFile
	{
		/// <summary>
		/// Every collection and every nested record (achievements, goodies and the account record)
		/// is created here, so none of them is null after a new start or after loading.
		/// </summary>
		public General()
		{
			SaveGameNames						= new Dictionary<int, string>();
			AllTimeCompletedQuests				= new List<string>();
			MagazineContentUnlocked				= new List<string>();
			ActiveDailyChallenges				= new List<DailyChallenge>();
			UnibillStorage						= new Dictionary<string, string>();

			Achievements						= new Achievements();
			// Volumes start at full (1); members 11 and 12 are IsRequired, so a volume set to 0 is
			// stored and reloads as 0 instead of 1.
			MusicVolume							= 1f;
			SoundVolume							= 1f;
			Goodies								= new Goodies();
			ParadoxAccount 						= new ParadoxAccount();
			// These flags default to true. IsRequired makes protobuf-net write them even when false;
			// a save without the field leaves the constructor value in place.
			FirstBoot							= true;
			Hotkeys								= new List<InputKey>();
			ToolTipDelay						= 0.5f;
			ShowHotkeys							= true;
			IsNewAccount						= true;
			IsAccountReset						= true;
			RewardedItems						= new List<Item>();
			ItemBundles							= new List<string>();
			HardCurrency						= 0;
			GivenHardCurrency                   = false;
			Limits								= new List<string>();
		}

		/// <summary>
		/// Sets only fileName on top of the constructor defaults; CompabilityVersion stays 0.
		/// </summary>
		public static General Create(string fileName)
		{
			return new General(){ fileName = fileName };
		}

		[ProtoMember(1)]
		public DateTime LastPlayedTime  { get; set; }

		[ProtoMember(2)]
		public Dictionary<int, string> SaveGameNames  { get; set; }

		[ProtoMember(3)]
		public int LastPlayedSaveGameIndex  { get; set; }

		[ProtoMember(4)]
		public int Gold  { get; set; }

		[ProtoMember(5)]
		public List<string> AllTimeCompletedQuests { get; set; } // Keep track of all completed quests

		[ProtoMember(6)]
		public string LanguagePreference { get; set; }

		[ProtoMember(7)]
		public List<string> MagazineContentUnlocked { get; set; }	// a flat file, cell based purchase, not a structured one, no subscription, no purchased days in advance ( not file based ) 

		[ProtoMember(8)]	// Do we even need it here, could be generated when a campaign is started
		public List<DailyChallenge> ActiveDailyChallenges { get; set; } // (DATETIME) days in advance

		[ProtoMember(9)]
		public DateTime LastDailyChallengeCheck { get; set; }

		[ProtoMember(10)]
		public DateTime FirstDailyChallengeCheck { get; set; }

		[ProtoMember(11, IsRequired = true)]
		public float MusicVolume { get; set; }

		[ProtoMember(12, IsRequired = true)]
		public float SoundVolume { get; set; }

		[ProtoMember(13)]
		public bool HasShownTutorial { get; set; }

		[ProtoMember(14)]
		public Dictionary<string, string> UnibillStorage { get; set; }

		[ProtoMember(15)]
		public Achievements Achievements { get; set; }

		[ProtoMember(16)]
		public Goodies Goodies { get; set; }

		[ProtoMember(17)]
		public ParadoxAccount ParadoxAccount { get; set; }

		[ProtoMember(18)]
		public string CloudSaveHash { get; set; }

		[ProtoMember(19)]
		public int LifeTimePlayed  { get; set; }

		[ProtoMember(20)]
		public bool SocialPlatformOptIn {get; set;}

		[ProtoMember(21, IsRequired = true)]
		public bool FirstBoot  { get; set; }

		[ProtoMember(22)]
		public bool UseEveryPlay  { get; set; }

		[ProtoMember(23)]
		public bool UseImmersionMode  { get; set; }

		[ProtoMember(24)]
		public List<InputKey> Hotkeys  { get; set; }

		[ProtoMember(25, IsRequired = true)]
		public bool ShowHotkeys  { get; set; }

		[ProtoMember(26, IsRequired = true)]
		public float ToolTipDelay  { get; set; }

		[ProtoMember(27, IsRequired = true)]
		public bool IsNewAccount  { get; set; }

		[ProtoMember(28, IsRequired = true)]
		public bool IsAccountReset { get; set; }

		[ProtoMember(29)]
		public bool BoughtGame { get; set; }

		[ProtoMember(30)]
		public bool FTUEFunnelCompleted { get; set; }

		/// <summary>
		/// Both purchase-check enums start at NotChecked (0), and protobuf-net leaves a 0 enum out
		/// of the data, so a save that never stored a result loads as NotChecked.
		/// </summary>
		[ProtoMember(31)]
		public OldDLCState HasOldDLC { get; set; }

		[ProtoMember(32)]
		public IosOldState HasOldIosPurchase { get; set; }

		[ProtoMember(33)]
		public List<Item> RewardedItems { get; set; }

		[ProtoMember(34)]
		public List<string> ItemBundles { get; set; }
		
		[ProtoMember(35)]
		public int HardCurrency { get; set; }

		[ProtoMember(36)]
		public bool GivenHardCurrency { get; set; }

		[ProtoMember(37)]
		public List<string> Limits {get; set;}

		/// <summary>
		/// Nested contract with its own tag space, so its tag 1 does not collide with General's tag
		/// 1.
		/// </summary>
		[ProtoContract]
		public class InputKey
		{
			public InputKey ()
			{
			}

			[ProtoMember(1)]
			public int Type { get; set; }	// axis / button
			[ProtoMember(2)]
			public int Key { get; set; }	// keycode
			[ProtoMember(3)]
			public int ControllerInput { get; set; }	// controllerbuttoncode
			[ProtoMember(4)]
			public string Event { get; set; }	// unity string event

			[ProtoMember(5)]
			public bool Hold { get; set; }	// only for targeting buttons ( tile, targets )
			[ProtoMember(6)]
			public int Category { get; set; }	// column
		}
	}

	/// <summary>
	/// protobuf-net writes a General or Campaign as this base message, with the subtype data under
	/// include tag 1 or 2 and the shared members under 10 and 11. Loading as SaveFile picks the
	/// subtype from that tag, so all four numbers must stay fixed for older saves to load as the
	/// right type.
	/// </summary>
	[ProtoContract]
	[ProtoInclude(2, typeof(Campaign))]
	[ProtoInclude(1, typeof(General))]
	public abstract class SaveFile
	{
		/// <summary>
		/// A const belongs to the type and is never serialized; only the per-object
		/// CompabilityVersion is saved.
		/// </summary>
		public const int CompabilityVersionConst = 27;

		public SaveFile()
		{
		}
		
		[ProtoMember(10)]
		public string fileName { get; set; }
		
		[ProtoMember(11)]
		public int CompabilityVersion	{ get; set; }
	}

	/// <summary>
	/// Version starts at 0, and protobuf-net omits a 0 int, so a config saved with Version 0
	/// carries only its dictionary.
	/// </summary>
	[ProtoContract]
	public class Config
	{
		public Config()
		{
			Version = 0;
			ConfigDictionary = new Dictionary<string, string>();
		}
		
		[ProtoMember(1)]
		public int Version { get; set; }

		[ProtoMember(2)]
		public Dictionary<string, string> ConfigDictionary { get; set; }
	}

	/// <summary>
	/// Serialized with protobuf-net like the other records; each JsonItem holds its data as an
	/// opaque string that this class does not parse.
	/// </summary>
	[ProtoContract]
	public class ItemJson
	{
		public ItemJson()
		{
			Version = 0;
			Items = new List<JsonItem>();
		}

		[ProtoMember(1)]
		public int Version { get; set; }

		[ProtoMember(2)]
		public List<JsonItem> Items { get; set; }
	}

	[ProtoContract]
	public class JsonItem
	{
		/// <summary>
		/// Both strings start empty rather than null, so a loaded item lacking either field still
		/// holds an empty string.
		/// </summary>
		public JsonItem()
		{
			itemSparkId = "";
			data = "";
		}

		public JsonItem(string _itemSparkId, string _data)
		{
			itemSparkId = _itemSparkId;
			data = _data;
		}

		[ProtoMember(1)]
		public string itemSparkId { get; set; }

		[ProtoMember(2)]
		public string data { get; set; }
	}

	/// <summary>
	/// Keyed by AchievementID; enum keys are saved as integers, so reordering that enum reassigns
	/// stored progress. Campaign and General each create their own instance.
	/// </summary>
	[ProtoContract]
	public class Achievements
	{
		public Achievements()
		{
			Progress = new Dictionary<AchievementID, int>();
		}

		[ProtoMember(1)]
		public Dictionary<AchievementID, int> Progress { get; set; }
	}

	/// <summary>
	/// Uses public fields instead of properties; protobuf-net serializes a field marked ProtoMember
	/// the same way. The empty constructor is the one it calls before filling the fields on load.
	/// </summary>
	[ProtoContract]
	public class TimedBuffSave
	{
		[ProtoMember(1)]
		public GlobalBuffType globalBuffType;

		[ProtoMember(2)]
		public DateTime startTime;

		[ProtoMember(3)]
		public int duration;

		public TimedBuffSave()
		{

		}

		/// <summary>
		/// The this prefix tells the duration field apart from the parameter of the same name;
		/// without it the line would assign the parameter to itself.
		/// </summary>
		public TimedBuffSave(GlobalBuffType buffType, DateTime time, int duration)
		{
			this.globalBuffType = buffType;
			this.startTime = time;
			this.duration = duration;

		}
	}

	/// <summary>
	/// A newly built reward has a null itemName, and timeRandomed is DateTime.MinValue, the default
	/// for a DateTime field.
	/// </summary>
	[ProtoContract]
	public class DailyDungeonReward
	{
		[ProtoMember(1)]
		public string itemName;

		[ProtoMember(2)]
		public DateTime timeRandomed;

		public DailyDungeonReward()
		{
		}
	}

	[ProtoContract]
	public class AccountData
	{
		public AccountData()
		{
			Email = "";
			Password = "";
			Token = "";
		}

		[ProtoMember(1)]
		public string Email { get; set; }

		[ProtoMember(2)]
		public string Password { get; set; }

		[ProtoMember(3)]
		public string Token { get; set; }
	}

	[ProtoContract]
	public class ParadoxAccount
	{
		public ParadoxAccount()
		{
			OptOut = true;    // by default this is opted out. if account is set it is set to false.
		}

		[ProtoMember(1)]
		public string Id { get; set; }

		[ProtoMember(2)]
		public string Email { get; set; }

		[ProtoMember(3)]
		public string PasswordHash { get; set; }

		[ProtoMember(4)]
		public string Token { get; set; }

		/// <summary>
		/// IsRequired keeps a saved false: without it, false would be omitted and the constructor's
		/// true would come back on load.
		/// </summary>
		[ProtoMember(5, IsRequired = true)]
		public bool OptOut { get; set; }

		[ProtoMember(6)]
		public bool AccountSet { get; set; }
	}
	
	[ProtoContract]
	public class Goodies
	{
		public Goodies()
		{
			UnlockedGoodies = new List<string>();
			// ActiveGoodies is keyed by GoodieSlot with a string value, so each slot holds at most
			// one entry, and assigning to a filled slot replaces it.
			ActiveGoodies = new Dictionary<GoodieSlot, string>();
			GoodieLevels = new Dictionary<string, int>();
		}
		
		[ProtoMember(1)]
		public List<string> UnlockedGoodies { get; set; }

		[ProtoMember(2)]
		public Dictionary<GoodieSlot, string> ActiveGoodies { get; set; }	// goodie name, slotId

		[ProtoMember(3)]
		public Dictionary<string, int> GoodieLevels { get; set; }	// goodie upgrade levels, as goodieName, levelId
	}

	[ProtoContract]
	public class MonsterEntry
	{
		public MonsterEntry()
		{
		}

		[ProtoMember(1)]
		public string Name { get; set; }
		
		[ProtoMember(2)]
		public int    KillCount { get; set; }
		
		[ProtoMember(3)]
		public int	  RumourCount { get; set; }
		
		[ProtoMember(4)]
		public string RumourTranslationKey { get; set; }
		
		[ProtoMember(5)]
		public int	  Experience { get; set; }
	}

	[ProtoContract]    // these are saved in general, the whole structure gets replaced weekly.
	public class DailyChallenge
	{
		/// <summary>
		/// Both enums are saved as integers; UseSpell and Gold are 0, which is what a challenge
		/// holds when the field is absent.
		/// </summary>
		public enum ChallengeType
		{
			UseSpell,
			SellItem,
			UseConsumable,
			KillMonster,
			TravelRoute,
			CraftItem,
			ExploreDungeonRoom
		}

		public enum RewardType
		{
			Gold,
			Recipe,
			Item
		}
		[ProtoMember(1)]
		public int id;
		[ProtoMember(2)]
		public int totalRequired;
		[ProtoMember(3)]
		public int completedSoFar;  // it can start from some point, backend can be designed for this ( no influence on saving from back-end )
		[ProtoMember(4)]
		public int rewardBonus;
		[ProtoMember(5)]
		public string rewardItem; 	// either an item or recipe
		[ProtoMember(6)]
		public ChallengeType type;
		[ProtoMember(7)]
		public RewardType rewardType;
	}
}

/// <summary>
/// Invalid is 0, so a TimedBuffSave built with no arguments, or loaded without member 1, reports
/// Invalid.
/// </summary>
public enum GlobalBuffType
{
	Invalid,
	ExtraXp,
	ExtraDamage,
	ExtraCriticalChance,
	ExtraHp,
	FreeTravels,
	DungeonCamping,
	ExtraInitiave,
	MassConsumables,
	SkillCostDown,
	ReplenishConsumable,
	ExtraDagameRange,
	ExtraInvesticate,
	FullHealAfterBattles
}
#endregion
