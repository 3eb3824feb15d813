using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The board: 16 cells, the next tile, the back items, the five skills and the battle above it.
/// Every swipe moves each tile at most one step and is replayed on the heroes by NewBattle.
/// </summary>
public class MainGame : MonoBehaviour {
	public CellObj[][] cellobjs;
	public CellObj selectcell1;
	public CellObj selectcell2;
	public int maxHeroValue;
	public int maxMonsterId;
	public Advertisement adver;
	NewBattle newbattle;
	public bool isPlayerAD;

	GameObject cellsroot;
	UILabel labscore;
	UISprite nextimg;
	GameObject btnback;
	UILabel labbacknum;
	GameObject btnmoveon;
	GameObject btnskip;
	GameObject btnoption;
	GameObject skillsroot;
	GameObject[] skillsuos = new GameObject[5];
	UILabel[] skillnumlabs = new UILabel[5];

	// The bag of coming tiles, the tile shown as next, and the skill counters (swipes left).
	List<int> bag = new List<int>();
	int nextnum;
	List<AntiCrackNum> skillnums = new List<AntiCrackNum>();

	// The last swipes, oldest first: board, bag, next tile, OperaType and its [from,to] moves.
	List<int[][]> oldList = new List<int[][]>();
	List<int[]> oldNextLists = new List<int[]>();
	List<int> oldNextNumLists = new List<int>();
	List<int> oldListType = new List<int>();
	List<int[][]> oldMoveList = new List<int[][]>();
	const int oldcount = 10;

	bool isplay;
	bool isbattle;
	bool isskip;
	bool ishold;
	SkillType curskill = SkillType.none;
	bool isskillbusy;
	int removenum;

	bool isguide;
	int guideindex;

	bool isdown;
	Vector3 downpos;
	const float swipedis = 50;

	void Awake ()
	{
		cellsroot = transform.Find ("cells").gameObject;
		labscore = transform.Find ("labscore").GetComponent<UILabel> ();
		nextimg = transform.Find ("next").GetComponent<UISprite> ();
		btnback = transform.Find ("btnback").gameObject;
		labbacknum = transform.Find ("btnback/num").GetComponent<UILabel> ();
		btnmoveon = transform.Find ("btnmoveon").gameObject;
		btnskip = transform.Find ("btnskip").gameObject;
		btnoption = transform.Find ("btnoption").gameObject;
		skillsroot = transform.Find ("skills").gameObject;

		initCells ();
		initSkillBtns ();

		newbattle = NGUITools.AddChild (gameObject, Prefabs.getPreObj (Prefabs.battleMap)).GetComponent<NewBattle> ();
		newbattle.maingame = this;
		newbattle.transform.localPosition = new Vector3 (0, 330, 0);

		adver = NGUITools.AddChild (gameObject, Prefabs.getPreObj (Prefabs.Advertisement)).GetComponent<Advertisement> ();
		adver.maingame = this;
		adver.newbattle = newbattle;
		adver.gameObject.SetActive (false);

		UIEventListener.Get (btnback).onClick = delegate(GameObject go) {
			goBack ();
		};
		UIEventListener.Get (btnmoveon).onClick = delegate(GameObject go) {
			startMoveOn ();
		};
		UIEventListener.Get (btnskip).onClick = delegate(GameObject go) {
			SoundPlayer.getInstance ().playBtnSound ();
			isskip = true;
			btnskip.SetActive (false);
			newbattle.skip ();
		};
		UIEventListener.Get (btnoption).onClick = delegate(GameObject go) {
			SoundPlayer.getInstance ().playBtnSound ();
			PageOption option = PageManage.startPage (Prefabs.PageOption) as PageOption;
			option.maingame = this;
			option.settype (1);
		};
		EventUtil.Instance.ChangeBackItemEvent += refreBackNum;

		// Nothing shows before the first Play.
		setBoardView (false);
	}

