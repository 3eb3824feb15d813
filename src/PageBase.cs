using UnityEngine;

/// <summary>
/// Base of every page. The engine calls Awake/Start/Update, which pass on to PageAwake, PageStart
/// and PageUpate. A page that declares its own Awake/Start/Update (PageRestart) hides these.
/// </summary>
public class PageBase : MonoBehaviour
{
	void Awake ()
	{
		PageAwake ();
	}

	void Start ()
	{
		PageStart ();
	}

	void Update ()
	{
		PageUpate ();
	}

	public virtual void PageAwake ()
	{
	}

	public virtual void PageStart ()
	{
	}

	public virtual void PageUpate ()
	{
	}

	/// <summary>
	/// The page grows from nothing with a small overshoot in 0.4 s.
	/// </summary>
	public void startAni (GameObject page)
	{
		SoundPlayer.getInstance ().playOpenPage ();
		page.transform.localScale = Vector3.zero;
		TweenScale ts = TweenScale.Begin (page, 0.4f, Vector3.one);
		ts.method = UITweener.Method.BackOut;
		ts.RemoveOnFinished ();
	}

	public void endAni (GameObject page)
	{
		endAni (page, null);
	}

	public void endAni (GameObject page, PageCallBack callback)
	{
		endAni (page, callback, UITweener.Method.BackIn);
	}

	/// <summary>
	/// The page shrinks to nothing in 0.3 s; then the callback runs and this page is destroyed.
	/// </summary>
	public void endAni (GameObject page, PageCallBack callback, UITweener.Method method)
	{
		TweenScale ts = TweenScale.Begin (page, 0.3f, Vector3.zero);
		ts.method = method;
		endTween (ts, callback);
	}

	public void endAniScale (GameObject page, float time)
	{
		TweenScale ts = TweenScale.Begin (page, time, Vector3.zero);
		ts.method = UITweener.Method.EaseIn;
		endTween (ts, null);
	}

	void endTween (UITweener tween, PageCallBack callback)
	{
		tween.SetOnFinished (delegate() {
			tween.RemoveOnFinished ();
			if (callback != null) {
				callback ();
			}
			Destroy (gameObject);
		});
	}
}
