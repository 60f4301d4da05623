/*
 * Checks that save records survive a protobuf-net write and read through a memory stream, that
 * Cell compares by its coordinates, and that Item.NullItem hands out a new object on each read.
 * The General and Campaign tests write and read through the SaveFile base type. They then assert
 * that the concrete subclass comes back with its nested lists, dictionaries, enums and times
 * intact. The standalone records are round-tripped as their own types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using SaveData;
using SelvaniaStrategy;
using Xunit;

public class SaveDataTests
{
	// Writes and reads as the game does: through a stream, with the type the game names.
	static T RoundTrip<T> (T value)
	{
		using (MemoryStream stream = new MemoryStream ()) {
			Serializer.Serialize<T> (stream, value);
			// Serializing leaves the position at the end of the data, so the stream must be
			// rewound; otherwise the read would start past everything that was written.
			stream.Position = 0;
			return Serializer.Deserialize<T> (stream);
		}
	}

	[Fact]
	public void GeneralSaveLoadsAsGeneralWithItsValues ()
	{
		General general = General.Create ("general.sav");
		general.CompabilityVersion = SaveFile.CompabilityVersionConst;
		general.Gold = 120;
		general.LanguagePreference = "de";
		general.SoundVolume = 0.25f;
		general.SaveGameNames[2] = "Second";
		general.Hotkeys.Add (new General.InputKey () { Key = 32, Event = "Attack", Hold = true });
		general.Goodies.ActiveGoodies[GoodieSlot.CenterRug] = "BearRug";
		general.Achievements.Progress[AchievementID.Collector] = 4;
		general.ParadoxAccount.Email = "a@b.c";
		general.ActiveDailyChallenges.Add (new DailyChallenge () { id = 9, type = DailyChallenge.ChallengeType.CraftItem });
		general.HasOldDLC = OldDLCState.HasOldDLC;

		// Assert.IsType fails unless the object read back through the base type is a General, and
		// it returns that object typed for the checks below.
		General loaded = Assert.IsType<General> (RoundTrip<SaveFile> (general));

		Assert.Equal ("general.sav", loaded.fileName);
		Assert.Equal (SaveFile.CompabilityVersionConst, loaded.CompabilityVersion);
		Assert.Equal (120, loaded.Gold);
		Assert.Equal ("de", loaded.LanguagePreference);
		Assert.Equal (0.25f, loaded.SoundVolume);
		Assert.Equal ("Second", loaded.SaveGameNames[2]);
		Assert.Equal ("Attack", loaded.Hotkeys[0].Event);
		Assert.True (loaded.Hotkeys[0].Hold);
		Assert.Equal ("BearRug", loaded.Goodies.ActiveGoodies[GoodieSlot.CenterRug]);
		Assert.Equal (4, loaded.Achievements.Progress[AchievementID.Collector]);
		Assert.Equal ("a@b.c", loaded.ParadoxAccount.Email);
		Assert.Equal (DailyChallenge.ChallengeType.CraftItem, loaded.ActiveDailyChallenges[0].type);
		Assert.Equal (OldDLCState.HasOldDLC, loaded.HasOldDLC);
	}

	[Fact]
	public void CampaignSaveLoadsAsCampaignWithItsValues ()
	{
		// A fixed UTC instant makes StartTime and timeRandomed comparable by exact equality after
		// the read.
		DateTime start = new DateTime (2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
		Campaign campaign = Campaign.Create ("campaign3.sav", 3);
		Character hero = new Character () { CharacterName = "Ayla", Level = 5 };
		hero.Weapons.Add (new Item () { Name = "Axe", EnchantmentLevel = 2 });
		hero.Armor.Add (new Item () { Name = "Mail" });
		hero.Trinkets.Add (new Item () { Name = "Ring" });
		hero.SkillLevels.Add (3);
		campaign.TableCharacters.Add (hero);
		campaign.Inventory.Add (new Item () { Name = "Potion", Quantity = 3 });
		campaign.Stash.Add (new Item () { Name = "Gem" });
		campaign.CurrentQuest = new Quest () { Name = "Rats", State = QuestState.Completed, StartTime = start };
		DungeonRoom room = new DungeonRoom () {
			roomId = 4,
			dungeonEvents = new List<DungeonEvent> () { new DungeonEvent () { DECID = 11 } },
			ownCells = new List<Cell> () { new Cell (1, 2) }
		};
		campaign.CurrentDungeon = new Dungeon () {
			PlaceName = "Crypt",
			Floors = new List<DungeonFloor> () { new DungeonFloor () { floorIndex = 2, rooms = new List<DungeonRoom> () { room } } }
		};
		campaign.CurrentSecretEncounter = new SecretEncounter () { Name = "Well", SubEncounterState = SubEncounterState.Failed };
		campaign.PlacesVisited["Town"] = 2;
		campaign.MonsterManualEntries.Add (new MonsterEntry () { Name = "Rat", KillCount = 6 });
		campaign.TimedBuffs.Add (new TimedBuffSave (GlobalBuffType.ExtraHp, start, 60));
		campaign.DungeonReward = new DailyDungeonReward () { itemName = "Key", timeRandomed = start };
		campaign.Achievements.Progress[AchievementID.Lucky] = 1;

		// The same base-type check applies here; the loaded Campaign must also restore the slot
		// number passed to Create.
		Campaign loaded = Assert.IsType<Campaign> (RoundTrip<SaveFile> (campaign));

		Assert.Equal (3, loaded.SlotNumber);
		// Assert.Single fails unless exactly one character comes back, which would catch
		// duplicated list entries.
		Character h = Assert.Single (loaded.TableCharacters);
		Assert.Equal ("Ayla", h.CharacterName);
		Assert.Equal (2, h.Weapons[0].EnchantmentLevel);
		Assert.Equal ("Mail", h.Armor[0].Name);
		Assert.Equal ("Ring", h.Trinkets[0].Name);
		// The lists are compared element by element, so the result must be a single skill level of
		// 3.
		Assert.Equal (new List<int> () { 3 }, h.SkillLevels);
		Assert.Equal (3, loaded.Inventory[0].Quantity);
		Assert.Equal ("Gem", loaded.Stash[0].Name);
		Assert.Equal (QuestState.Completed, loaded.CurrentQuest.State);
		Assert.Equal (start, loaded.CurrentQuest.StartTime);
		DungeonRoom r = loaded.CurrentDungeon.Floors[0].rooms[0];
		Assert.Equal (11, r.dungeonEvents[0].DECID);
		// This equality holds only because Cell compares by its coordinates, which later tests
		// check on their own.
		Assert.Equal (new Cell (1, 2), r.ownCells[0]);
		Assert.Equal (SubEncounterState.Failed, loaded.CurrentSecretEncounter.SubEncounterState);
		Assert.Equal (2, loaded.PlacesVisited["Town"]);
		Assert.Equal (6, loaded.MonsterManualEntries[0].KillCount);
		Assert.Equal (GlobalBuffType.ExtraHp, loaded.TimedBuffs[0].globalBuffType);
		Assert.Equal (60, loaded.TimedBuffs[0].duration);
		Assert.Equal (start, loaded.DungeonReward.timeRandomed);
		Assert.Equal (1, loaded.Achievements.Progress[AchievementID.Lucky]);
	}

	[Fact]
	public void StandaloneRecordsRoundTrip ()
	{
		Config config = new Config () { Version = 2 };
		config.ConfigDictionary["server"] = "eu";
		ItemJson itemJson = new ItemJson () { Version = 5 };
		// The data string is escaped JSON and must come back character for character.
		itemJson.Items.Add (new JsonItem ("sword01", "{\"dmg\":3}"));
		AccountData account = new AccountData () { Email = "a@b.c", Token = "t0k" };

		// T is inferred from each argument, so each record is written and read as its own type
		// rather than as a base type.
		Config c = RoundTrip (config);
		ItemJson i = RoundTrip (itemJson);
		AccountData a = RoundTrip (account);

		Assert.Equal (2, c.Version);
		Assert.Equal ("eu", c.ConfigDictionary["server"]);
		Assert.Equal (5, i.Version);
		Assert.Equal ("sword01", i.Items[0].itemSparkId);
		Assert.Equal ("{\"dmg\":3}", i.Items[0].data);
		Assert.Equal ("a@b.c", a.Email);
		Assert.Equal ("t0k", a.Token);
	}

	[Fact]
	public void CellsWithEqualCoordinatesFindEachOther ()
	{
		// Looking up a new Cell(3, 4) works only if equal coordinates give equal hash codes and
		// Equals returns true.
		Dictionary<Cell, string> marks = new Dictionary<Cell, string> () { { new Cell (3, 4), "chest" } };
		DungeonRoom room = new DungeonRoom () { ownCells = new List<Cell> () { new Cell (0, 0), new Cell (3, 4) } };

		bool contained = room.ownCells.Contains (new Cell (3, 4));

		Assert.Equal ("chest", marks[new Cell (3, 4)]);
		Assert.True (contained);
		// IndexOf also relies on Equals: the matching cell is at index 1, while Cell(4, 3) has
		// swapped coordinates and yields -1.
		Assert.Equal (1, room.ownCells.IndexOf (new Cell (3, 4)));
		Assert.Equal (-1, room.ownCells.IndexOf (new Cell (4, 3)));
	}

	[Fact]
	public void CellEqualsRejectsSwappedCoordinatesNullAndOtherTypes ()
	{
		Cell cell = new Cell (1, 2);

		// Swapped coordinates, null, and a string with the same text must all compare unequal.
		Assert.False (cell.Equals (new Cell (2, 1)));
		Assert.False (cell.Equals (null));
		Assert.False (cell.Equals ("(1,2)"));
	}

	[Fact]
	public void NullItemIsAFreshEmptyItemOnEachRead ()
	{
		Item first = Item.NullItem;
		// Changes to the first instance and to its GivenToSave list must not show up in the next
		// read.
		first.Name = "Changed";
		first.GivenToSave.Add (1);

		Item second = Item.NullItem;

		Assert.NotSame (first, second);
		Assert.Null (second.Name);
		Assert.Empty (second.GivenToSave);
	}

	[Fact]
	public void FalseFlagsAndZeroNumbersReadBackAsWritten ()
	{
		// Every value set in this test is zero or false. protobuf-net can leave such default
		// values off the stream, and a value that is not on the stream keeps whatever a freshly
		// constructed object holds. The test checks that each value still reads back as it was
		// written.
		General general = General.Create ("general.sav");
		general.MusicVolume = 0f;
		general.SoundVolume = 0f;
		general.FirstBoot = false;
		general.ShowHotkeys = false;
		general.ToolTipDelay = 0f;
		general.IsNewAccount = false;
		general.IsAccountReset = false;
		general.ParadoxAccount.OptOut = false;
		Campaign campaign = Campaign.Create ("campaign1.sav", 1);
		campaign.CampaingDuration = 0;
		campaign.IsMasterEnabled = false;

		// A direct cast is used here, so a wrong subclass throws InvalidCastException and fails
		// the test.
		General g = (General)RoundTrip<SaveFile> (general);
		Campaign c = (Campaign)RoundTrip<SaveFile> (campaign);

		Assert.Equal (0f, g.MusicVolume);
		Assert.Equal (0f, g.SoundVolume);
		Assert.False (g.FirstBoot);
		Assert.False (g.ShowHotkeys);
		Assert.Equal (0f, g.ToolTipDelay);
		Assert.False (g.IsNewAccount);
		Assert.False (g.IsAccountReset);
		Assert.False (g.ParadoxAccount.OptOut);
		Assert.Equal (0, c.CampaingDuration);
		Assert.False (c.IsMasterEnabled);
	}
}
