/*
 * Builds one General and one Campaign save in memory, writes each to its own file in the folder
 * named on the command line, then reads every file back and prints what it holds. Both writing and
 * reading go through the SaveFile base type, so the stream has to carry which subclass each object
 * is. The load loop tells the two apart with as-casts and prints the fields that were set above.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using SaveData;

// Does a game's part: fills a General and a Campaign, saves each as a SaveFile, loads them back.
class Program
{
	static void Main (string[] args)
	{
		// Without a folder argument the process exits with status 1 before anything is written.
		if (args.Length < 1) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- FOLDER");
			Environment.Exit (1);
		}
		// The folder is created first so that File.Create below can succeed; a folder that already
		// exists is left as it is.
		Directory.CreateDirectory (args[0]);

		General general = General.Create (Path.Combine (args[0], "general.sav"));
		general.Gold = 250;
		general.MusicVolume = 0.4f;
		general.Achievements.Progress[AchievementID.Knight] = 3;

		Campaign campaign = Campaign.Create (Path.Combine (args[0], "campaign1.sav"), 1);
		Character hero = new Character () { CharacterName = "Ayla", ClassName = "Knight", Level = 2 };
		hero.Weapons.Add (new Item () { Name = "Longsword", Quantity = 1 });
		campaign.TableCharacters.Add (hero);
		campaign.CurrentQuest = new Quest () { Name = "RatCellar", State = QuestState.Started, StartTime = DateTime.UtcNow };
		DungeonRoom room = new DungeonRoom () { roomId = 7, isEntrance = true, ownCells = new List<Cell> () { new Cell (0, 0), new Cell (0, 1) } };
		DungeonFloor floor = new DungeonFloor () { floorIndex = 1, rooms = new List<DungeonRoom> () { room } };
		campaign.CurrentDungeon = new Dungeon () { PlaceName = "Cellar", Floors = new List<DungeonFloor> () { floor } };

		foreach (SaveFile file in new SaveFile[] { general, campaign }) {
			// Stamps the current compatibility version into each file so the load loop can report
			// it.
			file.CompabilityVersion = SaveFile.CompabilityVersionConst;
			// File.Create overwrites any earlier save of the same name.
			using (FileStream stream = File.Create (file.fileName))
				Serializer.Serialize<SaveFile> (stream, file);
		}

		foreach (SaveFile file in new SaveFile[] { general, campaign }) {
			SaveFile loaded;
			using (FileStream stream = File.OpenRead (file.fileName))
				loaded = Serializer.Deserialize<SaveFile> (stream);
			Console.WriteLine ("Loaded {0} from {1}, version {2}", loaded.GetType ().Name, loaded.fileName, loaded.CompabilityVersion);

			General g = loaded as General;
			if (g != null)
				Console.WriteLine ("  gold {0}, music volume {1}, {2} progress {3}", g.Gold, g.MusicVolume,
					AchievementID.Knight, g.Achievements.Progress[AchievementID.Knight]);

			Campaign c = loaded as Campaign;
			if (c != null) {
				// Index 0 is valid only because exactly one character, floor and room were added
				// above.
				Character ch = c.TableCharacters[0];
				DungeonRoom r = c.CurrentDungeon.Floors[0].rooms[0];
				Console.WriteLine ("  slot {0}, party: {1} the {2}, level {3}, wielding {4}", c.SlotNumber, ch.CharacterName, ch.ClassName, ch.Level, ch.Weapons[0].Name);
				// The u format writes a sortable time with a trailing Z; StartTime was taken from
				// UtcNow.
				Console.WriteLine ("  quest {0} ({1}), started {2:u}", c.CurrentQuest.Name, c.CurrentQuest.State, c.CurrentQuest.StartTime);
				Console.WriteLine ("  dungeon {0}, floor {1}, room {2} with cells {3}", c.CurrentDungeon.PlaceName, c.CurrentDungeon.Floors[0].floorIndex,
					r.roomId, string.Join (" ", r.ownCells.ConvertAll (cell => "(" + cell.x + "," + cell.y + ")")));
			}
		}
	}
}
