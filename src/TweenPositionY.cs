using UnityEngine;

/// <summary>
/// Like TweenPosition, but moves only the y of localPosition, so a TweenPositionX can run on the
/// same object at once.
/// </summary>
public class TweenPositionY : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 pos = transform.localPosition;
		pos.y = from.y + (to.y - from.y) * factor;
		transform.localPosition = pos;
	}

	public static TweenPositionY Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPositionY comp = UITweener.Begin<TweenPositionY>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}
