using UnityEngine;

/// <summary>
/// The speech bubble over a hero (prefab/battle/HeroTip).
/// </summary>
public class HeroTip : MonoBehaviour
{
	UILabel lable;
	UISprite bgimg;

	void Awake()
	{
		lable = GetComponentInChildren<UILabel>();
		bgimg = GetComponentInChildren<UISprite>();
	}

	/// <summary>
	/// The background is 20 px wider than the label, as in GameTip.
	/// </summary>
	public void setText(string str)
	{
		lable.text = str;
		bgimg.width = lable.width + 20;
	}

	/// <summary>
	/// Above the hero: Hero.setdep puts its sprite at dep + 5 and the smoke at dep + 6.
	/// </summary>
	public void setdep(int dep)
	{
		bgimg.depth = dep + 7;
		lable.depth = dep + 8;
	}
}
