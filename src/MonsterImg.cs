using UnityEngine;

/// <summary>
/// A monster icon on the game-over page (prefab/page/monsterimg).
/// </summary>
public class MonsterImg : MonoBehaviour
{
	public UISprite img;

	void Awake()
	{
		img = GetComponentInChildren<UISprite>();
	}
}