	/// <summary>
	/// 16 cells over 16 backgrounds, 150 apart; cellobjs[i][j] is row i from the top, column j
	/// from the left, index i*4+j.
	/// </summary>
	void initCells ()
	{
		cellsroot.transform.localPosition = new Vector3 (0, -260, 0);
		cellobjs = new CellObj[4][];
		for (int i = 0; i < 4; i++) {
			cellobjs [i] = new CellObj[4];
			for (int j = 0; j < 4; j++) {
				int px = -225 + j * 150;
				int py = 225 - i * 150;
				GameObject bg = NGUITools.AddChild (cellsroot, Prefabs.getPreObj (Prefabs.precellbg));
				bg.name = "cellbg" + (i * 4 + j);
				bg.transform.localPosition = new Vector3 (px, py, 0);
				bg.GetComponent<UISprite> ().depth = DepManage.bgdep;

				CellObj cell = NGUITools.AddChild (cellsroot, Prefabs.getPreObj (Prefabs.precellobj)).GetComponent<CellObj> ();
				cell.name = "cell" + (i * 4 + j);
				cell.mainGame = this;
				cell.x = j;
				cell.y = i;
				cell.index = i * 4 + j;
				cell.setlocalxy (px, py);
				cell.transform.localPosition = new Vector3 (px, py, 0);
				cell.setdep (DepManage.celldep);
				cell.setValue (0);
				cellobjs [i] [j] = cell;
			}
		}
	}

	/// <summary>
	/// Skill buttons "skill1".."skill5" for skill ids 0 to 4.
	/// </summary>
	void initSkillBtns ()
	{
		for (int i = 0; i < 5; i++) {
			GameObject btn = NGUITools.AddChild (skillsroot, Prefabs.getPreObj (Prefabs.BtnSkill));
			btn.name = "skill" + (i + 1);
			btn.transform.localPosition = new Vector3 (-240 + i * 120, -620, 0);
			btn.transform.Find ("img").GetComponent<UISprite> ().spriteName = "skill" + (i + 1);
			UISprite suo = btn.transform.Find ("suo").GetComponent<UISprite> ();
			suo.spriteName = "skillsuo";
			skillsuos [i] = suo.gameObject;
			skillnumlabs [i] = btn.transform.Find ("num").GetComponent<UILabel> ();
			int skillid = i;
			UIEventListener.Get (btn).onClick = delegate(GameObject go) {
				startSkill (skillid);
			};
		}
	}

	void Update ()
	{
		if (isbattle) {
			// The skip button is only there while the battle still has heroes and no page is over it.
			btnskip.SetActive (!isskip && newbattle.heromaps.Count > 0 && !PageManage.isPageOpen ());
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			isdown = true;
			downpos = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp (0) && isdown) {
			isdown = false;
			if (!canOpera () || curskill != SkillType.none) {
				return;
			}
			Vector3 dis = Input.mousePosition - downpos;
			if (Mathf.Abs (dis.x) >= Mathf.Abs (dis.y)) {
				if (dis.x > swipedis) {
					startOpera (OperaType.right);
				} else if (dis.x < -swipedis) {
					startOpera (OperaType.left);
				}
			} else {
				if (dis.y > swipedis) {
					startOpera (OperaType.up);
				} else if (dis.y < -swipedis) {
					startOpera (OperaType.down);
				}
			}
		}
	}

	bool canOpera ()
	{
		return isplay && !isbattle && !ishold && !PageManage.isPageOpen ();
	}

	void setBoardView (bool isview)
	{
		labscore.gameObject.SetActive (isview);
		nextimg.gameObject.SetActive (isview);
		btnback.SetActive (isview);
		btnoption.SetActive (isview);
		skillsroot.SetActive (isview);
		cellsroot.SetActive (isview);
		newbattle.gameObject.SetActive (isview);
		btnmoveon.SetActive (false);
		btnskip.SetActive (false);
	}

	/// <summary>
	/// Resumes the saved game, or starts a new one when there is none.
	/// </summary>
	public void reStart ()
	{
		initGame ();
		GameData gameData = LocalDataPrefs.gameData;
		if (gameData.progress.isenable) {
			resumeGame (gameData.progress);
		} else {
			newGame ();
		}
		startPlay ();
	}

	/// <summary>
	/// A new game that shows the guide steps, one more after each swipe.
	/// </summary>
	public void startGuide ()
	{
		initGame ();
		newGame ();
		startPlay ();
		isguide = true;
		guideindex = 0;
		PageManage.showMessage (Lan.guidetip [0], null);
	}

