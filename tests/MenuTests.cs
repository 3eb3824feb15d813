/*
 * Checks the main menu, the options page and a separate Example scene through GameHost, each test
 * in its own save folder that is started, quit and started again to see what survived on disk. The
 * first test follows when the save file appears and how a gold value edited into the save comes
 * back on the skill page. The second follows the music and sound switches and leaving a running
 * game for the menu. The last taps the Example scene's buttons and looks for the Umeng log lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheMenuAndKeepsTheSave()
	{
		string dir = GameHost.NewSaveDir();
		string save = Path.Combine(dir, "Android/data/nornebex/three/GameData");
		using (GameHost host = new GameHost(dir))
		{
			host.Start();
			List<string> menu = host.Show("PageMain");
			foreach (string btn in new[] { "btnplay", "btnoption", "btnunlock", "btnskill", "btngoogle" })
			{
				Assert.True(GameHost.Has(menu, "/" + btn + " [button]"), btn);
			}
			Assert.False(GameHost.Has(menu, "btnphb"));
			// Opening the menu alone writes no save; the file exists only once the skill page has
			// been opened.
			Assert.False(File.Exists(save));
			host.Do("tap btnskill");
			Assert.Equal("s1s0s0s0", GameHost.Label(host.Show("PageSkill"), "GoldPage/lab"));
			Assert.True(File.Exists(save));
			host.Quit();
		}
		GameData data = Saves.Load(dir);
		// The gold is changed directly in the save file between runs, so the next start must read
		// it from disk.
		data.Gold = new AntiCrackNum(4321);
		LocalDataPrefs.SaveGameData(data);
		using (GameHost host = new GameHost(dir))
		{
			host.Start().Do("tap btnskill");
			// The label shows each digit of the gold after an s, in order: 4321 gives s4s3s2s1.
			Assert.Equal("s4s3s2s1", GameHost.Label(host.Show("PageSkill"), "GoldPage/lab"));
			host.Quit();
		}
	}

	[Fact]
	public void OptionsKeepTheSwitchesAndLeaveTheGameForTheMenu()
	{
		string dir = GameHost.NewSaveDir();
		int[] board;
		using (GameHost host = new GameHost(dir))
		{
			host.Start();
			Assert.True(GameHost.Has(host.Show(), "Music: "));
			// From the menu (type 0): no main-menu button; the toggles switch music and sound off.
			host.Do("tap btnoption");
			List<string> option = host.Show("PageOption");
			Assert.True(GameHost.Has(option, "main/musicbtn =true"));
			Assert.True(GameHost.Has(option, "main/soundbtn =true"));
			Assert.False(GameHost.Has(option, "btnmain"));
			// One tap on each toggle turns both off, and the second run must still see both off.
			host.Do("tap musicbtn", "tap soundbtn");
			option = host.Show("PageOption");
			Assert.True(GameHost.Has(option, "main/musicbtn =false"));
			Assert.True(GameHost.Has(option, "main/soundbtn =false"));
			// A fresh save asks about the guide first; Cancel starts a plain game.
			host.Do("tap btnBack", "tap btnplay", "tap btncancel");
			board = host.Board();
			Assert.Equal(9, board.Count(id => id > 0));
			// From the game (type 1): the main-menu button asks first, OK ends the game.
			host.Do("tap MainGame/btnoption");
			Assert.True(GameHost.Has(host.Show("PageOption"), "main/btnmain [button]"));
			host.Do("tap btnmain");
			// Leaving a running game first asks with the message text from Lan.common[2][0]; OK
			// then shows the menu with neither the options page nor the game cells left.
			Assert.Equal(Lan.common[2][0], GameHost.Label(host.Show("GameMessage"), "content"));
			host.Do("tap GameMessage/Page/btnok");
			List<string> all = host.Show();
			Assert.True(GameHost.Has(all, "PageMain/page/btnplay [button]"));
			Assert.False(GameHost.Has(all, "PageOption/main"));
			Assert.False(GameHost.Has(all, "MainGame/cells"));
			host.Quit();
		}
		using (GameHost host = new GameHost(dir))
		{
			host.Start().Do("tap btnoption");
			List<string> option = host.Show("PageOption");
			Assert.True(GameHost.Has(option, "main/musicbtn =false"));
			Assert.True(GameHost.Has(option, "main/soundbtn =false"));
			// Play resumes the same board without asking about the guide again.
			host.Do("tap btnBack", "tap btnplay");
			List<string> shown = host.Show();
			Assert.False(GameHost.Has(shown, "Music: "));
			Assert.False(GameHost.Has(shown, "GameMessage/Page/content"));
			Assert.Equal(board, host.Board());
			host.Quit();
		}
	}

	[Fact]
	public void ExampleSendsTheUmengLevelEvents()
	{
		using (GameHost host = new GameHost())
		{
			// Starts the Example scene instead of the game, whose buttons only log the Umeng level
			// calls checked below.
			host.Start("Example");
			Assert.True(GameHost.Has(host.Show(), "GUI \"StartLevel\" [button]"));
			host.Do("tap StartLevel", "tap FinishLevel");
			List<string> shown = host.Show();
			Assert.True(GameHost.Has(shown, "Umeng: StartLevel your level name"));
			Assert.True(GameHost.Has(shown, "Umeng: FinishLevel your level name"));
			host.Quit();
		}
	}
}
