using UnityEngine;

/// <summary>
/// Like TweenPosition, but moves only the x of localPosition, so a TweenPositionY can run on the
/// same object at once.
/// </summary>
public class TweenPositionX : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 pos = transform.localPosition;
		pos.x = from.x + (to.x - from.x) * factor;
		transform.localPosition = pos;
	}

	public static TweenPositionX Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPositionX comp = UITweener.Begin<TweenPositionX>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}
