/// <summary>
/// Enumerations stored in the save model: AchievementID keys Achievements.Progress, GoodieSlot keys
/// the active goodies, and the two NotChecked-first enums back General's old-purchase flags.
/// protobuf-net saves them as integers, so adding members at the end keeps older saves intact,
/// while reordering changes what loaded values mean.
/// </summary>
public enum AchievementID {
	Squire ,
	Knight,
	Champion ,
	SuddenDeath,
	MadScientist ,
	Crafting1 ,
	Crafting2,
	Crafting3,
	DungeonDelver,
	ImJustLooking,
	Collector,
	BeardedLady,
	Specialist,
	ManyTalents,
	FengShuiMaster,
	DressUp,
	HerosJourney,
	BringItOn,
	TheExplorer,
	ClassBarbarian,
	ClassNinja,
	ClassWarlock,
	Unlucky,
	Lucky,
	TheBigSpender,
	MonstersKilled,
	ClassMonk,
	ClassKnight,
	Crafting4,
	Crafting5,
	ClassDruid,
	ClassPsion,
	VirtualReality,
	King
}

public enum GoodieSlot
{
	RightMiddle,
	RightBack,
	RightWallItem,
	RightFront,
	RightForeground,
	CenterBackWallRight,
	CenterTableItemRight,
	CenterAboveDoor,//"itemAboveDoor"
	CenterDoor,
	CenterRug,
	CenterTable,
	LeftMiddle,
	LeftBack,
	LeftWallItem,
	LeftFront,
	LeftForeground,
	CenterBackWallLeft,
	CenterTableItemLeft,
	Floor,
	Walls,
}

public enum OldDLCState
{
	NotChecked,
	NoOldDLC,
	HasOldDLC
}

public enum IosOldState
{
	NotChecked,
	NoOldPurchase,
	HasOldPurchase
}
