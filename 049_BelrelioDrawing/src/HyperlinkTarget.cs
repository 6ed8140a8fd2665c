/*
 * Where a followed hyperlink opens: a new blank target or the current one.
 */
namespace Belrelio.Drawing;

public enum HyperlinkTarget
{
    Blank,
    Current
}
