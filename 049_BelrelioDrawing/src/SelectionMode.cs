/*
 * Ways a selection combines with the current one; New, Normal and Set alias Replace.
 */
namespace Belrelio.Drawing
{
	public enum SelectionMode
	{
		Add = 0,
		Remove = 1,
		Replace = 2,
		Xor = 3,
		New = Replace,
		Normal = Replace,
		Set = Replace
	}
}
