/*
 * Element with custom text margins to set and actual margins to read.
 */
namespace Belrelio.Drawing;

public interface ISupportTextMargins
{
    Margins CustomTextMargins { get; set; }
    Margins ActualTextMargins { get; }
}
