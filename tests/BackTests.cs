/*
 * Checks the back (undo) item end to end by driving a GameHost with text commands such as swipe,
 * tap and wait, and reading what it shows as lines of a display tree. Each test starts a game
 * through Play.Start with a lambda that sets starting save values. It then moves the board with
 * the swipe helpers, taps btnback, and compares the board, next tile, heroes and the btnback/num
 * label against snapshots taken earlier. The swipe helper shares a direction counter by ref across
 * calls, so a test keeps cycling left, up, right, down instead of restarting at left. Several
 * tests reopen the save folder to check what reached disk.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Back items, the video offer that gives one, and the gold bonus at game over.
/// </summary>
public class BackTests
{
	/// <summary>
	/// Both helpers index this array modulo 4, so its order is the order in which directions are
	/// tried.
	/// </summary>
	static readonly string[] dirs = { "left", "up", "right", "down" };

	static string next(List<string> lines)
	{
		// Takes the last space-separated token of the first line under /MainGame/next, which is
		// the next tile as shown; First throws if the page shows no such line.
		string line = lines.First(l => l.Contains("/MainGame/next "));
		return line.Substring(line.LastIndexOf(' ') + 1);
	}

	static string count(GameHost host)
	{
		return GameHost.Label(host.Show("MainGame"), "btnback/num");
	}

	/// <summary>
	/// Swipes round the four directions until a swipe moves the board; returns the board before.
	/// </summary>
	static int[] swipe(GameHost host, ref int n)
	{
		// Four tries cover each direction once from wherever n stands, and n advances even on
		// swipes that do not move, so the next call starts after the direction that worked.
		// Example: n = 0, left does nothing, up moves, so it returns with n = 2 and the next call
		// tries right first.
		for (int tries = 0; tries < 4; tries++)
		{
			int[] before = host.Board();
			host.Do("swipe " + dirs[n++ % 4]);
			if (!before.SequenceEqual(host.Board()))
			{
				return before;
			}
		}
		// Assert.Fail throws, so the return below is never reached; it is only there because the
		// method must return a value.
		Assert.Fail("no swipe moves the board");
		return null;
	}

	/// <summary>
	/// Plays until no swipe is left; returns the board before the last swipe that moved.
	/// </summary>
	static int[] swipeUntilStuck(GameHost host)
	{
		int[] last = null;
		// The 400-swipe cap turns a board that never jams into a failed test instead of an endless
		// loop.
		for (int n = 0; n < 400; n++)
		{
			int[] before = host.Board();
			host.Do("swipe " + dirs[n % 4]);
			List<string> lines = host.Show();
			// The tip page is checked in the lines captured right after the swipe and cancelled so
			// play can go on.
			if (GameHost.Has(lines, "/PageUnlockTip/"))
			{
				host.Do("tap btncancel");
			}
			// Swipes that leave the board unchanged do not overwrite last, so it always holds the
			// board before the latest swipe that moved.
			if (!before.SequenceEqual(host.Board()))
			{
				last = before;
			}
			// The move-on button showing as a button marks the board as out of swipes, and the
			// loop returns at once.
			if (GameHost.Has(lines, "/btnmoveon [button]"))
			{
				return last;
			}
		}
		Assert.Fail("the board never ran out of swipes");
		return null;
	}

	[Fact]
	public void BackRestoresBoardNextTileAndHeroesSwipeBySwipe()
	{
		// Three items, two swipes: a snapshot of the board and page is taken before each swipe,
		// then the two taps walk them back newest first.
		using (GameHost host = Play.Start(d => d.BackItemNum = new AntiCrackNum(3)))
		{
			List<List<string>> shown = new List<List<string>>();
			List<int[]> boards = new List<int[]>();
			int n = 0;
			for (int i = 0; i < 2; i++)
			{
				boards.Add(host.Board());
				shown.Add(host.Show("MainGame"));
				swipe(host, ref n);
			}
			for (int i = 1; i >= 0; i--)
			{
				host.Do("tap btnback");
				List<string> lines = host.Show("MainGame");
				Assert.Equal(boards[i], host.Board());
				Assert.Equal(next(shown[i]), next(lines));
				Assert.Equal(Play.Heroes(shown[i]), Play.Heroes(lines));
				// The count falls from 3 by one per tap, so after the tap that restores snapshot i
				// it reads i + 1: 2, then 1.
				Assert.Equal((i + 1).ToString(), GameHost.Label(lines, "btnback/num"));
			}
			// No history left: nothing happens.
			host.Do("tap btnback");
			Assert.Equal(boards[0], host.Board());
			Assert.Equal("1", count(host));
			host.Quit();
		}
	}

	[Fact]
	public void BackWithNoItemDoesNothingAndTheCountStaysZero()
	{
		string dir;
		using (GameHost host = Play.Start(d => d.BackItemNum = new AntiCrackNum(0)))
		{
			dir = host.SaveDir;
			Assert.Equal("0", count(host));
			int n = 0;
			swipe(host, ref n);
			int[] after = host.Board();
			// With zero items, two taps change neither the board nor the count, and the save on
			// disk also still holds 0.
			host.Do("tap btnback", "tap btnback");
			Assert.Equal(after, host.Board());
			Assert.Equal("0", count(host));
			host.Quit();
		}
		Assert.Equal(0, Saves.Load(dir).BackItemNum.getValue());
	}

	[Fact]
	public void HistorySurvivesQuittingAndResuming()
	{
		string dir;
		List<int[]> boards = new List<int[]>();
		// boards[0] and boards[1] are the boards before each swipe and boards[2] the one after
		// both. After reloading, play resumes at boards[2], and the two taps spend both items
		// walking back.
		using (GameHost host = Play.Start(d => d.BackItemNum = new AntiCrackNum(2)))
		{
			dir = host.SaveDir;
			int n = 0;
			boards.Add(swipe(host, ref n));
			boards.Add(swipe(host, ref n));
			boards.Add(host.Board());
			host.Quit();
		}
		using (GameHost host = new GameHost(dir).Start())
		{
			host.Do("tap btnplay");
			Assert.Equal(boards[2], host.Board());
			host.Do("tap btnback");
			Assert.Equal(boards[1], host.Board());
			host.Do("tap btnback");
			Assert.Equal(boards[0], host.Board());
			Assert.Equal("0", count(host));
			host.Quit();
		}
	}

	[Fact]
	public void OnlyTheLastTenSwipesCanBeTakenBack()
	{
		// Twenty items and twelve swipes: ten taps restore boards 11 down to 2. An eleventh tap
		// leaves boards[2] in place and the count at 20 - 10 = 10, so only ten steps of history
		// are kept.
		using (GameHost host = Play.Start(d => d.BackItemNum = new AntiCrackNum(20)))
		{
			List<int[]> boards = new List<int[]>();
			int n = 0;
			for (int i = 0; i < 12; i++)
			{
				boards.Add(swipe(host, ref n));
			}
			for (int i = 11; i >= 2; i--)
			{
				host.Do("tap btnback");
				Assert.Equal(boards[i], host.Board());
			}
			host.Do("tap btnback");
			Assert.Equal(boards[2], host.Board());
			Assert.Equal("10", count(host));
			host.Quit();
		}
	}

	/// <summary>
	/// A stuck board to game over (the page readies a video), restart, then play the new game
	/// until no swipe is left: the offer shows beside the move-on button.
	/// </summary>
	static int[] toAdOffer(GameHost host)
	{
		// The first game, started stuck, must show move-on without the offer. Only after a restart
		// and a second game played until stuck do both offer buttons appear. The returned board is
		// the one before the last moving swipe, which a back tap should bring back.
		List<string> first = host.Show("MainGame");
		Assert.True(GameHost.Has(first, "/btnmoveon [button]"));
		Assert.False(GameHost.Has(first, "/btnwatch [button]"));
		Play.ToRestartPage(host);
		host.Do("tap btnrestart", "wait 1");
		int[] before = swipeUntilStuck(host);
		List<string> lines = host.Show("MainGame");
		Assert.True(GameHost.Has(lines, "/Advertisement/btnwatch [button]"));
		Assert.True(GameHost.Has(lines, "/Advertisement/btnclose [button]"));
		return before;
	}

	[Fact]
	public void WatchingTheOfferGivesOneBackItemOncePerGame()
	{
		// Watching gives one item and hides the offer; spending it restores the board and removes
		// move-on. Jamming the same game again brings no new offer, so the offer comes at most
		// once per game.
		using (GameHost host = Play.Start(d => d.BackItemNum = new AntiCrackNum(0), Play.Stuck))
		{
			int[] before = toAdOffer(host);
			Assert.Equal("0", count(host));
			host.Do("tap btnwatch");
			List<string> lines = host.Show("MainGame");
			Assert.Equal("1", GameHost.Label(lines, "btnback/num"));
			Assert.False(GameHost.Has(lines, "/btnwatch [button]"));

			host.Do("tap btnback");
			lines = host.Show("MainGame");
			Assert.Equal(before, host.Board());
			Assert.Equal("0", GameHost.Label(lines, "btnback/num"));
			Assert.False(GameHost.Has(lines, "/btnmoveon [button]"));

			swipeUntilStuck(host);
			Assert.False(GameHost.Has(host.Show("MainGame"), "/btnwatch [button]"));
			host.Quit();
		}
	}

	[Fact]
	public void ClosingTheOfferHidesIt()
	{
		using (GameHost host = Play.Start(d => d.BackItemNum = new AntiCrackNum(0), Play.Stuck))
		{
			toAdOffer(host);
			// Closing gives no item and leaves move-on as the way out.
			host.Do("tap btnclose");
			List<string> lines = host.Show("MainGame");
			Assert.False(GameHost.Has(lines, "/Advertisement/btnwatch [button]"));
			Assert.True(GameHost.Has(lines, "/btnmoveon [button]"));
			Assert.Equal("0", GameHost.Label(lines, "btnback/num"));
			host.Quit();
		}
	}

	[Fact]
	public void GameOverPaysTheGoldBonusOfSkillFive()
	{
		string dir;
		// Skill five at level 2 shows +30% on the game-over page.
		using (GameHost host = Play.Start(d => d.skilllvs[5] = new AntiCrackNum(2), Play.Stuck))
		{
			dir = host.SaveDir;
			List<string> page = Play.ToGameOver(host);
			Assert.Equal("+30%", GameHost.Label(page, "page/skilladd"));
			int monster = Play.Number(GameHost.Label(page, "jinbi1/jinbi1lab"));
			int board = Play.Number(GameHost.Label(page, "jinbi2/jinbi2lab"));
			// Eight 3s (id 3) and eight 6s (id 4), three gold an id.
			Assert.Equal(8 * 9 + 8 * 12, board);
			// Both gold parts are added, scaled by 13/10 with integer division, then added to
			// 1000. With monster 0 this gives 1000 + 168 * 13 / 10 = 1000 + 218, since 218.4
			// truncates.
			int gold = 1000 + (monster + board) * 13 / 10;
			host.Do("tap btnok", "wait 2");
			List<string> restart = host.Show("PageRestart");
			Assert.True(GameHost.Has(restart, "/btnrestart [button]"));
			Assert.Equal(gold, Play.Number(GameHost.Label(restart, "GoldPage/lab")));
			host.Quit();
			// The same total has to be in the save on disk after quitting.
			Assert.Equal(gold, Saves.Load(dir).getGold());
		}
	}
}
