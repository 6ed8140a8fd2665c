/*
 * Stroke fill, line pattern and width, which DrawingExtensions.GetPen combines into a Pen.
 */
namespace Belrelio.Drawing
{
    public interface ISupportStroke
    {
        FillPattern Stroke { get; set; }
        LinePattern StrokePattern { get; set; }
        double StrokeWidth { get; set; }
    }
}
