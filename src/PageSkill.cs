using UnityEngine;

/// <summary>
/// Skill shop: the gold counter on top and one row for each of the seven skills.
/// </summary>
public class PageSkill : PageBase
{
	private GameObject page;
	private GameObject items;
	private UIButton btnback;
	private PageGold pagegold;

	/// <summary>
	/// Rows are this far apart, the first at the top.
	/// </summary>
	private const int itemh = 140;

	public override void PageAwake ()
	{
		page = transform.Find ("page").gameObject;
		items = transform.Find ("page/items").gameObject;
		btnback = transform.Find ("page/btnback").GetComponent<UIButton> ();
	}

	public override void PageStart ()
	{
		pagegold = NGUITools.AddChild (gameObject, Prefabs.getPreObj (Prefabs.PageGold)).GetComponent<PageGold> ();
		// Skill ids 0 to 6; each row unfolds a little after the one above it.
		for (int i = 0; i < 7; i++) {
			GameObject go = NGUITools.AddChild (items, Prefabs.getPreObj (Prefabs.skillitem));
			go.name = "skillitem" + i;
			go.transform.localPosition = new Vector3 (0, 420 - i * itemh, 0);
			SkillItem item = go.GetComponent<SkillItem> ();
			item.pagegold = pagegold;
			item.setSkillInfo (i);
			item.startani (i);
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
}
