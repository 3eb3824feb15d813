/*
 * Static string tables hold all of the game's fixed English text, and callers pick entries by
 * index, so the order of rows and columns is part of the contract: inserting or moving an entry
 * shifts every message after it. The arrays are public and mutable, so any index out of range
 * throws IndexOutOfRangeException, and a write into one changes the text for every reader.
 * HeroInfo has 13 rows, so with its id - 3 rule hero ids run from 3 (Squire, row 0) to 15 (Legend,
 * row 12). MonsterInfo also has 13 rows, covering mid 1 (Slime) to 13 (Dragon), and columns 2 and
 * 3 hold its two rare forms. Only getRandomHeroTip does any work, drawing one line from the
 * private herotips list with Unity's random generator, which is why UnityEngine is imported.
 */
using UnityEngine;

/// <summary>
/// The game's text. Each array is indexed as its callers read it.
/// </summary>
public class Lan
{
	//新手引导: steps 0 to 5, then the question
	public static string[] guidetip = new string[] {
		"Swipe to move the tiles one step.",
		"Push a 1 into a 2 to make a 3.",
		"Two equal tiles of 3 or more merge into one.",
		"Every tile of 3 or more is a hero.",
		"When no swipe is left, tap Move on to send the heroes to battle.",
		"Skills help on the board, and Back undoes a swipe.",
		"Play the guide?"
	};

	/// <summary>
	/// Unlike the other tables, each row here holds a single message, so a caller takes
	/// common[i][0]. The row index is how a message is chosen, so new messages belong at the end,
	/// where existing indices keep pointing at the same text.
	/// </summary>
	public static string[][] common = new string[][] {
		new string[] { "Not enough gold." },
		new string[] { "The ad could not be shown." },
		new string[] { "Leave this game for the main menu?" },
		new string[] { "No swipe left: tap Move on to start the battle." },
		new string[] { "Enjoying the game? Please rate it!" },
		new string[] { "You have a back item: tap Back to undo your last swipe." }
	};

	// s% is the skill's name
	public static string[] PageSkill = new string[] {
		"Unlock s%?",
		"Upgrade s%?"
	};

	// {name, text before the first level, text after}
	public static string[][] SkillInfo = new string[][] {
		new string[] { "Hammer", "Smash one tile of the board.", "Smash one tile. Each level makes it ready sooner." },
		new string[] { "Eliminate", "Remove every 1 and 2 from the board.", "Remove every 1 and 2. Each level makes it ready sooner." },
		new string[] { "Swap", "Swap two tiles of the board.", "Swap two tiles. Each level makes it ready sooner." },
		new string[] { "Level up", "Raise one tile to the next hero.", "Raise one tile. Each level makes it ready sooner." },
		new string[] { "Sort", "Sort the tiles, the largest at the top left.", "Sort the tiles, the largest at the top left." },
		new string[] { "Gold bonus", "More gold at game over.", "+15% of the game-over gold a level." },
		new string[] { "Back item", "Start each game with a back item.", "One back item a level at each new game." }
	};

	// {name, text}, row id - 3
	public static string[][] HeroInfo = new string[][] {
		new string[] { "Squire", "A young squire with a wooden sword." },
		new string[] { "Footman", "Holds the line with shield and spear." },
		new string[] { "Archer", "Never misses a target that stands still." },
		new string[] { "Knight", "Rides first into every fight." },
		new string[] { "Monk", "Fights with bare hands and calm eyes." },
		new string[] { "Ranger", "Knows every path of the forest." },
		new string[] { "Mage", "Throws fire from far away." },
		new string[] { "Paladin", "Heavy armour and a heavier hammer." },
		new string[] { "Ninja", "Strikes before anyone sees him." },
		new string[] { "Samurai", "One cut, one foe." },
		new string[] { "Warlord", "Leads armies across the hills." },
		new string[] { "Archmage", "Bends storms to his will." },
		new string[] { "Legend", "The hero every song is about." }
	};

	// {name, text, text of rare form 1, text of rare form 2}, row mid - 1
	public static string[][] MonsterInfo = new string[][] {
		new string[] { "Slime", "A wobbly blob that blocks the road.", "A golden slime, shiny and rare.", "A dark slime from the deep caves." },
		new string[] { "Bat", "Flies in circles and bites.", "A white bat seen only at dawn.", "A giant bat with red wings." },
		new string[] { "Goblin", "Small, loud and greedy.", "A goblin chief with a crown.", "A goblin with a stolen axe." },
		new string[] { "Wolf", "Hunts in the hills.", "A silver wolf of the north.", "A shadow wolf that hunts at night." },
		new string[] { "Skeleton", "Rattles as it walks.", "A skeleton in old gold armour.", "A skeleton mage with a cracked staff." },
		new string[] { "Orc", "Strong and not very clever.", "An orc with war paint.", "An orc warlord on the march." },
		new string[] { "Mummy", "Wrapped up and still angry.", "A royal mummy from the great tomb.", "A mummy that whispers curses." },
		new string[] { "Golem", "A walking pile of stones.", "A golem of shining crystal.", "A golem of burning lava." },
		new string[] { "Witch", "Brews trouble in her pot.", "A witch of the frozen woods.", "A witch with a black cat." },
		new string[] { "Troll", "Sleeps under bridges.", "A mountain troll covered in moss.", "A troll with a tree for a club." },
		new string[] { "Vampire", "Hates the sun.", "A vampire lord in a red cloak.", "An old vampire of the castle." },
		new string[] { "Demon", "Comes from the fire below.", "A demon with golden horns.", "A demon of ice." },
		new string[] { "Dragon", "The last and strongest foe.", "A golden dragon that guards treasure.", "A black dragon of the storm." }
	};

	/// <summary>
	/// Private, so these lines are reached only through getRandomHeroTip. Adding or removing a line
	/// changes the pool without touching any caller.
	/// </summary>
	static string[] herotips = new string[] {
		"For the kingdom!",
		"I am ready!",
		"Bring me more monsters!",
		"Stay close, friends.",
		"Gold for the brave!"
	};

	/// <summary>
	/// Picks one of the five hero lines with equal chance on each call, and repeated calls can
	/// return the same line.
	/// </summary>
	public static string getRandomHeroTip()
	{
		// With int arguments, Unity's Random.Range excludes the upper bound, so Range(0, 5) yields
		// 0 to 4 and every result is a valid index. If the array were emptied, Range(0, 0) would
		// return 0 and the lookup would throw.
		return herotips[Random.Range(0, herotips.Length)];
	}
}
