/*
 * Draws a class rectangle as a plain rectangle from the origin to Size, and leaves text to the
 * TextBlockBase layout.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Прямоугольник класса
	/// </summary>
	[StoredClass("Uml.ClassRectangle")]
	public class UmlClassRectangle : TextBlockBase
	{
		// переопределения
		#region Переопределения

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size);
		}

		#endregion
	}
}
