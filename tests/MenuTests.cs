using System.Collections.Generic;
using System.IO;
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
			Assert.False(File.Exists(save));
			host.Do("tap btnskill");
			Assert.Equal("s1s0s0s0", GameHost.Label(host.Show("PageSkill"), "GoldPage/lab"));
			Assert.True(File.Exists(save));
			host.Quit();
		}
		GameData data = Saves.Load(dir);
		data.Gold = new AntiCrackNum(4321);
		LocalDataPrefs.SaveGameData(data);
		using (GameHost host = new GameHost(dir))
		{
			host.Start().Do("tap btnskill");
			Assert.Equal("s4s3s2s1", GameHost.Label(host.Show("PageSkill"), "GoldPage/lab"));
			host.Quit();
		}
	}
}
