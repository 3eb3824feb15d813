/*
 * Plays each board skill through GameHost on a save that Play.Start prepares with Play.Mixed and
 * resumes by tapping play. Each test then compares the board, the heroes on the battle map and the
 * skill's countdown label. host.Board() gives sprite ids, so expected boards are built from ids
 * with the helper with. Skill n follows skilllvs[n - 1]: skill 1 works at its default level, and
 * the others are unlocked by setting a level in the edit. The skill page tests check names, texts,
 * level labels, prices, and what an upgrade takes and changes. Play holds the shared setup and the
 * way to the end pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The five board skills and the skill page, played through the host on prepared saves.
/// </summary>
public class SkillTests
{
	// Sprite ids of Play.Mixed: 3 -> 3, 1 -> 1, 2 -> 2, 6 -> 4, 12 -> 5.
	static readonly int[] ids = { 3, 1, 2, 0, 4, 0, 0, 1, 0, 2, 0, 0, 5, 0, 0, 3 };

	/// <summary>
	/// Copies board and writes each (index, value) pair into the copy, so with(ids, 4, 0) empties
	/// cell 4 and leaves ids untouched.
	/// </summary>
	static int[] with(int[] board, params int[] pairs)
	{
		int[] b = (int[])board.Clone();
		for (int i = 0; i < pairs.Length; i += 2)
		{
			b[pairs[i]] = pairs[i + 1];
		}
		return b;
	}

	[Fact]
	public void BurstEmptiesTheChosenCellThenWaitsFiftySwipes()
	{
		using (GameHost host = Play.Start(d => { }))
		{
			host.Do("tap skill1");
			List<string> cells = host.Show("cells");
			for (int i = 0; i < 16; i++)
			{
				// Every tile, whatever its value, can be chosen for the burst.
				Assert.True(ids[i] == 0 || GameHost.Has(cells, "/cell" + i + "/obj/btnselect [button]"), "cell " + i);
			}
			// An empty cell cannot be chosen.
			host.Do("tap cell3/obj/btnselect", "wait 1");
			// Nothing changes and the countdown label stays absent, so the skill was not spent.
			Assert.Equal(ids, host.Board());
			Assert.Null(GameHost.Label(host.Show("MainGame"), "skill1/num"));
			host.Do("tap cell4/obj/btnselect", "wait 1");
			List<string> lines = host.Show("MainGame");
			int[] board = host.Board();
			// Cell 4 held the 6 (sprite id 4); now it is empty and its hero is gone.
			Assert.Equal(with(ids, 4, 0), board);
			Assert.Equal(Play.HeroIds(board), Play.Heroes(lines));
			// Using the skill starts a 50-swipe countdown and removes every select button.
			Assert.Equal("50", GameHost.Label(lines, "skill1/num"));
			Assert.False(GameHost.Has(lines, "/btnselect [button]"));

			host.Do("swipe left");
			// Each swipe counts down by one.
			Assert.Equal("49", GameHost.Label(host.Show("MainGame"), "skill1/num"));
			int[] before = host.Board();
			// While the countdown runs, tapping the skill offers no cells and the board stays as
			// it was.
			host.Do("tap skill1", "tap cell0/obj/btnselect", "wait 1");
			Assert.False(GameHost.Has(host.Show("cells"), "/btnselect [button]"));
			Assert.Equal(before, host.Board());
			host.Quit();
		}
	}

	[Fact]
	public void BurstIsReadyAgainWhenItsCountReachesZero()
	{
		// The save holds a countdown of 1, so one swipe ends it and the label disappears.
		using (GameHost host = Play.Start(d => d.progress.skillNums[0] = new AntiCrackNum(1)))
		{
			Assert.Equal("1", GameHost.Label(host.Show("MainGame"), "skill1/num"));
			host.Do("swipe left");
			Assert.Null(GameHost.Label(host.Show("MainGame"), "skill1/num"));
			host.Do("tap skill1");
			Assert.True(GameHost.Has(host.Show("cells"), "/cell0/obj/btnselect [button]"));
			host.Quit();
		}
	}

	[Fact]
	public void SwapExchangesTheTwoChosenTiles()
	{
		using (GameHost host = Play.Start(d => d.skilllvs[2] = new AntiCrackNum(1)))
		{
			// Cell 0 (id 3) and cell 12 (id 5) trade places, and the countdown starts at 50.
			host.Do("tap skill3", "tap cell0/obj/btnselect", "tap cell12/obj/btnselect", "wait 1");
			List<string> lines = host.Show("MainGame");
			int[] board = host.Board();
			Assert.Equal(with(ids, 0, 5, 12, 3), board);
			Assert.Equal(Play.HeroIds(board), Play.Heroes(lines));
			Assert.Equal("50", GameHost.Label(lines, "skill3/num"));
			host.Quit();
		}
	}

	[Fact]
	public void LevelUpOffersOnlyTilesBelowTheLargest()
	{
		using (GameHost host = Play.Start(d => d.skilllvs[3] = new AntiCrackNum(1)))
		{
			host.Do("tap skill4");
			List<string> cells = host.Show("cells");
			for (int i = 0; i < 16; i++)
			{
				// The largest sprite id on Mixed is 5, so only non-empty cells below 5 get a
				// select button.
				Assert.Equal(ids[i] != 0 && ids[i] < 5, GameHost.Has(cells, "/cell" + i + "/obj/btnselect [button]"));
			}
			host.Do("tap cell0/obj/btnselect", "wait 2");
			List<string> lines = host.Show("MainGame");
			int[] board = host.Board();
			// Cell 0 goes from id 3 to id 4.
			Assert.Equal(with(ids, 0, 4), board);
			Assert.Equal(Play.HeroIds(board), Play.Heroes(lines));
			Assert.Equal("50", GameHost.Label(lines, "skill4/num"));
			host.Quit();
		}
	}

	[Fact]
	public void EliminateRemovesEveryOneAndTwo()
	{
		using (GameHost host = Play.Start(d => d.skilllvs[1] = new AntiCrackNum(1)))
		{
			host.Do("tap skill2", "wait 2");
			// Ids 1 and 2 are cleared, and tiles of 3 and up stay.
			Assert.Equal(ids.Select(id => id < 3 ? 0 : id).ToArray(), host.Board());
			Assert.Equal("50", GameHost.Label(host.Show("MainGame"), "skill2/num"));
			host.Quit();
		}
	}

	[Fact]
	public void SortPutsTheLargestTileTopLeft()
	{
		using (GameHost host = Play.Start(d => d.skilllvs[4] = new AntiCrackNum(1)))
		{
			host.Do("tap skill5");
			List<string> lines = host.Show("MainGame");
			// The ids fill the board in descending order from cell 0, so the largest tile lands
			// top left.
			Assert.Equal(ids.OrderByDescending(id => id).ToArray(), host.Board());
			// Sorting only moves tiles, so the heroes are the same as those of ids.
			Assert.Equal(Play.HeroIds(ids), Play.Heroes(lines));
			Assert.Equal("50", GameHost.Label(lines, "skill5/num"));
			host.Quit();
		}
	}

	[Fact]
	public void ALockedSkillOnlyShowsItsLock()
	{
		using (GameHost host = Play.Start(d => { }))
		{
			for (int s = 2; s <= 5; s++)
			{
				// Skills 2 to 5 start at level 0 and show the lock.
				Assert.True(GameHost.Has(host.Show("MainGame"), "/skill" + s + "/suo skillsuo"));
				host.Do("tap skill" + s, "wait 2");
				List<string> lines = host.Show("MainGame");
				Assert.Equal(ids, host.Board());
				// Tapping a locked skill changes nothing, offers no cells and starts no countdown.
				Assert.False(GameHost.Has(lines, "/btnselect [button]"));
				Assert.Null(GameHost.Label(lines, "skill" + s + "/num"));
			}
			host.Quit();
		}
	}

	[Fact]
	public void TappingASkillTwiceCancelsIt()
	{
		using (GameHost host = Play.Start(d => { }))
		{
			// The second tap cancels the skill: no buttons and no countdown, and a swipe still
			// moves the board.
			host.Do("tap skill1", "tap skill1");
			List<string> lines = host.Show("MainGame");
			Assert.False(GameHost.Has(lines, "/btnselect [button]"));
			Assert.Null(GameHost.Label(lines, "skill1/num"));
			host.Do("swipe left");
			Assert.NotEqual(ids, host.Board());
			host.Do("tap skill1");
			// The skill was never used, so it can be chosen again.
			Assert.True(GameHost.Has(host.Show("cells"), "/btnselect [button]"));
			host.Quit();
		}
	}

	[Fact]
	public void SkillPageShowsSevenRowsWithNameTextLevelAndPrice()
	{
		int[] lvs = { 1, 0, 2, 3, 0, 4, 1 };
		string dir = GameHost.NewSaveDir();
		Saves.Prepare(dir, d =>
		{
			for (int i = 0; i < 7; i++)
			{
				d.skilllvs[i] = new AntiCrackNum(lvs[i]);
			}
		});
		using (GameHost host = new GameHost(dir).Start())
		{
			host.Do("tap btnskill");
			List<string> page = host.Show("PageSkill");
			for (int i = 0; i < 7; i++)
			{
				string row = "skillitem" + i + "/page1/";
				// The top level is 1 for row 4, 2 for row 6 and 5 for the others.
				int top = i == 4 ? 1 : i == 6 ? 2 : 5;
				// The price is a base times the next level: 5000 for rows 4 and 6, 1000 for the
				// rest. Row 3 at level 3 costs 1000 × 4 = 4000.
				int price = (i == 4 || i == 6 ? 5000 : 1000) * (lvs[i] + 1);
				Assert.Equal(Lan.SkillInfo[i][0], GameHost.Label(page, row + "skillname"));
				// The text is index 1 for a skill at level 0 and index 2 once it has a level.
				Assert.Equal(Lan.SkillInfo[i][lvs[i] > 0 ? 2 : 1], GameHost.Label(page, row + "skillinfo"));
				if (lvs[i] == 0)
				{
					// At level 0 a single label shows the level and the top together. From level
					// 1, the current level and the top are split into two labels.
					Assert.Equal("sg0/sg" + top, GameHost.Label(page, row + "lablv0"));
				}
				else
				{
					Assert.Equal("g" + lvs[i], GameHost.Label(page, row + "curlablv/labcurlv"));
					Assert.Equal("/sg" + top, GameHost.Label(page, row + "curlablv/labmaxlv"));
				}
				Assert.Equal(price.ToString(), GameHost.Label(page, row + "btnuplv/labgold"));
			}
			// There are exactly seven rows.
			Assert.False(GameHost.Has(page, "skillitem7"));
			host.Quit();
		}
	}

	[Fact]
	public void SkillPageOpensFromTheRestartPage()
	{
		// Play.Stuck leaves no swipe, so the game can end.
		using (GameHost host = Play.Start(d => { }, Play.Stuck))
		{
			Play.ToRestartPage(host);
			host.Do("tap btnUpgrade");
			List<string> page = host.Show("PageSkill");
			for (int i = 0; i < 7; i++)
			{
				Assert.Equal(Lan.SkillInfo[i][0], GameHost.Label(page, "skillitem" + i + "/page1/skillname"));
			}
			host.Do("tap PageSkill/page/btnback");
			// Back closes the skill page and leaves the restart page open under it.
			Assert.False(GameHost.Has(host.Show("PageSkill"), "/skillitem0/page1/skillname"));
			Assert.True(GameHost.Has(host.Show("PageRestart"), "/btnrestart [button]"));
			host.Quit();
		}
	}

	[Fact]
	public void UpgradeAsksTakesTheGoldAndShortensTheCountdown()
	{
		string dir = GameHost.NewSaveDir();
		// The board is ready so that btnplay, tapped later, resumes it.
		Saves.Prepare(dir, d => { d.Gold = new AntiCrackNum(5000); Play.PrepareBoard(d, Play.Mixed); });
		using (GameHost host = new GameHost(dir).Start())
		{
			host.Do("tap btnskill", "tap skillitem0/page1/btnuplv");
			List<string> ask = host.Show("GameMessage");
			// The confirm message names the skill where the text has s%.
			Assert.Equal(Lan.PageSkill[1].Replace("s%", Lan.SkillInfo[0][0]), GameHost.Label(ask, "content"));
			// Gold still reads 5000 while the message waits.
			Assert.Equal("s5s0s0s0", GameHost.Label(host.Show("PageSkill"), "GoldPage/lab"));
			host.Do("tap btnok", "wait 1");
			List<string> page = host.Show("PageSkill");
			// Going from level 1 to 2 costs 1000 × 2 = 2000, leaving 3000, and the next step is
			// priced 1000 × 3.
			Assert.Equal("s3s0s0s0", GameHost.Label(page, "GoldPage/lab"));
			Assert.Equal("g2", GameHost.Label(page, "skillitem0/page1/curlablv/labcurlv"));
			Assert.Equal("3000", GameHost.Label(page, "skillitem0/page1/btnuplv/labgold"));

			host.Do("tap PageSkill/page/btnback", "tap btnplay", "tap skill1", "tap cell0/obj/btnselect", "wait 1");
			// At level 2 the burst countdown is 45 instead of 50.
			Assert.Equal("45", GameHost.Label(host.Show("MainGame"), "skill1/num"));
			host.Quit();
		}
		// The gold and the level are kept in the save after quitting.
		GameData data = Saves.Load(dir);
		Assert.Equal(3000, data.getGold());
		Assert.Equal(2, data.getSkillLv(0));
	}

	[Fact]
	public void UpgradeWithTooLittleGoldShowsTheTipAndChangesNothing()
	{
		string dir = GameHost.NewSaveDir();
		Saves.Prepare(dir, d => { });
		using (GameHost host = new GameHost(dir).Start())
		{
			// Row 4 costs 5000 at level 0, more than the 1000 a prepared save holds.
			host.Do("tap btnskill", "tap skillitem4/page1/btnuplv");
			List<string> all = host.Show();
			// The tip opens instead of the confirm message, and the gold, level and price stay as
			// they were.
			Assert.Equal(Lan.common[0][0], GameHost.Label(all, "GameTip/lab"));
			Assert.False(GameHost.Has(all, "GameMessage"));
			Assert.Equal("s1s0s0s0", GameHost.Label(all, "GoldPage/lab"));
			Assert.Equal("sg0/sg1", GameHost.Label(all, "skillitem4/page1/lablv0"));
			Assert.Equal("5000", GameHost.Label(all, "skillitem4/page1/btnuplv/labgold"));
			host.Quit();
		}
		GameData data = Saves.Load(dir);
		Assert.Equal(1000, data.getGold());
		Assert.Equal(0, data.getSkillLv(4));
	}

	[Fact]
	public void ASkillAtItsTopLevelShowsTheMaxButton()
	{
		string dir = GameHost.NewSaveDir();
		Saves.Prepare(dir, d =>
		{
			d.skilllvs[0] = new AntiCrackNum(5);
			d.skilllvs[2] = new AntiCrackNum(2);
			d.skilllvs[4] = new AntiCrackNum(1);
			d.skilllvs[6] = new AntiCrackNum(2);
		});
		using (GameHost host = new GameHost(dir).Start())
		{
			host.Do("tap btnskill");
			List<string> page = host.Show("PageSkill");
			// Rows 0, 4 and 6 are at their top levels of 5, 1 and 2.
			foreach (int i in new[] { 0, 4, 6 })
			{
				Assert.True(GameHost.Has(page, "/skillitem" + i + "/page1/btnmaxlv [button]"), "row " + i);
				Assert.False(GameHost.Has(page, "/skillitem" + i + "/page1/btnuplv [button]"), "row " + i);
			}
			// Below the top level (2 and 0): the upgrade button, not the max one.
			foreach (int i in new[] { 2, 1 })
			{
				Assert.True(GameHost.Has(page, "/skillitem" + i + "/page1/btnuplv [button]"), "row " + i);
				Assert.False(GameHost.Has(page, "/skillitem" + i + "/page1/btnmaxlv [button]"), "row " + i);
			}
			host.Quit();
		}
	}
}

/// <summary>
/// Shared steps of the board tests: a prepared board resumed by Play, the heroes shown, the way
/// to the game-over and restart pages.
/// </summary>
static class Play
{
	/// <summary>
	/// Heroes, 1s and 2s mixed, with room to swipe.
	/// </summary>
	public static readonly int[] Mixed = { 3, 1, 2, 0, 6, 0, 0, 1, 0, 2, 0, 0, 12, 0, 0, 3 };

	/// <summary>
	/// No swipe left: 3s and 6s side by side.
	/// </summary>
	public static readonly int[] Stuck = { 3, 6, 3, 6, 6, 3, 6, 3, 3, 6, 3, 6, 6, 3, 6, 3 };

	/// <summary>
	/// The board to resume, next tile 2; the best tile far above it, so no unlock page opens.
	/// </summary>
	public static void PrepareBoard(GameData d, int[] values)
	{
		d.HeroMaxValue = new AntiCrackNum(1536);
		Saves.SetBoard(d, values, 2, 1, 2, 3, 1);
	}

	public static GameHost Start(Action<GameData> edit, int[] values = null)
	{
		string dir = GameHost.NewSaveDir();
		// edit runs after the board is set, so a test can change what PrepareBoard set. values
		// defaults to Mixed.
		Saves.Prepare(dir, d => { PrepareBoard(d, values ?? Mixed); edit(d); });
		GameHost host = new GameHost(dir).Start();
		// Tapping play on the menu resumes the prepared board.
		host.Do("tap btnplay");
		return host;
	}

	/// <summary>
	/// The heroes of the battle map as their sprite ids, sorted.
	/// </summary>
	public static List<int> Heroes(List<string> lines)
	{
		// Keeps the role image lines under the battle map and reads the number after the last
		// "Role".
		return lines.Where(l => l.Contains("/battlemap/roles/") && l.Contains("/obj/img Role"))
			.Select(l => int.Parse(l.Substring(l.LastIndexOf("Role", StringComparison.Ordinal) + 4)))
			.OrderBy(id => id).ToList();
	}

	/// <summary>
	/// The heroes a board should have: one for each tile of 3 or more (sprite id 3 up).
	/// </summary>
	public static List<int> HeroIds(int[] board)
	{
		// Sorted the same way as Heroes, so the two lists compare equal whatever the board order.
		return board.Where(id => id >= 3).OrderBy(id => id).ToList();
	}

	/// <summary>
	/// The number in a gold or score label ("s1s,s2s3s4" is 1234).
	/// </summary>
	public static int Number(string label)
	{
		// Keeps only the digits, so letters and separators drop out.
		return int.Parse(new string(label.Where(char.IsDigit).ToArray()));
	}

	/// <summary>
	/// From a stuck board: move on, skip the battle, the game-over page counts its gold.
	/// </summary>
	public static List<string> ToGameOver(GameHost host)
	{
		// Only a stuck board shows the move-on button.
		Assert.True(GameHost.Has(host.Show("MainGame"), "/btnmoveon [button]"));
		// Skips the battle, then waits for the game-over page to count its gold.
		host.Do("tap btnmoveon", "tap btnskip", "wait 3");
		List<string> page = host.Show("PageGameOver");
		Assert.True(GameHost.Has(page, "/btnok [button]"));
		return page;
	}

	public static void ToRestartPage(GameHost host)
	{
		ToGameOver(host);
		host.Do("tap btnok", "wait 1");
		Assert.True(GameHost.Has(host.Show("PageRestart"), "/btnUpgrade [button]"));
	}
}