	/// <summary>
	/// Stops play and hides the board; the saved progress stays, so the next Play resumes it.
	/// </summary>
	public void endgame ()
	{
		cancelSkill ();
		isplay = false;
		isbattle = false;
		isguide = false;
		newbattle.Clear ();
		adver.setGameOverView (true);
		setBoardView (false);
		MusicPlayer.getInstance ().playerGameing ();
	}

	void initGame ()
	{
		setBoardView (true);
		isbattle = false;
		ishold = false;
		isguide = false;
		isdown = false;
		curskill = SkillType.none;
		isskillbusy = false;
		selectcell1 = null;
		selectcell2 = null;
		maxMonsterId = 0;
		adver.setGameOverView (true);
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				CellObj cell = cellobjs [i] [j];
				cell.setGray (false);
				cell.stopDouDong ();
				cell.resetpos ();
				cell.setdep (DepManage.celldep);
			}
		}
	}

	void newGame ()
	{
		bag = new List<int> ();
		oldList = new List<int[][]> ();
		oldNextLists = new List<int[]> ();
		oldNextNumLists = new List<int> ();
		oldListType = new List<int> ();
		oldMoveList = new List<int[][]> ();
		skillnums = new List<AntiCrackNum> ();
		for (int i = 0; i < 5; i++) {
			skillnums.Add (new AntiCrackNum (0));
		}
		isPlayerAD = false;

		// Nine tiles from the bag on nine random cells.
		List<int> indexs = new List<int> ();
		for (int i = 0; i < 16; i++) {
			indexs.Add (i);
		}
		int[] values = new int[16];
		for (int n = 0; n < 9; n++) {
			int k = Tool.getRandomInt (0, indexs.Count);
			values [indexs [k]] = getBagNum ();
			indexs.RemoveAt (k);
		}
		setValues (values);
		nextnum = getBagNum ();

		// Skill 6 gives one back item a level at each new game.
		GameData gameData = LocalDataPrefs.gameData;
		int backlv = gameData.getSkillLv (6);
		if (backlv > 0) {
			gameData.addBackItemNum (new AntiCrackNum (backlv));
			EventUtil.Instance.RefreBackItem ();
		}
		saveProgress ();
	}

	void resumeGame (Progress progress)
	{
		List<int> datas = progress.getCellDatas ();
		int[] values = new int[16];
		for (int i = 0; i < 16 && i < datas.Count; i++) {
			values [i] = datas [i];
		}
		setValues (values);
		skillnums = new List<AntiCrackNum> ();
		for (int i = 0; i < 5; i++) {
			if (i < progress.skillNums.Count) {
				skillnums.Add (new AntiCrackNum (progress.skillNums [i].getValue ()));
			} else {
				skillnums.Add (new AntiCrackNum (0));
			}
		}
		bag = new List<int> (progress.savecells);
		nextnum = progress.nextnum;
		if (nextnum <= 0) {
			nextnum = getBagNum ();
		}
		oldList = new List<int[][]> (progress.oldList);
		oldNextLists = new List<int[]> (progress.oldNextLists);
		oldNextNumLists = new List<int> (progress.oldNextNumLists);
		oldListType = new List<int> (progress.oldListType);
		oldMoveList = new List<int[][]> (progress.oldMoveList);
		isPlayerAD = progress.isPlayerAD;
	}

	void startPlay ()
	{
		newbattle.Clear ();
		newbattle.InitHeros (cellobjs);
		MusicPlayer.getInstance ().playerGameing ();
		isplay = true;
		refreView ();
		refreMoveOn ();
	}

	/// <summary>
	/// The next value from a bag of four 1s, four 2s and four 3s, shuffled and refilled when empty.
	/// </summary>
	int getBagNum ()
	{
		if (bag.Count == 0) {
			for (int v = 1; v <= 3; v++) {
				for (int n = 0; n < 4; n++) {
					bag.Add (v);
				}
			}
			for (int i = bag.Count - 1; i > 0; i--) {
				int k = Tool.getRandomInt (0, i + 1);
				int t = bag [i];
				bag [i] = bag [k];
				bag [k] = t;
			}
		}
		int num = bag [0];
		bag.RemoveAt (0);
		return num;
	}

	CellObj getCell (int index)
	{
		return cellobjs [index / 4] [index % 4];
	}

	int[] getValues ()
	{
		int[] values = new int[16];
		for (int i = 0; i < 16; i++) {
			values [i] = getCell (i).value;
		}
		return values;
	}

	void setValues (int[] values)
	{
		for (int i = 0; i < 16; i++) {
			getCell (i).setValue (values [i]);
		}
		refreMaxValue ();
	}

	void refreMaxValue ()
	{
		maxHeroValue = 0;
		for (int i = 0; i < 16; i++) {
			if (getCell (i).value > maxHeroValue) {
				maxHeroValue = getCell (i).value;
			}
		}
	}

	/// <summary>
	/// The four cell indices of line n, starting at the wall the tiles move to.
	/// </summary>
	int[] getLine (OperaType type, int n)
	{
		int[] line = new int[4];
		for (int k = 0; k < 4; k++) {
			if (type == OperaType.left) {
				line [k] = n * 4 + k;
			} else if (type == OperaType.right) {
				line [k] = n * 4 + 3 - k;
			} else if (type == OperaType.up) {
				line [k] = k * 4 + n;
			} else {
				line [k] = (3 - k) * 4 + n;
			}
		}
		return line;
	}

	/// <summary>
	/// 1 and 2 make 3; two equal tiles of 3 or more make their double.
	/// </summary>
	bool canMerge (int a, int b)
	{
		if (a + b == 3 && a * b == 2) {
			return true;
		}
		return a == b && a >= 3;
	}

	bool canMoveAny ()
	{
		int[] values = getValues ();
		for (int t = 0; t < 4; t++) {
			for (int n = 0; n < 4; n++) {
				int[] line = getLine ((OperaType)t, n);
				for (int k = 1; k < 4; k++) {
					int a = values [line [k - 1]];
					int b = values [line [k]];
					if (b != 0 && (a == 0 || canMerge (a, b))) {
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// One swipe: each tile moves one step into an empty cell or merges; a merged cell takes no
	/// more in this swipe. The next tile enters at the far end of one moved line.
	/// </summary>
	void startOpera (OperaType type)
	{
		int[] oldvalues = getValues ();
		int[] values = getValues ();
		bool[] merged = new bool[16];
		List<List<int>> listmerges = new List<List<int>> ();
		List<List<int>> listmoves = new List<List<int>> ();
		List<List<int>> listnews = new List<List<int>> ();
		List<int> movelines = new List<int> ();
		for (int n = 0; n < 4; n++) {
			int[] line = getLine (type, n);
			bool ismove = false;
			for (int k = 1; k < 4; k++) {
				int a = line [k - 1];
				int b = line [k];
				if (values [b] == 0) {
					continue;
				}
				if (values [a] == 0) {
					values [a] = values [b];
					values [b] = 0;
					listmoves.Add (new List<int>{ b, a });
					ismove = true;
				} else if (!merged [a] && canMerge (values [a], values [b])) {
					values [a] = values [a] + values [b];
					values [b] = 0;
					merged [a] = true;
					listmerges.Add (new List<int>{ b, a });
					ismove = true;
				}
			}
			if (ismove) {
				movelines.Add (n);
			}
		}
		if (movelines.Count == 0) {
			SoundPlayer.getInstance ().playNoMove ();
			return;
		}

		addOld (oldvalues, type, listmerges, listmoves);

		int[] newline = getLine (type, movelines [Tool.getRandomInt (0, movelines.Count)]);
		int newindex = newline [3];
		values [newindex] = nextnum;
		setValues (values);
		listnews.Add (new List<int>{ newindex, getCell (newindex).getId () });
		nextnum = getBagNum ();

		for (int i = 0; i < 16; i++) {
			if (merged [i]) {
				getCell (i).startJumpAni ();
			}
		}
		if (listmerges.Count > 0) {
			SoundPlayer.getInstance ().playAdd ();
		} else {
			SoundPlayer.getInstance ().playMove ();
		}
		newbattle.addBattleSkip (listmerges, listnews, listmoves);

		subSkillNum ();
		refreView ();
		saveProgress ();
		afterOpera (true);
	}

	/// <summary>
	/// Keeps the board, bag, next tile, direction and [from,to] moves (merges first) of the last
	/// swipes.
	/// </summary>
	void addOld (int[] values, OperaType type, List<List<int>> listmerges, List<List<int>> listmoves)
	{
		int[][] board = new int[4][];
		for (int i = 0; i < 4; i++) {
			board [i] = new int[4];
			for (int j = 0; j < 4; j++) {
				board [i] [j] = values [i * 4 + j];
			}
		}
		List<int[]> moves = new List<int[]> ();
		foreach (List<int> m in listmerges) {
			moves.Add (m.ToArray ());
		}
		foreach (List<int> m in listmoves) {
			moves.Add (m.ToArray ());
		}
		oldList.Add (board);
		oldNextLists.Add (bag.ToArray ());
		oldNextNumLists.Add (nextnum);
		oldListType.Add ((int)type);
		oldMoveList.Add (moves.ToArray ());
		while (oldList.Count > oldcount) {
			oldList.RemoveAt (0);
			oldNextLists.RemoveAt (0);
			oldNextNumLists.RemoveAt (0);
			oldListType.RemoveAt (0);
			oldMoveList.RemoveAt (0);
		}
	}

	/// <summary>
	/// After a swipe or a skill: the move-on button shows when no swipe is left, and a new best
	/// tile opens its unlock page (play waits for it); after a swipe the guide goes on.
	/// </summary>
	void afterOpera (bool isswipe)
	{
		refreMoveOn ();
		checkBackGuide ();
		int maxcell = LocalDataPrefs.getMaxCellid ();
		if (maxHeroValue >= 3 && maxHeroValue > maxcell) {
			LocalDataPrefs.SaveMaxCellId (maxHeroValue);
			UmengTools.SetMaxValue (maxHeroValue);
			SoundPlayer.getInstance ().playerHeroSound (getMaxHeroId ());
			ishold = true;
			PageUnlockTip tip = PageManage.startPage (Prefabs.PageUnlockTip) as PageUnlockTip;
			tip.setRole (maxHeroValue);
			tip.setBack (delegate() {
				ishold = false;
				if (isswipe) {
					nextGuide ();
				}
			});
			return;
		}
		if (isswipe) {
			nextGuide ();
		}
	}

	void nextGuide ()
	{
		if (!isguide) {
			return;
		}
		guideindex++;
		if (guideindex >= 5) {
			isguide = false;
		}
		PageManage.showMessage (Lan.guidetip [guideindex], null);
	}

	/// <summary>
	/// With no swipe left the move-on button shows, and the ad offer if this game has not used it.
	/// </summary>
	void refreMoveOn ()
	{
		if (canMoveAny ()) {
			if (btnmoveon.activeSelf) {
				btnmoveon.SetActive (false);
				adver.setGameOverView (true);
			}
			return;
		}
		if (btnmoveon.activeSelf) {
			return;
		}
		SoundPlayer.getInstance ().playReadyMoveon ();
		btnmoveon.SetActive (true);
		if (!LocalDataPrefs.isMoveOnGuide ()) {
			GameTipManage.ShowTips (Lan.common [3] [0]);
			LocalDataPrefs.saveMoveOnGuide ();
		}
		if (!isPlayerAD && AdmobUitl.Instance.getADType () != -1) {
			adver.setGameOverView (false);
		}
	}

	void startMoveOn ()
	{
		if (!canOpera () || curskill != SkillType.none) {
			return;
		}
		adver.setGameOverView (true);
		btnmoveon.SetActive (false);
		SoundPlayer.getInstance ().playMoveon ();
		isbattle = true;
		isskip = false;
		btnskip.SetActive (true);
		newbattle.begin ();
	}

	/// <summary>
	/// Takes back the last swipe for one back item.
	/// </summary>
	void goBack ()
	{
		if (!canOpera () || curskill != SkillType.none) {
			return;
		}
		if (LocalDataPrefs.BackItemNum <= 0 || oldList.Count == 0) {
			SoundPlayer.getInstance ().playNoMove ();
			return;
		}
		int last = oldList.Count - 1;
		int[][] board = oldList [last];
		int[] values = new int[16];
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				values [i * 4 + j] = board [i] [j];
			}
		}
		bag = new List<int> (oldNextLists [last]);
		nextnum = oldNextNumLists [last];
		oldList.RemoveAt (last);
		oldNextLists.RemoveAt (last);
		oldNextNumLists.RemoveAt (last);
		oldListType.RemoveAt (last);
		oldMoveList.RemoveAt (last);
		setValues (values);
		newbattle.refreHeros (cellobjs);
		LocalDataPrefs.gameData.USEBackItemNnm ();
		EventUtil.Instance.RefreBackItem ();
		SoundPlayer.getInstance ().playBack ();
		refreView ();
		saveProgress ();
		refreMoveOn ();
	}

	void refreBackNum ()
	{
		labbacknum.text = LocalDataPrefs.BackItemNum.ToString ();
		checkBackGuide ();
	}

	/// <summary>
	/// The first time a back item can be used, a tip tells of it.
	/// </summary>
	void checkBackGuide ()
	{
		if (isplay && LocalDataPrefs.BackItemNum > 0 && oldList.Count > 0 && !LocalDataPrefs.isBackGuide ()) {
			GameTipManage.ShowTips (Lan.common [5] [0]);
			LocalDataPrefs.saveBackGuide ();
		}
	}

	void refreView ()
	{
		labscore.text = getSumScore ().ToString ();
		nextimg.spriteName = nextnum.ToString ();
		labbacknum.text = LocalDataPrefs.BackItemNum.ToString ();
		refreSkillBtns ();
	}

	/// <summary>
	/// A skill without a level shows the lock; one counting down shows the swipes left.
	/// </summary>
	void refreSkillBtns ()
	{
		for (int i = 0; i < 5; i++) {
			int lv = LocalDataPrefs.gameData.getSkillLv (i);
			int num = skillnums [i].getValue ();
			skillsuos [i].SetActive (lv <= 0);
			if (lv > 0 && num > 0) {
				skillnumlabs [i].text = num.ToString ();
			} else {
				skillnumlabs [i].text = string.Empty;
			}
		}
	}

	void subSkillNum ()
	{
		for (int i = 0; i < 5; i++) {
			if (skillnums [i].getValue () > 0) {
				skillnums [i].addValue (-1);
				if (skillnums [i].getValue () == 0) {
					SoundPlayer.getInstance ().playSkillFinish ();
				}
			}
		}
	}

	public void saveProgress ()
	{
		List<int> nextlists = new List<int> ();
		nextlists.Add (nextnum);
		LocalDataPrefs.gameData.SaveProgress (cellobjs, skillnums, bag, nextlists, nextnum,
			oldList, oldNextLists, oldNextNumLists, oldListType, oldMoveList, isPlayerAD);
	}

	/// <summary>
	/// Skill id i is EnumUnit.getSkillType(i + 1). A second tap on a waiting skill cancels it.
	/// </summary>
	void startSkill (int skillid)
	{
		SkillType type = EnumUnit.getSkillType (skillid + 1);
		if (curskill != SkillType.none) {
			if (curskill == type && !isskillbusy) {
				cancelSkill ();
			}
			return;
		}
		if (!canOpera ()) {
			return;
		}
		if (LocalDataPrefs.gameData.getSkillLv (skillid) <= 0 || skillnums [skillid].getValue () > 0) {
			SoundPlayer.getInstance ().playNoMove ();
			return;
		}
		SoundPlayer.getInstance ().playBtnSound ();
		if (type == SkillType.skill1 || type == SkillType.skill2 || type == SkillType.skill3) {
			curskill = type;
			isskillbusy = false;
			selectcell1 = null;
			selectcell2 = null;
			for (int i = 0; i < 16; i++) {
				CellObj cell = getCell (i);
				cell.setSkillState (type);
				if (type == SkillType.skill3 && cell.value == 0) {
					cell.setButtionView (false);
				}
				if (cell.value != 0 && (type != SkillType.skill3 || cell.value < maxHeroValue)) {
					cell.startDouDong ();
				}
			}
		} else if (type == SkillType.skill4) {
			// Every 1 and 2 goes; the skill ends when the last one is gone.
			removenum = 0;
			for (int i = 0; i < 16; i++) {
				if (getCell (i).value == 1 || getCell (i).value == 2) {
					removenum++;
				}
			}
			if (removenum == 0) {
				SoundPlayer.getInstance ().playNoMove ();
				return;
			}
			curskill = type;
			isskillbusy = true;
			SoundPlayer.getInstance ().playSkill (type);
			for (int i = 0; i < 16; i++) {
				CellObj cell = getCell (i);
				if (cell.value == 1 || cell.value == 2) {
					cell.removeback = delegate() {
						removenum--;
						if (removenum == 0) {
							endSkill (SkillType.skill4);
						}
					};
					cell.startRemove ();
				}
			}
		} else if (type == SkillType.skill5) {
			// The values sorted from the largest at the top-left.
			curskill = type;
			isskillbusy = true;
			SoundPlayer.getInstance ().playSkill (type);
			List<int> values = new List<int> (getValues ());
			values.Sort (delegate(int a, int b) {
				return b.CompareTo (a);
			});
			setValues (values.ToArray ());
			endSkill (type);
		}
	}

	void cancelSkill ()
	{
		if (curskill == SkillType.none) {
			return;
		}
		for (int i = 0; i < 16; i++) {
			getCell (i).setSkillState (SkillType.none);
		}
		stopdoudong ();
		if (selectcell1 != null) {
			selectcell1.resetpos ();
			selectcell1.resetdep ();
		}
		selectcell1 = null;
		selectcell2 = null;
		curskill = SkillType.none;
		isskillbusy = false;
	}

	/// <summary>
	/// The skill is done: its counter starts, the heroes follow the board and the game is saved.
	/// </summary>
	public void endSkill (SkillType type)
	{
		int skillid = (int)type - 1;
		int lv = LocalDataPrefs.gameData.getSkillLv (skillid);
		skillnums [skillid] = new AntiCrackNum (Statics.SkillSkipCount.getValue () - (lv - 1) * Statics.SkillSubCount.getValue ());
		for (int i = 0; i < 16; i++) {
			getCell (i).setSkillState (SkillType.none);
		}
		stopdoudong ();
		selectcell1 = null;
		selectcell2 = null;
		curskill = SkillType.none;
		isskillbusy = false;
		refreMaxValue ();
		newbattle.refreHeros (cellobjs);
		refreView ();
		saveProgress ();
		afterOpera (false);
	}

	/// <summary>
	/// Hides every cell's button once a cell acts; the skill can no longer be cancelled.
	/// </summary>
	public void cancelAllCellBtn ()
	{
		isskillbusy = true;
		for (int i = 0; i < 16; i++) {
			getCell (i).setButtionView (false);
		}
	}

	public void stopdoudong ()
	{
		for (int i = 0; i < 16; i++) {
			getCell (i).stopDouDong ();
		}
	}

	/// <summary>
	/// selectcell1 and selectcell2 slide into each other's place, then swap values and go back.
	/// </summary>
	public void beginSwitchAni (PageCallBack callback)
	{
		cancelAllCellBtn ();
		stopdoudong ();
		CellObj cell1 = selectcell1;
		CellObj cell2 = selectcell2;
		int endnum = 0;
		PageCallBack onend = delegate() {
			endnum++;
			if (endnum < 2) {
				return;
			}
			int v = cell1.value;
			cell1.setValue (cell2.value);
			cell2.setValue (v);
			cell1.resetpos ();
			cell2.resetpos ();
			cell1.resetdep ();
			cell2.resetdep ();
			if (callback != null) {
				callback ();
			}
		};
		TweenPosition tp1 = TweenPosition.Begin (cell1.gameObject, 0.3f, new Vector3 (cell2.localx, cell2.localy, 0));
		tp1.SetOnFinished (delegate() {
			tp1.RemoveOnFinished ();
			onend ();
		});
		TweenPosition tp2 = TweenPosition.Begin (cell2.gameObject, 0.3f, new Vector3 (cell1.localx, cell1.localy, 0));
		tp2.SetOnFinished (delegate() {
			tp2.RemoveOnFinished ();
			onend ();
		});
	}

	public int getSumScore ()
	{
		int score = 0;
		for (int i = 0; i < 16; i++) {
			if (getCell (i).value != 0) {
				score += getCell (i).getScore ();
			}
		}
		return score;
	}

	public int getSumGold ()
	{
		int gold = 0;
		for (int i = 0; i < 16; i++) {
			gold += getCell (i).getGold ();
		}
		return gold;
	}

	public int getMonsterGold ()
	{
		return newbattle.getMonsterGold ();
	}

	public int getMaxHeroId ()
	{
		int maxid = 0;
		for (int i = 0; i < 16; i++) {
			if (getCell (i).getId () > maxid) {
				maxid = getCell (i).getId ();
			}
		}
		return maxid;
	}

	public int getMaxMonsterId ()
	{
		return maxMonsterId;
	}
}
