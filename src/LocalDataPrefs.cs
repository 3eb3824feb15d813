/*
 * Keeps the game's local state in static members. Settings, tutorial flags, play count, best
 * values and a device id go straight to PlayerPrefs through private helpers that flush on every
 * write and fall back to defaults on missing keys. Score, gold, best cell and back items live in a
 * GameData record that is read from an archive on first use and written back by SaveGameData.
 */
using System;
using UnityEngine;
using System.Text;
public class LocalDataPrefs
{
	private const string oldHeroValue = "oldHeroMaxValue";

	private const string oldMonstervalue = "oldMonsterMaxValue";


	/// <summary>
	/// Each Save helper calls PlayerPrefs.Save right after setting the value, so values written
	/// through them persist without a later save.
	/// </summary>
	private static void SaveString (string key, string value)
	{
		PlayerPrefs.SetString (key, value);
		PlayerPrefs.Save ();
	}

	private static void SaveInt (string key, int value)
	{
		PlayerPrefs.SetInt (key,  value);
		PlayerPrefs.Save ();
	}

	private static void SaveFloat (string key, float value)
	{
		PlayerPrefs.SetFloat (key, value);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// The Read helpers return an empty string, 0 or 0F for a missing key; the flags, counters and
	/// best values below rely on that default.
	/// </summary>
	private static string ReadString (string key)
	{
		if (PlayerPrefs.HasKey (key)) {
			return PlayerPrefs.GetString (key);
		}
		return string.Empty;
	}

	private static int ReadInt (string key)
	{
		if (PlayerPrefs.HasKey (key)) {
			return PlayerPrefs.GetInt (key);
		}
		return 0;
	}

	private static float ReadFloat (string key)
	{
		if (PlayerPrefs.HasKey (key)) {
			return PlayerPrefs.GetFloat (key);
		}
		return 0F;
	}

	/**
	 * 保存最高cell
	 * */
	public static void SaveMaxCellId (int value)
	{
		gameData.setHeroMaxValue (value);
	}

	public static int getMaxCellid ()
	{
		return gameData.getHeroMaxValue ();
	}

	/****最高分保存新***/
	public static void SaveMaxScore (int score)
	{
		gameData.setScore (new AntiCrackNum (score));
	}

	public static int getMaxScore ()
	{
		return gameData.getScore ();
	}


	/// <summary>
	/// Stored inverted, with 0 for on and 1 for off, so a key that was never written reads as on;
	/// isSound follows the same rule.
	/// </summary>
	public static bool isMusic {
		get { return ReadInt (ismusic) == 0; }
		set { SaveInt (ismusic, value == true ? 0 : 1);	}
	}

	public static bool isSound {
		get { return ReadInt (issound) == 0;}
		set { SaveInt (issound, value == true ? 0 : 1); }
	}

	public static bool isHigh {
		get { return false;}
		set { SaveInt (ishigh, value == true ? 1 : 0); }
	}
	private const string ismusic = "Music";
	private const string issound = "Sound";
	private const string ishigh = "High";
	private const string ishighDir = "HighValue";


	/// <summary>
	/// Any value of 4 or more is stored as 0: stepping 0, 1, 2, 3 and then setting 4 wraps back to
	/// 0, while negative values are stored unchanged.
	/// </summary>
	public static int highValue {
		get { return ReadInt (ishighDir);}
		set { 
			if (value >= 4) {
				value = 0;
			}
			SaveInt (ishighDir, value); 
		}
	}

	private const string isguid = "isguide";

	/// <summary>
	/// Stored as 1; isGuide tests for a value above 0, and resetGuide writes 0 rather than deleting
	/// the key. The back-item and move-on flags below work the same way.
	/// </summary>
	public static void saveGuide ()
	{
		SaveInt (isguid, 1);
	}

	public static bool isGuide ()
	{
		return ReadInt (isguid) > 0;
	}

	public static void resetGuide ()
	{
		SaveInt (isguid, 0);
	}

	private const string isbackitemguid = "isbackguide";

	public static void saveBackGuide ()
	{
		SaveInt (isbackitemguid, 1);
	}

	public static bool isBackGuide ()
	{
		return ReadInt (isbackitemguid) > 0;
	}

	public static void resetBackGuide ()
	{
		SaveInt (isbackitemguid, 0);
	}


	private const string ismoveon = "ismoveon";

	public static void saveMoveOnGuide ()
	{
		SaveInt (ismoveon, 1);
	}

	public static bool isMoveOnGuide ()
	{
		return ReadInt (ismoveon) > 0;
	}

	public static void resetMoveOnGuide ()
	{
		SaveInt (ismoveon, 0);
	}



	//返回道具罐数量
	private const string BackItem = "BackItemNum";

	private const string uuidkey = "uuidkey";

	private const string playcount = "PlayCount";

	/// <summary>
	/// On first read a Guid in "N" format (32 hex digits, no hyphens) is generated and stored, so
	/// later reads return that same value.
	/// </summary>
	public static string UUID {
		get {
			if (ReadString (uuidkey) == string.Empty) {
				string str = Guid.NewGuid ().ToString ("N");
				SaveString (uuidkey, str);
				return str;
			} else {
				return ReadString (uuidkey);
			}
		}

	}


	public static int PlayCount {
		get { 
			return ReadInt (playcount);
		}
	}

	/// <summary>
	/// Read, increment, write; with no stored key the first call stores 1.
	/// </summary>
	public static void AddPlayCount ()
	{
		int count = ReadInt (playcount);
		SaveInt (playcount, count + 1);
	}

	public static void resetPlayCount ()
	{
		SaveInt (playcount, 0);
	}

	public static int BackItemNum {

		get { return gameData.BackItemNum.getValue ();}
	}

	//清除游戏数据
	private void clearData (string key)
	{
		PlayerPrefs.DeleteKey (key);
	}

	/**
	 * 获取当前用户拥有的金币数量
	 * */
	public static int getGlod ()
	{
		return gameData.getGold ();
	}

	/**
	 * 增加游戏中的金币
	 * */
	public static void  AddGole (AntiCrackNum value)
	{
		// Writes the whole GameData record straight after the change.
		gameData.Gold.addValue (value.getValue ());
		SaveGameData (gameData);
	}

	/**
	 * 减少游戏中的金币
	 * */
	public static void SubGole (AntiCrackNum value)
	{
		gameData.Gold.addValue (value.getValue () * -1);
	}


	const string BaseScore = "BaseScore";

	/// <summary>
	/// Writes only on a strictly higher value: with 8 stored, 8 leaves it as is and 9 stores 9.
	/// SaveMonsterMaxValue works the same way.
	/// </summary>
	public static void SaveHeroMaxValue (int value)
	{
		if (value > getHeroMaxValue ()) {
			SaveInt (oldHeroValue, value);

		}
	}

	public static int getHeroMaxValue ()
	{
		return ReadInt (oldHeroValue);
	}

	public static void SaveMonsterMaxValue (int value)
	{

		if (value > getMonsterMaxValue ()) {
			SaveInt (oldMonstervalue, value);
		}
	}

	public static int getMonsterMaxValue ()
	{
		return ReadInt (oldMonstervalue);
	}


	//游戏存档 新版 
	static GameData gamedata;
	/// <summary>
	/// Built once and then cached in gamedata. A stored record whose uuid differs from this
	/// install's UUID is reset with init and written back; with no stored record, a fresh one is
	/// initialised and written.
	/// </summary>
	public static GameData gameData{
		get {

			if (gamedata == null) {
				DataBase database = new DataBase (Statics.mainArchivePath, "GameData");
				database.setAntiCrack (true);
				if (database.exists ()) {
					gamedata = new GameData ();
					gamedata.read (database.getCrackedInputStream ());
					if (gamedata.uuid != UUID) {
						gamedata.init ();
						SaveGameData (gamedata);
					}
				} else {
					gamedata = new GameData ();
					gamedata.init ();
					SaveGameData (gamedata);
				}
			}
			return gamedata;
		}
	}

	public static void SaveGameData(GameData data){
		byte[] bytes = data.getData ();
		// A record that could not be written leaves the stored one as it was.
		if (bytes == null) {
			return;
		}
		// Uses the same path, name and anti-crack setting as the gameData getter, so the getter
		// reads back the record written here.
		DataBase database = new DataBase (Statics.mainArchivePath, "GameData");
		database.setAntiCrack (true);
		database.putByteArray (bytes);
		database.storeRec ();
	}

}
