/*
 * Checks the save format, the cell value table, two geometry helpers, panel depth stacking and the
 * coin animation by calling each class directly. The JavaReader and DataBase tests write values
 * and then read them back in the same order, since the bytes hold only values and no field
 * markers. The save test writes a whole GameData through Saves.Prepare into a new directory and
 * reads it back with Saves.Load.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules checked in the test process by calling the classes directly, with no host; only the
/// coin burst steps frames. The move and merge rules are private to MainGame:
/// PlayTests.SwipeMovesEachTileOneStepAndIsResumed plays them.
/// </summary>
public class RulesTests
{
	[Fact]
	public void JavaReaderWritesJavaBytesAndReadsThemBack()
	{
		JavaReader w = new JavaReader();
		w.initBinaryWrite();
		w.writeInt(0x01020304);
		w.writeUTF("hé");
		w.writeShort(-2);
		w.writeLong(1L << 40);
		w.writeBoolean(true);
		w.writeFloat(1.5f);
		w.writeByte(200);
		byte[] b = w.toByteArray();
		// Big-endian int, then the UTF-8 byte count (3, not 2 characters) and the bytes.
		Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 3, 0x68, 0xC3, 0xA9, 0xFF, 0xFE }, b.Take(11).ToArray());
		// The total is 25 bytes: int 4, the UTF 2-byte length plus 3 bytes, short 2, long 8,
		// boolean 1, float 4 and byte 1.
		Assert.Equal(4 + 5 + 2 + 8 + 1 + 4 + 1, b.Length);

		JavaReader r = new JavaReader();
		r.setBinaryReader(new BinaryReader(new MemoryStream(b)));
		Assert.Equal(0x01020304, r.readInt());
		Assert.Equal("hé", r.readUTF());
		Assert.Equal(-2, r.readShort());
		Assert.Equal(1L << 40, r.readLong());
		Assert.True(r.readBoolean());
		Assert.Equal(1.5f, r.readFloat());
		// One byte is left before the last read. readByte gives 200 back, so the byte is read
		// unsigned, and any read after the end throws.
		Assert.Equal(1, r.available());
		Assert.Equal(200, r.readByte());
		Assert.Throws<EndOfStreamException>(() => r.readInt());
	}

	[Fact]
	public void DataBaseMd5GuardRejectsAChangedFile()
	{
		// The persistent data path points at a new directory, so this record is written apart from
		// other tests.
		System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", GameHost.NewSaveDir());
		DataBase db = new DataBase("rec/", "Rec");
		db.setAntiCrack(true);
		db.putInt(42);
		db.putUTF("gold");
		db.storeRec();

		DataBase back = new DataBase("rec/", "Rec");
		back.setAntiCrack(true);
		// The reader needs the same folder, the same name and the guard switched on before it can
		// check.
		Assert.True(back.isLegal());
		JavaReader r = back.getCrackedInputStream();
		Assert.Equal(42, r.readInt());
		Assert.Equal("gold", r.readUTF());
		Assert.Equal(0, r.available());

		string file = Path.Combine(DataBase.AssetbundleBaseURL, "rec/Rec");
		byte[] bytes = File.ReadAllBytes(file);
		// The file holds 42 as 4 bytes, "gold" as 2 length bytes plus 4, then 16 guard bytes.
		Assert.Equal(4 + 6 + 16, bytes.Length);
		// Byte 3 is the low byte of the big-endian 42. Making it 43 leaves the guard bytes stale,
		// so isLegal fails.
		bytes[3] = 43;
		File.WriteAllBytes(file, bytes);
		Assert.False(back.isLegal());
	}

	[Fact]
	public void GameDataWithItsProgressSurvivesASaveAndALoad()
	{
		string dir = GameHost.NewSaveDir();
		Saves.Prepare(dir, d =>
		{
			d.Gold = new AntiCrackNum(4321);
			d.skilllvs[3] = new AntiCrackNum(2);
			d.BaseScore = new AntiCrackNum(99);
			d.addsupermonster("monster3_1");
			Saves.SetBoard(d, new[] { 1, 2, 3, 6, 0, 0, 0, 0, 12, 0, 0, 0, 0, 0, 0, 24 }, 2, 3, 1);
			d.progress.skillNums[4] = new AntiCrackNum(7);
			d.progress.oldList.Add(new[] { new[] { 1, 2 }, new[] { 3, 6 } });
			d.progress.oldMoveList.Add(new[] { new[] { 5, 4 } });
			d.progress.oldNextLists.Add(new[] { 2, 2 });
			d.progress.oldNextNumLists.Add(3);
			d.progress.oldListType.Add((int)OperaType.right);
			d.progress.isPlayerAD = true;
		});
		GameData back = Saves.Load(dir);
		Assert.Equal(4321, back.getGold());
		// Skill 0 comes back at level 1 though the edit never set it; only index 3 was raised, to
		// 2.
		Assert.Equal(new[] { 1, 0, 0, 2, 0, 0, 0 }, back.skilllvs.Select(n => n.getValue()));
		Assert.Equal(99, back.getScore());
		Assert.Equal(1, back.BackItemNum.getValue());
		Assert.True(back.isSuperMonster("monster3_1"));
		Progress p = back.progress;
		Assert.True(p.isenable);
		Assert.Equal(new[] { 1, 2, 3, 6, 0, 0, 0, 0, 12, 0, 0, 0, 0, 0, 0, 24 }, p.getCellDatas());
		Assert.Equal(2, p.nextnum);
		// The trailing numbers given to SetBoard after the next tile 2 come back as savecells.
		Assert.Equal(new List<int> { 3, 1 }, p.savecells);
		Assert.Equal(7, p.skillNums[4].getValue());
		Assert.Equal(6, p.oldList[0][1][1]);
		Assert.Equal(new[] { 5, 4 }, p.oldMoveList[0][0]);
		Assert.Equal(new[] { 2, 2 }, p.oldNextLists[0]);
		Assert.Equal(3, p.oldNextNumLists[0]);
		Assert.Equal(OperaType.right, EnumUnit.getOperaType(p.oldListType[0]));
		Assert.True(p.isPlayerAD);
	}

	[Fact]
	public void CellValuesGiveSpriteScoreGoldAndDouble()
	{
		// One cell is reused for every case, so each setValue must reset the sprites, the score
		// and the gold.
		CellObj cell = Object.Instantiate(Resources.Load(Prefabs.precellobj) as GameObject).GetComponent<CellObj>();
		// value, sprite id, score (1 for 1 and 2, then 3^(id-2)), gold (3 * id)
		int[][] cases = { new[] { 1, 1, 1, 3 }, new[] { 2, 2, 1, 6 }, new[] { 3, 3, 3, 9 }, new[] { 6, 4, 9, 12 },
			new[] { 12, 5, 27, 15 }, new[] { 24, 6, 81, 18 } };
		foreach (int[] c in cases)
		{
			cell.setValue(c[0]);
			Assert.Equal(c[1], cell.getId());
			Assert.Equal(c[1].ToString(), cell.bgimg.spriteName);
			Assert.Equal("Role" + c[1], cell.roleimg.spriteName);
			Assert.Equal(c[2], cell.getScore());
			Assert.Equal(c[3], cell.getGold());
		}
		// Value 0 is an empty cell: it gives no gold and its background is hidden.
		cell.setValue(0);
		Assert.Equal(0, cell.getGold());
		Assert.False(cell.bgimg.gameObject.activeSelf);
		// 1 and 2 step up to 3; 3 or more doubles.
		foreach (int[] c in new[] { new[] { 1, 3 }, new[] { 2, 3 }, new[] { 3, 6 }, new[] { 6, 12 } })
		{
			cell.setValue(c[0]);
			cell.setDouleValue();
			Assert.Equal(c[1], cell.value);
		}
	}

	[Fact]
	public void TriangleTestAndShotCurveKeepFractions()
	{
		Vector2 a = new Vector2(0, 0), b = new Vector2(10, 0), c = new Vector2(0, 10);
		// Just past the long side, the three parts sum to 50.625 against 50.
		Assert.False(Tool.inTriangle(new Vector2(5, 5.0625f), a, b, c));
		// Inside the triangle the parts are 20, 25 and 5, exactly the 50 of the whole.
		Assert.True(Tool.inTriangle(new Vector2(5, 4), a, b, c));
		// From (0, 0), 10 wide and 4 high (y grows downward): through (5, -4) and back to (10, 0).
		float[] k = Tool.parseCurve(0, 0, 10, 4);
		foreach (float[] p in new[] { new[] { 0f, 0f }, new[] { 5f, -4f }, new[] { 10f, 0f } })
		{
			// Each point must satisfy y = k0·x² + k1·x + k2 to three decimals. Through these
			// points that is 0.16x² − 1.6x.
			Assert.Equal(p[1], k[0] * p[0] * p[0] + k[1] * p[0] + k[2], 3);
		}
	}

	[Fact]
	public void TopPanelsDrawAboveTheBasesHighestPanel()
	{
		GameObject bottom = new GameObject("base");
		bottom.AddComponent<UIPanel>().depth = 5;
		GameObject top = new GameObject("top");
		top.AddComponent<UIPanel>().depth = 1;
		GameObject child = new GameObject("child");
		child.transform.parent = top.transform;
		child.AddComponent<UIPanel>().depth = 2;
		PlatformTools.addObjTopObj(top, bottom);
		// Both panels are lifted by 5 and keep their gap, so 1 and 2 become 6 and 7, just above
		// the base's 5.
		Assert.Equal(new[] { 6, 7 }, top.GetComponentsInChildren<UIPanel>(true).Select(p => p.depth));
	}

	[Fact]
	public void CoinBurstCallsBackOnceWhenTheLastCoinLands()
	{
		System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", GameHost.NewSaveDir());
		Prefabs.init();
		// Prefabs.init runs first so the PageGold prefab can be looked up.
		PageGold gold = Object.Instantiate(Prefabs.getPreObj(Prefabs.PageGold)).GetComponent<PageGold>();
		int calls = 0;
		gold.GoldAni(Vector3.zero, delegate() { calls++; });
		// The last coin starts at 0.28 s, falls 0.5 s and flies 0.5 s.
		EngineLoop.Run(1f);
		// The last coin lands at 1.28 s, so nothing has landed after the first second, and by two
		// seconds the callback has run exactly once.
		Assert.Equal(0, calls);
		EngineLoop.Run(1f);
		Assert.Equal(1, calls);
	}
}
