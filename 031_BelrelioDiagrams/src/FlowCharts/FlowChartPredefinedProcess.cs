using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts;

/// <summary>
/// Predefined process.
/// </summary>
[StoredClass("FlowCharts.PredefinedProcess")]
public class FlowChartPredefinedProcess : TextBlockBase
{
    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override Margins DefaultTextMargins => new(AbsoluteP1 + 4, AbsoluteP1 + 4, 4, 4);

    public static readonly AutomatedPropertyKey P1PropertyKey = new();

    /// <summary>
    /// Distance between sides on internal and external lines on sides.
    /// </summary>
    [UpdatesVisuals]
    [AutomatedProperty(DefaultValue = 10.0, IsNotNull = true)]
    public double P1 { get => (double)GetValue(P1PropertyKey); set => SetValue(P1PropertyKey, value); }


    /// <summary>
    /// <see cref="P1"/> clamped between zero and <see cref="Size"/>.X
    /// </summary>
    public double AbsoluteP1 { get => MathUtilities.Clamp(P1, 0, Size.X); set => P1 = MathUtilities.Clamp(value, 0, Size.X); }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    protected override void DrawContent(IDrawingContext context)
    {
        // Margins add 4 to the clamped inset so text stays clear of the inner lines.
        this.DrawRectangle(context, Vector2D.Empty, Size, 0);

        // When AbsoluteP1 is more than half the width, the two inner lines cross over each other.
        this.DrawLine(context, new(AbsoluteP1, 0), new(AbsoluteP1, Size.Y));
        this.DrawLine(context, new(Size.X - AbsoluteP1, 0), new(Size.X - AbsoluteP1, Size.Y));
    }
}
