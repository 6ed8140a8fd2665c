/*
 * Draws a TQM organization function as a rounded rectangle with top and bottom bands whose depth
 * equals the corner radius.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Функция полного качества в организации
	/// </summary>
    [StoredClass("Tqm.OrganizationFunction")]
    public class TqmOrganizationFunction : TextBlockBase 
	{
		/// <summary>
		/// Рисует собственно функцию организации	
		/// </summary>
		/// <param name="context">контекст рисования</param>
		protected override void DrawContent(IDrawingContext context)
		{
			double radius;			
		    // The radius is the smallest of half the width, a fifth of the height and 20; a 100x60
		    // shape gives min(50, 12, 20) = 12.
		    radius = MathUtilities.Min(Size.X/2,Size.Y/5,20);
            DrawingExtensions.DrawRectangle(this,context,Vector2D.Empty,Size,radius);
            // The two lines sit one radius from the top and bottom, at 12 and 48 for that shape.
            DrawingExtensions.DrawLine(this,context,new Vector2D(0,radius),new Vector2D(Size.X,radius));
            DrawingExtensions.DrawLine(this,context,new Vector2D(0,Size.Y-radius),new Vector2D(Size.X,Size.Y-radius));
		}
        #region конструктор
        /// <summary>
        /// конструктор
        /// </summary>
        public TqmOrganizationFunction()
            : base()
		{
		}
        #endregion
	}
}
