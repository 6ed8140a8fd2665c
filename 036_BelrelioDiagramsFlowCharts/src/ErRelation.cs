/*
 * Draws an ER relationship as a diamond touching the midpoints of its bounds, and adds a smaller
 * inner diamond when the relation is weak.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Отношение между сущностями хемы
	/// </summary>
    [StoredClass("ER.Relation")]
    public class ErRelation : ErBase
    {
		protected override void DrawContent(IDrawingContext context)
		{
			Vector2D[] border = new Vector2D[]
			{
				new Vector2D(0,Size.Y/2),
				new Vector2D(Size.X/2,Size.Y),
				new Vector2D(Size.X,Size.Y/2),
				new Vector2D(Size.X/2,0),
			};
			DrawingExtensions.DrawPolygon(this,context,border);
			// Weak relations get a second diamond: its left and right vertices move in by
			// widthAdded and its top and bottom vertices by heightAdded.
			if (IsWeak)
			{
                double widthAdded = 0;
                double heightAdded = 0;
			    // The area check guards the division; a zero-width or zero-height shape leaves
			    // both offsets at 0.
			    if (Size.X*Size.Y > 1e-9)
			    {
			        double size = Size.Length/2;
			        // With Size 80x60 the half-diagonal is 50, so the offsets are 1.6 and 1.2
			        // times Clearance.
			        widthAdded = Clearance*Size.X/size;
			        heightAdded = Clearance*Size.Y/size;
			    }
				Vector2D[] secondBorder = new Vector2D[]
				{
					new Vector2D(widthAdded,Size.Y/2),
					new Vector2D(Size.X/2,Size.Y - heightAdded),
					new Vector2D(Size.X -widthAdded,Size.Y/2),
					new Vector2D(Size.X/2,heightAdded),
				};
				DrawingExtensions.DrawPolygon(this,context,secondBorder);
			}
		}
        #region конструктор
        public ErRelation()
            : base()
		{
		}
        #endregion
	}
}
