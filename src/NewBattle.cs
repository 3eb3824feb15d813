/*
 * Keeps one Hero per cell of a 4x4 board and fights a battle with them against up to 13 monsters.
 * In the board phase, Update sorts hero depth, replays queued BattleSkip board changes onto the
 * heroes one at a time, and runs idle wander and tip timers. begin spawns a monster, opens the
 * scene and calls jihe to regroup the surviving heroes into a row; jihelogic starts the run once
 * all of them have arrived. BattleLogic then marches heroes and monster, triggers attacks with a
 * recoil animation, and opens the game-over page when the heroes run out or isBattleEnd is set.
 * skip resolves the same fight in one loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewBattle : MonoBehaviour
{
	/// <summary>
	/// Keyed by cell index until jihe runs, then by row position 0..n-1. refreHeros, setHero,
	/// AddHero and BattleSkip index by cell, so they rely on the board-phase keys.
	/// </summary>
	public Dictionary<int, Hero> heromaps = new Dictionary<int, Hero>();

	private SceneLogic sceneLogic;

	private GameObject roleroot;

	private GameObject monsterroot;

	private int mid;

	private bool isBattleEnd;

	private Hero fristHero;

	private Monster fristMonster;

	public MainGame maingame;

	public HashSet<int> herospos = new HashSet<int>();

	private bool isPause;

	/// <summary>
	/// A first-in, first-out queue of board changes. Only the head is begun, and no new one starts
	/// while isskipbegin is set.
	/// </summary>
	private List<BattleSkip> listBattleSkip = new List<BattleSkip>();

	private int skipcount = 1;

	private int skipnum;

	private bool isskipbegin;

	private bool isskip;

	private AntiCrackNum monstergold = new AntiCrackNum();

	/// <summary>
	/// Separates the board phase from the battle phase in Update. isbattlestartrun additionally
	/// holds back BattleLogic until the regroup finishes.
	/// </summary>
	private bool isbattlebegin;

	private bool isbattlestartrun;

	private bool isbattle;

	private int jihenum;

	private int jihecount;

	private int liudanum = 0;

	private int liudacount = GameMain.FPS * 10;

	private int tipnum = 0;

	private int tipcount = 20 * GameMain.FPS;

	private void Awake()
	{
		this.roleroot = transform.Find("roles").gameObject;
		this.monsterroot = transform.Find("monster").gameObject;
		this.sceneLogic = transform.Find("Scene").GetComponent<SceneLogic>();
	}

	private void Start()
	{
		this.mid = 1;
		this.isBattleEnd = false;
		this.monstergold = new AntiCrackNum(0);
	}

	private void Update()
	{
		// Pausing returns before every branch, so the regroup check in jihelogic waits as well.
		if (this.isPause)
		{
			return;
		}
		if (this.isbattlebegin)
		{
			if (this.isbattlestartrun)
			{
				this.BattleLogic();
			}
		}
		else
		{
			List<Hero> list = new List<Hero>();
			foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
			{
				list.Add(keyValuePair.Value);
			}
			// Higher y sorts first and gets the lower depth index: heroes at y 10, 5 and -20 get
			// setdep 0, 1 and 2.
			list.Sort((Hero a, Hero b) => (a.transform.localPosition.y <= b.transform.localPosition.y) ? 1 : -1);
			for (int j = 0; j < list.Count; j++)
			{
				list[j].setdep(j);
			}
			if (this.listBattleSkip.Count > 0 && !this.isskipbegin)
			{
				this.skipnum++;
				if (this.skipnum % this.skipcount == 0)
				{
					this.isskipbegin = true;
					// begin runs swicthoper synchronously, and swicthoper calls this callback, so
					// the head is removed from the queue before begin returns.
					this.listBattleSkip[0].endcallback = delegate()
					{
						this.listBattleSkip.RemoveAt(0);
						this.isskipbegin = false;
					};
					this.listBattleSkip[0].begin();
				}
			}
			for (int k = 0; k < this.listBattleSkip.Count; k++)
			{
				this.listBattleSkip[k].logic();
			}
			if (!this.maingame.adver.isView())
			{
				this.liudalogic();
			}
			this.logicTip();
		}
		this.jihelogic();
	}

	public void AddHero(int index, int id)
	{
		Hero hero = this.heromaps[index];
		hero.setId(id);
		hero.randomPos();
		if (id > 2)
		{
			hero.startSmokeAni();
		}
	}

	public void setHero(int index, CellObj cell)
	{
		Hero hero = this.heromaps[index];
		hero.setId(cell.getId());
		hero.cellobj = cell;
	}

	public void InitHeros(CellObj[][] cells)
	{
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				CellObj cellObj = cells[i][j];
				Hero hero = NGUITools.AddChild(this.roleroot, Prefabs.getPreObj(Prefabs.battleHero)).GetComponent<Hero>();
				hero.newbattle = this;
				hero.cellobj = cellObj;
				// Every cell gets a hero, including empty ones with id 0; only occupied cells are
				// given a random position. Cell indices must be unique, because Dictionary.Add
				// throws on a duplicate key.
				if (cellObj.getId() > 0)
				{
					hero.randomPos();
				}
				hero.setId(cellObj.getId());
				hero.index = cellObj.index;
				this.heromaps.Add(cellObj.index, hero);
			}
		}
	}

	public void refreHeros(CellObj[][] cells)
	{
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				CellObj cellObj = cells[i][j];
				// Rewrites all 16 heroes from the grid, which requires heromaps still to be keyed
				// by cell index.
				this.heromaps[cellObj.index].setId(cellObj.getId());
				this.heromaps[cellObj.index].randomPos();
				this.heromaps[cellObj.index].cellobj = cellObj;
				if (cellObj.getId() > 2)
				{
					this.heromaps[cellObj.index].startSmokeAni();
				}
			}
		}
	}

	public void removeHero(int key)
	{
		int index = this.heromaps[key].index;
		// The hero's cell is marked dead before its entry is dropped. The loop then takes the
		// first remaining hero as the front hero.
		this.heromaps[key].cellobj.setDie();
		this.heromaps.Remove(key);
		this.fristHero = null;
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
		{
			if (this.fristHero == null)
			{
				this.fristHero = keyValuePair.Value;
			}
		}
	}

	public void removeMonster()
	{
		this.maingame.maxMonsterId = this.mid;
		this.fristMonster = null;
		this.nextMonster();
	}

	public void InitMonster()
	{
		// A new Monster object is created for each monster number and linked back through
		// setBattle. It is placed at x 600 and keeps its prefab y.
		Monster monster = NGUITools.AddChild(this.monsterroot, Prefabs.getPreObj(Prefabs.battleMonster)).GetComponent<Monster>();
		monster.setBattle(this);
		monster.initMonster(this.mid);
		monster.localx = 600f;
		monster.transform.localPosition = new Vector3(monster.localx, monster.transform.localPosition.y);
		this.fristMonster = monster;
	}

	private int getMonsterNum(int mid)
	{
		int count = 0;
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
		{
			if (keyValuePair.Value.id == mid + 2)
			{
				count++;
			}
		}
		return count;
	}

	public void nextMonster()
	{
		this.mid++;
		if (this.mid > 13)
		{
			this.isBattleEnd = true;
		}
		else
		{
			this.InitMonster();
		}
	}

	public void begin()
	{
		this.isskip = false;
		Vector3 localPosition = this.roleroot.transform.localPosition;
		// startAttAni moves roleroot during attacks; this puts the row back at x 0 before the new
		// battle.
		this.roleroot.transform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
		this.InitMonster();
		this.sceneLogic.startBattle(delegate
		{
			this.isbattlebegin = true;
			// No hero is left to regroup: the run starts now, so BattleLogic ends the battle.
			if (this.heromaps.Count <= 0)
			{
				this.isbattlestartrun = true;
			}
		});
		// jihe runs immediately instead of inside the callback, so the heroes regroup while the
		// scene is starting.
		this.jihe();
		MusicPlayer.getInstance().playerBattle();
	}

	private IEnumerator EndGame()
	{
		yield return new WaitForSeconds(1f);
		PageGameOver pagegameover = PageManage.startPage(Prefabs.PageGameOver) as PageGameOver;
		pagegameover.setMainGame(this.maingame);
		yield break;
	}

	private IEnumerator EndGameSkip()
	{
		yield return new WaitForSeconds(0.1f);
		PageGameOver pagegameover = PageManage.startPage(Prefabs.PageGameOver) as PageGameOver;
		pagegameover.setMainGame(this.maingame);
		yield break;
	}

	private void BattleLogic()
	{
		if (this.isskip)
		{
			return;
		}
		if (this.heromaps.Count <= 0 || this.isBattleEnd)
		{
			print("战斗结束");
			// Clearing isbattlebegin stops Update from calling here again, so EndGame is started
			// only once.
			this.isbattlebegin = false;
			StartCoroutine(this.EndGame());
		}
		else
		{
			Vector3 monsterpos = this.fristMonster.transform.localPosition;
			Vector3 heropos = this.fristHero.transform.localPosition;
			this.sceneLogic.logicPostion();
			// Heroes march only while the front hero is left of x 10 and no attack is playing; the
			// monster walks in while it is right of x 10.
			if (heropos.x < 10f && !this.isbattle)
			{
				foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
				{
					keyValuePair.Value.movelogic();
				}
			}
			if (monsterpos.x > 10f)
			{
				this.fristMonster.movelogic();
			}
			// Within 50 units the front hero strikes once. isbattle then blocks another strike
			// until the recoil callback clears it.
			if (Tool.getDiatanceFVecter(monsterpos, heropos) < 50f && !this.isbattle)
			{
				this.fristHero.Attack(this.fristMonster);
				this.startAttAni(delegate
				{
					this.isbattle = false;
				});
				this.isbattle = true;
			}
		}
	}

	private void startAttAni(PageCallBack callback)
	{
		if (this.fristMonster == null)
		{
			return;
		}
		Vector3 v = this.roleroot.transform.localPosition;
		// The row jolts back by 100 minus 20 per monster hitcount. With hitcount 2 it moves to v.x
		// - 60, and from hitcount 5 on it no longer moves back.
		TweenPosition tp = TweenPosition.Begin(this.roleroot, 0.15f, new Vector3(v.x - 100f + this.fristMonster.hitcount * 20, v.y, v.z));
		TweenScale ts = TweenScale.Begin(this.roleroot, 0.5f, new Vector3(0.95f, 0.95f, 0.95f));
		tp.method = UITweener.Method.CircOut;
		// After the 0.15-second jolt, the row eases back to v over 0.5 seconds while its scale
		// returns to 1; the callback fires when that move ends.
		tp.SetOnFinished(delegate()
		{
			tp.RemoveOnFinished();
			tp = TweenPosition.Begin(this.roleroot, 0.5f, new Vector3(v.x, v.y, v.z));
			tp.method = UITweener.Method.SinIn;
			ts.RemoveOnFinished();
			ts = TweenScale.Begin(this.roleroot, 0.4f, new Vector3(1f, 1f, 1f));
			tp.SetOnFinished(delegate()
			{
				ts.RemoveOnFinished();
				callback();
			});
		});
	}

	public void IsMonsterEnd()
	{
	}

	public int getMaxid()
	{
		return this.fristHero.id;
	}

	private void jihelogic()
	{
		if (this.jihecount > 0 && this.jihenum >= this.jihecount)
		{
			this.jihecount = 0;
			this.jihenum = 0;
			foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
			{
				keyValuePair.Value.startRun();
			}
			this.isbattlestartrun = true;
		}
	}

	/// <summary>
	/// Destroys heroes with id 2 or lower and re-keys the survivors 0..n-1 in a row spaced 70 units
	/// apart. Afterward the map no longer matches cell indices. With no survivors, jihecount stays
	/// 0 and begin starts the run once the gates open.
	/// </summary>
	private void jihe()
	{
		this.jihecount = 0;
		this.jihenum = 0;
		// Setting isbattlebegin here, before the scene callback, halts the board-phase work in
		// Update while the heroes move into the row.
		this.isbattlebegin = true;
		List<Hero> list = new List<Hero>();
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
		{
			if (keyValuePair.Value.id > 2)
			{
				list.Add(keyValuePair.Value);
			}
			else
			{
				Destroy(keyValuePair.Value.gameObject);
			}
		}
		this.heromaps.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			Hero hero = list[i];
			hero.stopRun();
			// Each moveTo completion bumps jihenum. Hero i goes to x -70i, so the third hero (i =
			// 2) stands at -140.
			hero.moveTo(new Vector3(-(i * 70), -20f, 0f), delegate()
			{
				this.jihenum++;
			}, 1f);
			this.jihecount++;
			hero.index = i;
			this.heromaps.Add(i, hero);
			if (i == 0)
			{
				this.fristHero = hero;
			}
		}
	}

	public void Clear()
	{
		this.monstergold = new AntiCrackNum();
		this.fristHero = null;
		this.isBattleEnd = false;
		this.isbattlebegin = false;
		this.isbattlestartrun = false;
		this.herospos.Clear();
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
		{
			Hero hero = keyValuePair.Value;
			hero.setId(0);
			Destroy(hero.gameObject);
		}
		this.heromaps.Clear();
		if (this.fristMonster != null)
		{
			Destroy(this.fristMonster.gameObject);
			this.fristMonster = null;
		}
		this.sceneLogic.initshu();
		this.listBattleSkip.Clear();
		// Besides destroying the objects, Clear returns mid to 1 and empties the skip queue, so
		// the next battle starts from the first monster.
		this.mid = 1;
		this.isBattleEnd = false;
	}

	public void addBattleSkip(List<List<int>> listmerges, List<List<int>> listnews, List<List<int>> listswitch)
	{
		BattleSkip battleSkip = new BattleSkip(listmerges, listnews, listswitch);
		battleSkip.newbattle = this;
		this.listBattleSkip.Add(battleSkip);
	}

	public int getMonsterGold()
	{
		return this.monstergold.getValue();
	}

	public void addMonsterGold(int value)
	{
		this.monstergold.addValue(value);
	}

	public void skip()
	{
		this.startSkip();
	}

	private void startSkip()
	{
		if (this.fristMonster == null)
		{
			return;
		}
		this.isskip = true;
		// The loop ends only once AttackSkip's effects empty heromaps or set isBattleEnd through
		// nextMonster. fristHero and fristMonster are read again on each pass, so removeHero and
		// removeMonster keep them current.
		while (this.heromaps.Count > 0 && !this.isBattleEnd)
		{
			this.fristHero.AttackSkip(this.fristMonster);
		}
		this.isbattlebegin = false;
		PageGameOver pageGameOver = PageManage.startPage(Prefabs.PageGameOver) as PageGameOver;
		pageGameOver.setMainGame(this.maingame);
	}

	private void liudalogic()
	{
		this.liudanum++;
		if (this.liudanum % this.liudacount == 0)
		{
			foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
			{
				// Every liudacount frames, each hero with an id above 2 wanders when its
				// getRandomFloat() draw is at most 0.1.
				if (keyValuePair.Value.id > 2 && Tools.getRandomFloat() <= 0.1f)
				{
					keyValuePair.Value.randomMovePos();
				}
			}
		}
	}

	public void ADHerosAni()
	{
		this.herospos.Clear();
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
		{
			if (keyValuePair.Value.id > 2)
			{
				float localx = Tool.getRandomInt(150, 400);
				float localy = Tool.getRandomInt(-50, 0);
				// The random x keeps the hero on its side: a hero at x -30 that draws 200 moves to
				// x -200.
				if (keyValuePair.Value.transform.localPosition.x < 0f)
				{
					localx *= -1f;
				}
				keyValuePair.Value.moveTo(new Vector3(localx, localy, 1f), null);
			}
		}
	}

	private void testprint()
	{
		string text = string.Empty;
		int count = 0;
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
		{
			count++;
			text += "|" + keyValuePair.Value.id + ((count % 4 != 0) ? string.Empty : "\n");
		}
	}

	private void logicTip()
	{
		this.tipnum++;
		// Every tipcount frames, one random hero with an id above 3 shows a random tip; with no
		// such hero, nothing happens.
		if (this.tipnum % this.tipcount == 0)
		{
			Hero randomHero = this.getRandomHero();
			if (randomHero != null)
			{
				randomHero.setText(Lan.getRandomHeroTip());
			}
		}
	}

	private Hero getRandomHero()
	{
		List<Hero> list = new List<Hero>();
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heromaps)
		{
			if (keyValuePair.Value.id > 3)
			{
				list.Add(keyValuePair.Value);
			}
		}
		if (list.Count > 0)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}
		return null;
	}

	public void setPause(bool ispause)
	{
		this.isPause = ispause;
	}

	/// <summary>
	/// Replays one board move on the heroes: merges first, then moves, then new cells, and finishes
	/// with endcallback. Entries are int pairs: [from, to] for merges and moves, and [index, id]
	/// for spawns.
	/// </summary>
	public class BattleSkip
	{
		public NewBattle newbattle;

		public PageCallBack endcallback;

		private List<List<int>> listmerges = new List<List<int>>();

		private List<List<int>> listnews = new List<List<int>>();

		private List<List<int>> listswtichs = new List<List<int>>();

		private int anicount;

		private int aninum;

		public BattleSkip(List<List<int>> listmerges, List<List<int>> listnews, List<List<int>> listswtichs)
		{
			this.listmerges = listmerges;
			this.listnews = listnews;
			this.listswtichs = listswtichs;
		}

		public void begin()
		{
			for (int i = 0; i < this.listmerges.Count; i++)
			{
				List<int> list = this.listmerges[i];
				Hero hero = this.newbattle.heromaps[list[0]];
				Hero hero2 = this.newbattle.heromaps[list[1]];
				// Ids 1 and 2 combine into 3, and AddHero reapplies that id to give the merged
				// hero a random position and smoke. Any other pair raises the target by one, so
				// two id-4 heroes make one id-5 hero.
				if (hero.id + hero2.id == 3)
				{
					hero.setId(0);
					hero2.setId(3);
					hero2.startSmokeAni();
					this.newbattle.AddHero(hero2.index, hero2.id);
				}
				else
				{
					this.aninum++;
					hero.setId(0);
					hero2.setId(hero2.id + 1);
					hero2.startSmokeAni();
				}
			}
			this.swicthoper();
		}

		private void swicthoper()
		{
			for (int i = 0; i < this.listswtichs.Count; i++)
			{
				List<int> list = this.listswtichs[i];
				int from = list[0];
				int to = list[1];
				// The target's new id is the sum, which equals the source's id when the target is
				// empty. The target's position is kept if it is occupied; otherwise the source's
				// is taken. For example, a source of id 4 at (30, -10) moving onto an empty target
				// gives the target id 4 at (30, -10).
				int id = this.newbattle.heromaps[from].id + this.newbattle.heromaps[to].id;
				Vector3 localPosition = Vector3.zero;
				if (this.newbattle.heromaps[to].id > 0)
				{
					localPosition = this.newbattle.heromaps[to].transform.localPosition;
				}
				else
				{
					localPosition = this.newbattle.heromaps[from].transform.localPosition;
				}
				this.newbattle.heromaps[from].setId(0);
				this.newbattle.heromaps[to].setId(id);
				this.newbattle.heromaps[to].transform.localPosition = localPosition;
			}
			for (int j = 0; j < this.listnews.Count; j++)
			{
				List<int> spawn = this.listnews[j];
				this.newbattle.AddHero(spawn[0], spawn[1]);
			}
			if (this.endcallback != null)
			{
				this.endcallback();
			}
		}

		private Vector3 getMid(Vector3 v1, Vector3 v2)
		{
			return new Vector3((v1.x + v2.x) / 2f, (v1.y + v2.y) / 2f);
		}

		public void logic()
		{
			if (this.anicount > 0 && this.aninum >= this.anicount)
			{
				this.anicount = 0;
				this.aninum = 0;
				this.swicthoper();
			}
		}
	}
}
