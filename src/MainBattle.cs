/*
 * Turns board cells into up to seven heroes and runs them against a series of monsters. Cell
 * values are bucketed into slots 1 to 7, the highest-value cell per slot is kept, and each slot
 * either spawns a Hero or raises an existing hero's id. After begin, the scene's startBattle
 * callback enables FixedUpdate, which scrolls the scene, moves the monster and latches isAttackEnd
 * once the monster is within 50 units of the front hero. The run stops when heronums is empty or
 * when isBattleEnd is set, either by IsBattleEnd or by nextMonster going past monster 13.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainBattle : MonoBehaviour
{
	/// <summary>
	/// Keyed by slot 1 to 7. A slot holds at most one Hero, so a later cell in the same range
	/// upgrades that hero instead of adding another.
	/// </summary>
	private Dictionary<int, Hero> heronums = new Dictionary<int, Hero>();
	private List<Hero> listhero = new List<Hero>();
	private SceneLogic sceneLogic;
	private GameObject roleroot;
	private GameObject monsterroot;
	private GameObject hpaniroot;
	/// <summary>
	/// The hero whose position BattleLogic measures against the monster. AddHero sets it to the
	/// first hero spawned and removeHero replaces it, so it is null only while heronums is empty.
	/// </summary>
	private Hero fristHero;
	private int mid;
	public Monster monster;
	public bool isPause;
	private bool isBattleEnd;
	private bool isAttackEnd;
	public MainGame mainGame;
	private bool isbegin;

	private void Awake()
	{
		this.roleroot = transform.Find("roles").gameObject;
		this.hpaniroot = transform.Find("hpani").gameObject;
		this.monsterroot = transform.Find("monster").gameObject;
		this.sceneLogic = transform.Find("Scene").GetComponent<SceneLogic>();
	}

	private void Start()
	{
		this.isPause = false;
		this.mid = 1;
		this.isBattleEnd = false;
	}

	private void FixedUpdate()
	{
		if (this.isbegin)
		{
			this.BattleLogic();
		}
	}

	public void begin()
	{
		// The isbegin flag and each hero's startRun wait for the scene's completion callback, so
		// FixedUpdate does nothing until startBattle invokes it.
		this.sceneLogic.startBattle(delegate
		{
			this.isbegin = true;
			foreach (KeyValuePair<int, Hero> keyValuePair in this.heronums)
			{
				keyValuePair.Value.startRun();
			}
		});
	}

	private void BattleLogic()
	{
		if (this.heronums.Count <= 0 || this.isBattleEnd)
		{
			print("战斗结束");
			this.isbegin = false;
		}
		else
		{
			this.sceneLogic.logicPostion();
			this.monster.movelogic();
			Vector3 monsterpos = this.monster.transform.localPosition;
			Vector3 heropos = this.fristHero.transform.localPosition;
			// isAttackEnd works as a latch: it stays set after the first approach within 50 units
			// until refreAttack clears it, which nextMonster does for each new monster.
			if (!this.isAttackEnd && Tool.getDiatanceFVecter(monsterpos, heropos) < 50f)
			{
				this.isAttackEnd = true;
			}
		}
	}

	public void IsBattleEnd()
	{
		// Only exactly one remaining hero ends the battle; with zero or with two or more heroes
		// the flag is left untouched.
		if (this.heronums.Count == 1)
		{
			this.isBattleEnd = true;
		}
	}

	public void refreAttack()
	{
		this.isAttackEnd = false;
	}

	public void setPause(bool ispause)
	{
		this.isPause = ispause;
	}

	/// <summary>
	/// Keeps, per slot id, the cell with the highest value. On a tie the cell seen first stays,
	/// because only a strictly greater value replaces it.
	/// </summary>
	private void getHeroValue(Dictionary<int, CellObj> dic, int id, CellObj cell)
	{
		CellObj cellObj = null;
		if (dic.TryGetValue(id, out cellObj))
		{
			if (cell.value > cellObj.value)
			{
				dic.Remove(id);
				dic.Add(id, cell);
			}
		}
		else
		{
			dic.Add(id, cell);
		}
	}

	public void InitHeros(CellObj[][] cellobjs)
	{
		Dictionary<int, CellObj> dictionary = new Dictionary<int, CellObj>();
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				CellObj cellObj = cellobjs[i][j];
				// Buckets: values 3 to 12 go to slot 1, 24 to 96 to slot 2, and 192 to 768 to slot
				// 3; exactly 1536, 3072, 6144 and 12288 go to slots 4 to 7. A value such as 13 or
				// 100 passes the outer test but matches no inner range and skips the else-if
				// chain, so it is dropped, as is any value of 2 or less.
				if (cellObj.value > 2 && cellObj.value <= 768)
				{
					if (cellObj.value >= 3 && cellObj.value <= 12)
					{
						this.getHeroValue(dictionary, 1, cellObj);
					}
					if (cellObj.value >= 24 && cellObj.value <= 96)
					{
						this.getHeroValue(dictionary, 2, cellObj);
					}
					if (cellObj.value >= 192 && cellObj.value <= 768)
					{
						this.getHeroValue(dictionary, 3, cellObj);
					}
				}
				else if (cellObj.value == 1536)
				{
					this.getHeroValue(dictionary, 4, cellObj);
				}
				else if (cellObj.value == 3072)
				{
					this.getHeroValue(dictionary, 5, cellObj);
				}
				else if (cellObj.value == 6144)
				{
					this.getHeroValue(dictionary, 6, cellObj);
				}
				else if (cellObj.value == 12288)
				{
					this.getHeroValue(dictionary, 7, cellObj);
				}
			}
		}
		this.AddHero(dictionary);
	}

	public void AddHero(List<CellObj> listid)
	{
		Dictionary<int, CellObj> dictionary = new Dictionary<int, CellObj>();
		for (int i = 0; i < listid.Count; i++)
		{
			CellObj cellObj = listid[i];
			if (cellObj.value > 2 && cellObj.value <= 768)
			{
				if (cellObj.value >= 3 && cellObj.value <= 12)
				{
					this.getHeroValue(dictionary, 1, cellObj);
				}
				if (cellObj.value >= 24 && cellObj.value <= 96)
				{
					this.getHeroValue(dictionary, 2, cellObj);
				}
				if (cellObj.value >= 192 && cellObj.value <= 768)
				{
					this.getHeroValue(dictionary, 3, cellObj);
				}
			}
			else if (cellObj.value == 1536)
			{
				this.getHeroValue(dictionary, 4, cellObj);
			}
			else if (cellObj.value == 3072)
			{
				this.getHeroValue(dictionary, 5, cellObj);
			}
			else if (cellObj.value == 6144)
			{
				this.getHeroValue(dictionary, 6, cellObj);
			}
			else if (cellObj.value == 12288)
			{
				this.getHeroValue(dictionary, 7, cellObj);
			}
		}
		this.AddHero(dictionary);
	}

	private void AddHero(Dictionary<int, CellObj> ids)
	{
		foreach (KeyValuePair<int, CellObj> keyValuePair in ids)
		{
			Hero hero;
			if (!this.heronums.TryGetValue(keyValuePair.Key, out hero))
			{
				// A slot seen for the first time spawns a hero under roleroot. It starts at x -500
				// and tweens to its own localx and localy over 0.5 seconds.
				Hero newhero = NGUITools.AddChild(this.roleroot, Prefabs.getPreObj(Prefabs.battleHero)).GetComponent<Hero>();
				newhero.setId(keyValuePair.Value.getId());
				newhero.initPos();
				newhero.index = keyValuePair.Key;
				this.heronums.Add(keyValuePair.Key, newhero);
				newhero.transform.localPosition = new Vector3(-500f, newhero.localy);
				TweenPosition tweenPos = TweenPosition.Begin(newhero.gameObject, 0.5f, new Vector3(newhero.localx, newhero.localy));
				tweenPos.SetOnFinished(delegate()
				{
					tweenPos.RemoveOnFinished();
				});
				if (this.fristHero == null)
				{
					this.fristHero = newhero;
				}
			}
			else if (keyValuePair.Value.getId() > hero.id)
			{
				// An existing slot only ever raises its hero's id; a lower or equal cell id leaves
				// the hero as it is.
				hero.setId(keyValuePair.Value.getId());
			}
		}
	}

	public void removeHero(int key)
	{
		this.heronums.Remove(key);
		this.fristHero = null;
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heronums)
		{
			if (this.fristHero == null)
			{
				this.fristHero = keyValuePair.Value;
			}
			else
			{
				break;
			}
		}
	}

	public void InitMonster()
	{
		this.monster = NGUITools.AddChild(this.monsterroot, Prefabs.getPreObj(Prefabs.battleMonster)).GetComponent<Monster>();
		this.monster.initMonster(this.mid);
		this.monster.localx = 600f;
		this.monster.transform.localPosition = new Vector3(this.monster.localx, this.monster.transform.localPosition.y);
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
			this.monster.localx = 600f;
			this.monster.initMonster(this.mid);
			// The same Monster object is reused: position, scale and rotation are reset to x 600,
			// unit scale and zero angles, and the attack latch is re-armed.
			this.monster.transform.localPosition = new Vector3(this.monster.localx, 0f, 0f);
			this.monster.transform.localScale = new Vector3(1f, 1f, 1f);
			this.monster.transform.localEulerAngles = Vector3.zero;
			this.refreAttack();
		}
	}

	public void Clear()
	{
		this.fristHero = null;
		this.isBattleEnd = false;
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heronums)
		{
			Destroy(keyValuePair.Value.gameObject);
		}
		this.heronums.Clear();
		if (this.monster != null)
		{
			Destroy(this.monster.gameObject);
		}
		// mid is not reset here, so a following InitMonster continues from the current monster
		// number.
		this.sceneLogic.initshu();
	}

	public int getMaxid()
	{
		return this.fristHero.id;
	}

	public void attack(List<CellObj> list)
	{
		this.AddHero(list);
	}

	public void exAttack()
	{
		int attack = 0;
		foreach (KeyValuePair<int, Hero> keyValuePair in this.heronums)
		{
			// The attack values of all heroes are summed and dealt as a single hit.
			attack += keyValuePair.Value.getAttack();
		}
		this.monster.hit(attack);
	}
}
