/*
 * Element with a settable fill pattern for its text.
 */
namespace Belrelio.Drawing;

public interface ISupportTextFill
{
    FillPattern TextFill { get; set; }
}
