using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes;

/// <summary>
/// Defines the initializer for the <see cref="BracketText"/>
/// </summary>
[Initializer(typeof(BracketText))]
public class BracketTextInitializer : Initializer<BracketText>
{
    /// <inheritdoc/>
    public override void Drop(BracketText element, Vector2D point)
    {
        base.Drop(element, point);
        // Runs after the base drop so Size is already set. A 100x40 box puts the callout at (120,
        // -20), right of and above the shape.
        element.ActualCalloutPoint = element.Size.MultiplyComponents(new(1.2, -0.5));
    }
}
