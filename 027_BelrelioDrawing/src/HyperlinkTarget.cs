/*
 * Two hyperlink target choices, Blank (value 0) and Current.
 */
namespace Belrelio.Drawing
{
    public enum HyperlinkTarget
    {
        Blank,
        Current
    }
}
