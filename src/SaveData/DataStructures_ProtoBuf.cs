/*
 * Defines the protobuf-net records for party members and their equipment, the active quest and the
 * active secret encounter, and the two state enums those records store. Each class only holds
 * data. protobuf-net runs the parameterless constructor before reading, then adds the elements it
 * finds to any list that already exists. So the lists created in the Character and Item
 * constructors are empty rather than null after loading a record that stored none.
 */
using System.Collections.Generic;
using ProtoBuf;
using SelvaniaStrategy;
using System;


/// <summary>
/// Saved as its integer value, so members must keep their order: None is 0, and it is also what a
/// quest loads with when no state was written.
/// </summary>
public enum QuestState
{
	None , Started, Completed, Delivered, Failed, Restart, Option
}

public enum SecretEncounterState
{
	None , Started, OnGoing, Completed, Delivered, Failed
}

namespace SaveData
{
	#region Pools

	[ProtoContract]
	public class Character
	{
		public Character ()
		{
			Weapons = new List<Item>();
			Armor = new List<Item>();
			Trinkets = new List<Item>();
			SkillLevels = new List<int>();
		}

		/// <summary>
		/// Member numbers are the wire tags that existing saves are read by, so renumbering or
		/// reusing one makes older data load into the wrong property.
		/// </summary>
		[ProtoMember(1)]
		public string ClassName { get; set; }

		[ProtoMember(2)]
		public string CharacterName { get; set; }

		[ProtoMember(3)]
		public string RaceName { get; set; }

		[ProtoMember(4)]
		public int Level { get; set; }

		[ProtoMember(5)]
		public int Energy { get; set; }
		
		[ProtoMember(6)]
		public int Health { get; set; }

		[ProtoMember(7)]
		public int XP { get; set; }

		[ProtoMember(8)]
		public List<Item> Weapons { get; set; }

		[ProtoMember(9)]
		public List<Item> Armor { get; set; }

		[ProtoMember(10)]
		public List<Item> Trinkets { get; set; }

		[ProtoMember(11)]
		public List<int> SkillLevels { get; set; }

		[ProtoMember(12)]
		public bool IsDead {get;set;}

		[ProtoMember(13)]
		public int Position {get;set;}
	}

	[ProtoContract]
	public class Item
	{
		public Item(){
			GivenToSave = new List<int>();
		}

		/// <summary>
		/// Builds a new empty item on every read, so callers never share one instance; its Name is
		/// null and Quantity is 0.
		/// </summary>
		public static Item NullItem {
			get {
				return new Item ();
			}
		}
		
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public int Quantity { get; set; }

		[ProtoMember(3)]
		public string Charm { get; set; }

		[ProtoMember(4)]
		public int EnchantmentLevel { get; set; }	// [0-3], 0 no enchantment, -1 for purghes future magazine

		[ProtoMember(5)]
		public List <int> GivenToSave { get; set; }
	}
	
	#endregion
	#region Misc

	[ProtoContract]
	public class Quest
	{
		public Quest ()
		{
		}

		[ProtoMember(1)]
		public string Name { get; set; }
		
		[ProtoMember(2)]
		public QuestState State { get; set; }

		[ProtoMember(3)]
		public bool Alert { get; set; }

		[ProtoMember(4)]
		public bool InitialChatOver { get; set; }

		[ProtoMember(5)]
		public int CurrentHowMany { get; set; }	// Current number of an item for example

		[ProtoMember(6)]
		public int NumPartyDeaths { get; set; }

		[ProtoMember(7)]
		public System.DateTime StartTime { get; set; }
	}

	[ProtoContract]
	public class SecretEncounter
	{
		public SecretEncounter ()
		{
		}
		
		[ProtoMember(1)]
		public string Name { get; set; }
		
		[ProtoMember(2)]
		public SecretEncounterState State { get; set; }

		[ProtoMember(3)]
		public int SubEncounterIndex { get; set; }	// This is used only for multipart sec. encounters

		[ProtoMember(4)]
		public SubEncounterState SubEncounterState { get; set; }	// Reusing substates here

		[ProtoMember(5)]
		public bool InitialChatOver { get; set; }
	}
	#endregion
}
