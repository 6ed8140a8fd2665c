/*
 * Modes of the select tool: none, ready to move, move and lasso.
 */
namespace Belrelio.Drawing
{
	enum SelectToolMode
	{
		None,
		ReadyToMove,
		Move,
		Lasso
	}
}
