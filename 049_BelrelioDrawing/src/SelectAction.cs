/*
 * Selection actions: select, select by xor, or already selected, stored as 0 to 2.
 */
namespace Belrelio.Drawing
{
	enum SelectAction
	{
		Select = 0,
		SelectByXor = 1,
		AlreadySelected = 2
	}
}
