/*
 * Draws a direct-access storage symbol as a horizontal cylinder built from lines and arcs. The
 * depth of its curved ends is a Displacement derived from the width, which also widens one text
 * margin.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Накопитель с прямым доступом
    /// </summary>
    [StoredClass("FlowCharts.DataBase")]
    public class FlowChartDirectAccess : TextBlockBase
    {
        /// <summary>
        /// This is the horizontal depth of each curved end, a ninth of the width; a 90-wide shape
        /// gives 10.
        /// </summary>
        protected double Displacement
        {
            get
            {
                return Size.X / 9;
            }
        }
        /// <summary>
        /// Возвращает отступ для текста
        /// </summary>
        public override Margins TextMargins
        {
            get
            {
                // The second margin reserves two displacements plus 4, which is 24 for a 90-wide
                // shape.
                return new Margins(4f, 2f * Displacement + 4f, 4f, 4f);
            }
        }
        /// <summary>
        /// Рисует шейп
        /// </summary>
        /// <param name="context">контекст рисования</param>
        protected override void DrawContent(IDrawingContext context)
        {
			double displacement = Displacement;
			Vector2D[] box = new Vector2D[]
			{
				new Vector2D(Size.X-displacement,0),
				new Vector2D(displacement,0),
				new Vector2D(displacement,Size.Y),
				new Vector2D(Size.X-displacement,Size.Y),
			};
            // Every arc gets this same vector and the flag true; the arcs differ only in sweep
            // direction and end point.
            Vector2D secondCenter = new Vector2D(displacement, Size.Y / 2);
			var geometry = new DrawingPathGeometry(box[0]);
			geometry.AddLine(box[1]);
            // Forms the left end, bulging from the inset top-left corner down to the inset
            // bottom-left corner.
            geometry.AddArc(secondCenter, 180, true, DrawingSweepDirection.CounterClockwise, box[2]);
			geometry.AddLine(box[3]);
            // Closes the outline from the inset bottom-right corner back to box[0].
            geometry.AddArc(secondCenter, 180, true, DrawingSweepDirection.Clockwise, box[0]);
            // These two arcs run from box[0] to box[3] and back again, so the right end appears as
            // a closed loop.
            geometry.AddArc(secondCenter, 180, true, DrawingSweepDirection.Clockwise, box[3]);
            geometry.AddArc(secondCenter, 180, true, DrawingSweepDirection.Clockwise, box[0]);
            DrawingExtensions.DrawGeometry(this, context, geometry);
		}
        #region конструктор
        /// <summary>
        /// конструктор класса
        /// </summary>
        public FlowChartDirectAccess()
            : base()
		{
		}
        #endregion
	}
}
