using UnityEngine;

/// <summary>
/// What has been unlocked so far: the heroes up to the best tile and the monsters met, with the
/// rare forms seen. Tapping a row opens its PageUnlockTip.
/// </summary>
public class PageUnlock : PageBase
{
	private GameObject page;
	private GameObject list;
	private UIButton btnback;

	/// <summary>
	/// Rows are this far apart, the first at the top.
	/// </summary>
	private const int itemh = 100;
	private int itemy;

	public override void PageAwake ()
	{
		page = transform.Find ("page").gameObject;
		list = transform.Find ("page/list").gameObject;
		btnback = transform.Find ("page/btnback").GetComponent<UIButton> ();
	}

	public override void PageStart ()
	{
		itemy = 500;
		addTitle ("heroes", "Heroes");
		// The best tile is a value (3, 6, 12...); hero id 3 is value 3, each id doubles it.
		int maxvalue = LocalDataPrefs.getMaxCellid ();
		for (int id = 3, value = 3; value <= maxvalue && id - 3 < Lan.HeroInfo.Length; id++, value *= 2) {
			int v = value;
			GameObject item = addItem (Prefabs.ItemUnlockInfo, "hero" + v, "Role" + id, Lan.HeroInfo [id - 3] [0]);
			UIEventListener.Get (item).onClick = delegate(GameObject obj) {
				SoundPlayer.getInstance ().playBtnSound ();
				PageUnlockTip tip = PageManage.startPage (Prefabs.PageUnlockTip) as PageUnlockTip;
				tip.setRole (v);
			};
		}

		addTitle ("monsters", "Monsters");
		int maxmonster = LocalDataPrefs.gameData.getMonsterMaxValue ();
		for (int mid = 1; mid <= maxmonster && mid - 1 < Lan.MonsterInfo.Length; mid++) {
			addMonster (mid, 0);
			// The rare forms 1 and 2, once one has been met.
			for (int s = 1; s <= 2; s++) {
				if (LocalDataPrefs.gameData.isSuperMonster ("monster" + mid + "_" + s)) {
					addMonster (mid, s);
				}
			}
		}

		UIEventListener.Get (btnback.gameObject).onClick = delegate(GameObject obj) {
			SoundPlayer.getInstance ().playBtnSound ();
			endAni (page);
		};
		startAni (page);
	}

	public override void PageUpate ()
	{
	}

	void addTitle (string name, string text)
	{
		GameObject item = NGUITools.AddChild (list, Prefabs.getPreObj (Prefabs.ItemUnlockTitle));
		item.name = name;
		item.transform.localPosition = new Vector3 (0, itemy, 0);
		item.GetComponentInChildren<UILabel> ().text = text;
		itemy -= itemh;
	}

	/// <summary>
	/// A row named name: the picture and the label; its root is the button.
	/// </summary>
	GameObject addItem (string path, string name, string img, string text)
	{
		GameObject item = NGUITools.AddChild (list, Prefabs.getPreObj (path));
		item.name = name;
		item.transform.localPosition = new Vector3 (0, itemy, 0);
		item.transform.Find ("img").GetComponent<UISprite> ().spriteName = img;
		item.transform.Find ("name").GetComponent<UILabel> ().text = text;
		itemy -= itemh;
		return item;
	}

	/// <summary>
	/// superid 0 is the usual form, 1 and 2 the rare ones ("monster2_1").
	/// </summary>
	void addMonster (int mid, int superid)
	{
		string name = superid > 0 ? "monster" + mid + "_" + superid : "monster" + mid;
		string text = Lan.MonsterInfo [mid - 1] [0];
		if (superid > 0) {
			text = text + " (rare " + superid + ")";
		}
		GameObject item = addItem (Prefabs.ItemMonsterInfo, name, name, text);
		UIEventListener.Get (item).onClick = delegate(GameObject obj) {
			SoundPlayer.getInstance ().playBtnSound ();
			PageUnlockTip tip = PageManage.startPage (Prefabs.PageUnlockTip) as PageUnlockTip;
			tip.setMonster (mid, superid);
		};
	}
}
