using System;

/// <summary>
/// 枚举工具
/// </summary>
public class EnumUnit
{
	public EnumUnit ()
	{
	}


	/// <summary>
	/// 按id获取技能类型
	/// </summary>
	/// <returns>The skill type.</returns>
	/// <param name="index">Index.</param>
	public static SkillType getSkillType (int index)
	{
		// Enum.GetName returns null for a value with no named member. Enum.Parse then throws. If
		// names share a value, the name GetName picks decides the result.
		string tStr = Enum.GetName (typeof(SkillType), index);
		SkillType tType = (SkillType)Enum.Parse (typeof(SkillType), tStr);
		return tType;
	}

	/// <summary>
	/// 按数值获取操作类型
	/// </summary>
	/// <returns>The opera type.</returns>
	/// <param name="index">Index.</param>
	public static OperaType getOperaType (int index)
	{
		string tStr = Enum.GetName (typeof(OperaType), index);
		OperaType tType = (OperaType)Enum.Parse (typeof(OperaType), tStr);
		return tType;
	}
}
