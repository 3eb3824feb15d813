using System;
using System.Collections.Generic;

/// <summary>
/// Prepares and reads a save folder through the game's own save code, run in the test process
/// against the folder the host is then started on, so the host resumes that game.
/// </summary>
public static class Saves
{
	static void Use(string dir)
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
	}

	/// <summary>
	/// A new player (GameData.init) with the guide already seen, changed by edit, then saved.
	/// </summary>
	public static GameData Prepare(string dir, Action<GameData> edit)
	{
		Use(dir);
		LocalDataPrefs.saveGuide();
		GameData data = new GameData();
		data.init();
		edit(data);
		LocalDataPrefs.SaveGameData(data);
		return data;
	}

	/// <summary>
	/// A board to resume: values row by row from the top-left, the bag and the next tile.
	/// </summary>
	public static void SetBoard(GameData data, int[] values, int nextnum, params int[] bag)
	{
		Progress p = data.progress;
		p.isenable = true;
		p.cellLists = new List<int>(values);
		p.nextnum = nextnum;
		p.nextcells = new List<int> { nextnum };
		p.savecells = new List<int>(bag);
		p.skillNums = new List<AntiCrackNum>();
		for (int i = 0; i < 5; i++)
		{
			p.skillNums.Add(new AntiCrackNum(0));
		}
	}

	public static GameData Load(string dir)
	{
		Use(dir);
		DataBase database = new DataBase(Statics.mainArchivePath, "GameData");
		database.setAntiCrack(true);
		GameData data = new GameData();
		data.read(database.getCrackedInputStream());
		return data;
	}
}
