using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// An opening for the floor plan.
    /// </summary>
    [StoredClass("FloorPlans.Opening")]
    public class FloorPlanOpening : FloorPlanHitch
    {
        #region FloorPlanHitchBase implementation

        /// <summary>
        /// Draws the content of the object.
        /// </summary>
        /// <param name="context"></param>
        protected override void DrawContent(IDrawingContext context)
        {
            // A plain opening draws only the background, with no leaves.
            DrawOpeningBackground(context);
        }

        #endregion FloorPlanHitchBase implementation
    }
}
