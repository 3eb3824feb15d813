using UnityEngine;

public class DepManage
{
	public DepManage ()
	{
	}

	/// <summary>
	/// 背景深度
	/// </summary>
	public const int bgdep = 3;

	/// <summary>
	/// 格子深度
	/// </summary>
	public const int celldep = 4;

	/// <summary>
	/// NGUI draws higher depths on top. These values order background, cells and effects.
	/// </summary>
	public const int operdep = 2;





	/// <summary>
	/// 方块分土特效的深度
	/// </summary>
	public const int dep10=10;
}
