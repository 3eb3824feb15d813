/// <summary>
/// The board skills; skill id i (0 to 4) is EnumUnit.getSkillType(i + 1).
/// </summary>
public enum SkillType
{
	none = 0,
	//锤子: burst one cell
	skill1 = 1,
	//消除: remove every 1 and 2
	skill4 = 2,
	//交换: swap two cells
	skill2 = 3,
	//升级: level one cell up
	skill3 = 4,
	//排序: sort the board
	skill5 = 5
}
