/*
 * Draws a plain wall opening: end jambs over a fill whose outline is hidden along the long sides.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans;

[StoredClass("FloorPlans.Opening")]
public class FloorPlanOpening : FloorPlanHitch
{
    protected override void DrawContent(IDrawingContext context) => DrawOpeningBackground(context);
}
