/*
 * Opens the unlock page from the menu, on a new save and on a prepared one, and checks which hero
 * and monster rows it lists. It then follows a row into its tip and goes back out to the menu. The
 * prepared save has reached hero value 12 and monster 2, so the rows stop there.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The unlock page lists the heroes and monsters reached so far.
/// </summary>
public class UnlockTests
{
	static List<string> open(string dir)
	{
		using (GameHost host = new GameHost(dir).Start())
		{
			host.Do("tap btnunlock");
			List<string> page = host.Show("PageUnlock");
			// The lines are taken before Quit, so the returned list still holds the page after the
			// host is closed.
			host.Quit();
			return page;
		}
	}

	static string prepared()
	{
		string dir = GameHost.NewSaveDir();
		Saves.Prepare(dir, d =>
		{
			d.HeroMaxValue = new AntiCrackNum(12);
			d.MonsterMaxValue = new AntiCrackNum(2);
		});
		return dir;
	}

	[Fact]
	public void ThePageListsTheHeroesAndMonstersReached()
	{
		// A new save lists only the two headings.
		List<string> fresh = open(GameHost.NewSaveDir());
		Assert.Equal("Heroes", GameHost.Label(fresh, "list/heroes/lab"));
		Assert.Equal("Monsters", GameHost.Label(fresh, "list/monsters/lab"));
		Assert.False(GameHost.Has(fresh, "/list/hero3"));
		Assert.False(GameHost.Has(fresh, "/list/monster1"));

		List<string> page = open(prepared());
		int id = 3;
		// Hero values 3, 6 and 12 carry sprite ids 3 to 5 and take their names from HeroInfo at id
		// − 3.
		foreach (int value in new[] { 3, 6, 12 })
		{
			Assert.Equal(Lan.HeroInfo[id - 3][0], GameHost.Label(page, "list/hero" + value + "/name"));
			Assert.True(GameHost.Has(page, "/list/hero" + value + "/img Role" + id));
			id++;
		}
		Assert.False(GameHost.Has(page, "/list/hero24"));
		for (int mid = 1; mid <= 2; mid++)
		{
			// Monster rows are numbered by id, up to the MonsterMaxValue of 2.
			Assert.Equal(Lan.MonsterInfo[mid - 1][0], GameHost.Label(page, "list/monster" + mid + "/name"));
		}
		Assert.False(GameHost.Has(page, "/list/monster3"));
	}

	[Fact]
	public void ARowOpensItsTipAndBackReturnsToTheMenu()
	{
		using (GameHost host = new GameHost(prepared()).Start())
		{
			// hero6 is the second hero, so its tip shows HeroInfo[1].
			host.Do("tap btnunlock", "tap hero6");
			Assert.Equal(Lan.HeroInfo[1][1], GameHost.Label(host.Show("PageUnlockTip"), "info/info"));
			host.Do("tap btncancel");
			Assert.False(GameHost.Has(host.Show("PageUnlockTip"), "info/info"));
			Assert.True(GameHost.Has(host.Show("PageUnlock"), "/list/monster2 [button]"));

			host.Do("tap monster2");
			List<string> tip = host.Show("PageUnlockTip");
			Assert.Equal(Lan.MonsterInfo[1][1], GameHost.Label(tip, "info/info"));
			Assert.True(GameHost.Has(tip, "/role/monster monster2"));
			// Cancel and then back should leave only the main menu.
			host.Do("tap btncancel", "tap PageUnlock/page/btnback");
			List<string> all = host.Show();
			Assert.False(GameHost.Has(all, "/PageUnlock/page/btnback [button]"), string.Join("\n", all));
			Assert.False(GameHost.Has(all, "/PageUnlockTip/info/info"));
			Assert.True(GameHost.Has(all, "/PageMain/page/btnplay [button]"));
			host.Quit();
		}
	}
}
