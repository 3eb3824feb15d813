/*
 * Holds the saved player data: gold, score, back items and value caps as AntiCrackNum wrappers,
 * seven skill-level slots set up by init, and the names of super monsters. It also holds a
 * Progress snapshot of a 4x4 board with its undo history. The setters and the progress methods
 * write the whole object through LocalDataPrefs.SaveGameData as soon as they change it.
 * addsupermonster, init and the getters do not save.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : SerializableBean{

	public string uuid;
	public List<AntiCrackNum> skilllvs = new List<AntiCrackNum>();
	public List<string> monstersuper = new List<string>();
	public AntiCrackNum Gold = new AntiCrackNum();
	public AntiCrackNum HeroMaxValue = new AntiCrackNum();
	public AntiCrackNum MonsterMaxValue = new AntiCrackNum();
	public AntiCrackNum BaseScore = new AntiCrackNum();
	public AntiCrackNum BackItemNum = new AntiCrackNum();
	
	public Progress progress = new Progress();
	public GameData(){
	}
	
	/// <summary>
	/// Resets to a new game. Skill slot 0 starts at level 1, and the other six use the default
	/// AntiCrackNum. Gold starts at 1000, back items at 1 and score at 0. The progress is cleared
	/// and uuid is copied from LocalDataPrefs. Nothing is saved here.
	/// </summary>
	public void init()
	{
		skilllvs.Clear ();
		skilllvs.Add(new AntiCrackNum(1));
		skilllvs.Add(new AntiCrackNum());
		skilllvs.Add(new AntiCrackNum());
		skilllvs.Add(new AntiCrackNum());
		skilllvs.Add(new AntiCrackNum());
		skilllvs.Add(new AntiCrackNum());
		skilllvs.Add(new AntiCrackNum());
		HeroMaxValue = new AntiCrackNum();
		MonsterMaxValue = new AntiCrackNum();
		Gold = new AntiCrackNum(1000);
		BackItemNum = new AntiCrackNum(1);
		BaseScore = new AntiCrackNum(0);
		progress.ClearCellData ();
		uuid = LocalDataPrefs.UUID;
	}
	
	/// <summary>
	/// skillid indexes skilllvs, which holds 0 to 6 after init, and the List indexer throws outside
	/// that range. The passed AntiCrackNum object itself is stored.
	/// </summary>
	public void setSkillLv(int skillid,AntiCrackNum lv)
	{
		skilllvs [skillid] = lv;
		LocalDataPrefs.SaveGameData (this);
	}
	/// <summary>
	/// Raises the level in place, saves, and returns the new level.
	/// </summary>
	public int addSkillLv(int skillid)
	{
		skilllvs [skillid].addValue (1);
		LocalDataPrefs.SaveGameData (this);
		return skilllvs [skillid].getValue ();
	}
	public int getSkillLv(int skillid)
	{
		return skilllvs [skillid].getValue();
	}
	public AntiCrackNum getSkillAntiLv(int skillid)
	{
		return skilllvs [skillid];
	}
	public int getGold()
	{
		return Gold.getValue();
	}
	public void setGold(AntiCrackNum num)
	{
		Gold = num;
		LocalDataPrefs.SaveGameData (this);
	}
	public int getScore()
	{
		return BaseScore.getValue();
	}
	public void setScore(AntiCrackNum num)
	{
		BaseScore = num;
		LocalDataPrefs.SaveGameData (this);
	}
	public int getHeroMaxValue()
	{
		return HeroMaxValue.getValue();
	}
	public void setHeroMaxValue(int v)
	{
		HeroMaxValue = new AntiCrackNum(v);
		LocalDataPrefs.SaveGameData (this);
	}
	public int getMonsterMaxValue()
	{
		return MonsterMaxValue.getValue();
	}
	public void setMonsterMaxValue(int v)
	{
		MonsterMaxValue = new AntiCrackNum(v);
		LocalDataPrefs.SaveGameData (this);
	}
	/// <summary>
	/// Adds the name only if it is not already there. The list is written on the next save, not by
	/// this call.
	/// </summary>
	public void addsupermonster(string mname)
	{
		bool b = false;
		for(int i=0;i<monstersuper.Count;i++)
		{
			if(monstersuper[i].Equals(mname))
			{
				b = true;
				break;
			}
		}
		if(!b)
		{
			monstersuper.Add(mname);
		}
	}
	public void ClearProgress()
	{
		progress.ClearCellData ();
		Save ();
	}
	public void SaveProgress(CellObj[][] cellobjs,
		                 List<AntiCrackNum> skillnums,
		                 List<int> savelists,
		                 List<int> nextlists,
		                 int nextnum,
		                 List<int[][]> oldList,
		                 List<int[]> oldNextLists,
		                 List<int> oldNextNumLists,
		                 List<int> oldListType,
		             	 List<int[][]> oldMoveList,
		                 bool isPlayerAD)
	{
		progress.SaveCellDatas (cellobjs,skillnums,savelists,nextlists,nextnum,oldList,oldNextLists,oldNextNumLists,oldListType,oldMoveList,isPlayerAD);
		Save ();
	}
	
	void Save()
	{
		LocalDataPrefs.SaveGameData (this);
	}
	
	/// <summary>
	/// String == compares by content, so this matches the same names that addsupermonster's Equals
	/// check does.
	/// </summary>
	public bool isSuperMonster(string p){
		for(int i=0;i<monstersuper.Count;i++)
		{
			if(p==monstersuper[i])
				return true;
		}
		return false;
	}

	public void addBackItemNum(AntiCrackNum anti)
	{
		BackItemNum.addValue (anti.getValue ());
		Save ();
	}
	/// <summary>
	/// Takes one back item and saves. Nothing here checks the count first, so callers decide
	/// whether an item is available.
	/// </summary>
	public void USEBackItemNnm()
	{
		BackItemNum.addValue (-1);
		Save ();
	}
}

/// <summary>
/// Snapshot of a game in progress. isenable is true after SaveCellDatas and false after
/// ClearCellData.
/// </summary>
public class Progress : SerializableBean{
	public bool isenable = false;
	public int nextnum;
	public bool isPlayerAD;
	public List<int> cellLists = new List<int>();
	public List<AntiCrackNum> skillNums = new List<AntiCrackNum>();
	public List<int> savecells = new List<int>();
	public List<int> nextcells = new List<int>();
	public List<int[][]> oldList = new List<int[][]>();
	public List<int[][]> oldMoveList = new List<int[][]>();
	public List<int[]> oldNextLists = new List<int[]>();
	public List<int> oldNextNumLists = new List<int>();
	public List<int> oldListType = new List<int>();
	
	public Progress(){
	}
	
	public void SaveCellDatas(CellObj[][] cellobjs,
		                      List<AntiCrackNum> skillNums, 
		                      List<int> savecells, 
		                      List<int> nextcells, 
		                      int nextnum ,
		                      List<int[][]> oldList,
		                      List<int[]> oldNextLists,
		                      List<int> oldNextNumLists,
		                      List<int> oldListType,
		                      List<int[][]> oldmoveList,
		                      bool isPlayerAD){
		isenable = true;
		cellLists.Clear ();
		this.savecells.Clear ();
		this.nextcells.Clear ();
		// Reads cellobjs row by row, and it must be at least 4x4 with no null cells.
		// cellobjs[i][j] lands at index i*4+j, so [2][1] is stored at 9.
		for(int i=0;i<4;i++)
		{
			for(int j=0;j<4;j++)
			{
				cellLists.Add(cellobjs[i][j].value);
			}
		}
		// The bag and next lists are stored as copies, so the Clear calls above and in ClearCellData
		// never empty the caller's lists. The other lists are stored by reference, so later changes
		// the caller makes to them also show up in the saved progress.
		this.skillNums = skillNums;
		this.savecells = new List<int> (savecells);
		this.nextcells = new List<int> (nextcells);
		this.nextnum = nextnum;
		
		this.oldList = oldList;
		this.oldNextLists = oldNextLists;
		this.oldNextNumLists = oldNextNumLists;
		this.oldMoveList = oldmoveList;
		this.oldListType = oldListType;
		this.isPlayerAD = isPlayerAD;
	}

	/// <summary>
	/// Returns a copy, so callers can change it without touching the saved board.
	/// </summary>
	public List<int> getCellDatas(){
		List<int> dataslist = new List<int>();
		for(int i=0;i<cellLists.Count;i++)
		{
			dataslist.Add(cellLists[i]);
		}
		return dataslist;
	}
	/// <summary>
	/// skillNums gets a new list instead of Clear, so a list handed in by reference earlier is not
	/// emptied. nextnum, isPlayerAD and the undo history lists keep their values.
	/// </summary>
	public void ClearCellData()
	{
		isenable = false;
		cellLists.Clear ();
		savecells.Clear ();
		nextcells.Clear ();
		skillNums = new List<AntiCrackNum>();
	}
}
