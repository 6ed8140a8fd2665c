/*
 * Outline stroke settings: fill, dash pattern and width; the extended interface adds cap, join and
 * pattern offset.
 */
namespace Belrelio.Drawing;

public interface ISupportStroke
{
    FillPattern Stroke { get; set; }
    LinePattern StrokePattern { get; set; }
    double StrokeWidth { get; set; }
}

public interface ISupportStroke_Ex : ISupportStroke
{    
    StrokeCap StrokeCap { get; set; }
    StrokeJoin StrokeJoin { get; set; }
    double StrokePatternOffset { get; set; }
}
