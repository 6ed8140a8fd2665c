/*
 * Element with settable line caps at its start and end.
 */
namespace Belrelio.Drawing;

public interface ISupportCaps
{
    LineCap StartCap { get; set; }
    LineCap EndCap { get; set; }
}
