using UnityEngine;

/// <summary>
/// Opens the pages under one UI root, each above the ones opened before, and plays the small
/// effects (burst, rising gold) over board objects.
/// </summary>
public class PageManage
{
	public static GameObject root;

	/// <summary>
	/// The burst effect played by the hammer skill.
	/// </summary>
	public static string EffAni1 = Prefabs.EffAni;

	/// <summary>
	/// Pages start above the board's depths; each new page goes one higher.
	/// </summary>
	const int pagedep = 20;
	static int pagenum = 0;

	static PageLoading loading;

	public static void init (GameObject r)
	{
		root = r;
	}

	public static PageBase startPage (string path)
	{
		GameObject go = NGUITools.AddChild (root, Prefabs.getPreObj (path));
		UIPanel panel = go.GetComponent<UIPanel> ();
		if (panel != null) {
			pagenum++;
			panel.depth = pagedep + pagenum;
		}
		PageBase page = go.GetComponent<PageBase> ();
		// Named after its class: the unlock tip's prefab is also called PageUnlock.
		if (page != null) {
			go.name = page.GetType ().Name;
		}
		return page;
	}

	/// <summary>
	/// A message with the ok button only.
	/// </summary>
	public static GameMessage showMessage (string text, PageCallBack ok)
	{
		GameMessage msg = startPage (Prefabs.pageMessage) as GameMessage;
		msg.setText (text);
		msg.setOkCallBack (ok);
		msg.setOneBtnVeiw ();
		return msg;
	}

	public static GameMessage showMessage (string text, PageCallBack ok, PageCallBack cancel)
	{
		GameMessage msg = startPage (Prefabs.pageMessage) as GameMessage;
		msg.setText (text);
		msg.setOkCallBack (ok);
		msg.setCancelCallBack (cancel);
		return msg;
	}

	/// <summary>
	/// Made once at start; its PageStart hides it until OpenLoading.
	/// </summary>
	public static void initLoading ()
	{
		loading = startPage (Prefabs.PageLoading) as PageLoading;
	}

	public static void OpenLoading ()
	{
		// Drawn above the pages opened since.
		pagenum++;
		loading.GetComponent<UIPanel> ().depth = pagedep + pagenum;
		loading.open ();
	}

	public static void CloseLoading ()
	{
		loading.close ();
	}

	/// <summary>
	/// Plays the effect over go (as its child) at depth dep10; at the end it is destroyed and the
	/// callback runs.
	/// </summary>
	public static void StartImgAni (GameObject go, string effect, PageCallBack callback, Vector3 scale)
	{
		GameObject eff = NGUITools.AddChild (go, Prefabs.getPreObj (effect));
		eff.transform.localScale = scale;
		SmokeAni ani = eff.GetComponent<SmokeAni> ();
		ani.setdep (DepManage.dep10);
		ani.startAni (delegate() {
			GameObject.Destroy (eff);
			if (callback != null) {
				callback ();
			}
		});
	}

	/// <summary>
	/// "+gold" rises 80 px from go in 0.8 s, then is destroyed and the callback runs.
	/// </summary>
	public static void StartGoldAni (GameObject go, int gold, PageCallBack callback)
	{
		GameObject obj = NGUITools.AddChild (go, Prefabs.getPreObj (Prefabs.GoldAni));
		UILabel lab = obj.GetComponent<UILabel> ();
		lab.text = "+" + gold;
		lab.depth = DepManage.dep10;
		TweenPosition tp = TweenPosition.Begin (obj, 0.8f, new Vector3 (0, 80, 0));
		tp.method = UITweener.Method.EaseOut;
		tp.SetOnFinished (delegate() {
			GameObject.Destroy (obj);
			if (callback != null) {
				callback ();
			}
		});
	}

	/// <summary>
	/// True while a page other than the loading overlay hangs under root (the board takes no
	/// swipes then).
	/// </summary>
	public static bool isPageOpen ()
	{
		foreach (Transform t in root.transform) {
			PageBase page = t.GetComponent<PageBase> ();
			if (page != null && !(page is PageLoading) && t.gameObject.activeSelf) {
				return true;
			}
		}
		return false;
	}
}
