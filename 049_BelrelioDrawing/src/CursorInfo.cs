/*
 * Pointer cursor shapes: arrow, open and pressed hand, and the four-way SizeAll cursor.
 */
namespace Belrelio.Drawing;

public enum CursorInfo
{
    Arrow,
    Hand,
    HandPressed,
    SizeAll
}
