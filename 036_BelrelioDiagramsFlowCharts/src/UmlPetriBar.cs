/*
 * Draws a solid black bar. It replaces every port the base registers with one figure port plus
 * five evenly spaced ports on each long side. Direction chooses whether those sides are top and
 * bottom or left and right. Each port lambda reads Direction whenever it is evaluated, so changing
 * it moves the ports without registering them again.
 */
using System.Windows;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Uml.PetriBar")]
	public class UmlPetriBar : TextBlockBase
	{
		#region Dependency properties
		/// <summary>
		/// Key for Direction, which defaults to Horizontal.
		/// </summary>
		public static readonly AutomatedPropertyKey DirectionPropertyKey = new AutomatedPropertyKey(Direction.Horizontal);
		#endregion Dependency properties

		protected int SidePortCount
		{
			get { return 5; }
		}

		#region CLR properties

		[UpdatesLayout]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public Direction Direction
		{
			get { return (Direction) GetValue(DirectionPropertyKey); }
			set { SetValue(DirectionPropertyKey, value); }
		}
		#endregion CLR properties

		#region Drawing

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size, FillPattern.Black, 0);
		}
		#endregion Drawing

		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			Ports.Clear();

			RegisterPort(new RectangleFigurePort(this, "figure", () => new LogicalBounds(Location, Size, Rotation), () => null));

			// Ports sit at index/(SidePortCount + 1), which for 5 ports is 1/6 through 5/6 along
			// the side, so none lands on a corner.
			for (int i = 1; i <= SidePortCount; i++)
			{
			    var index = i; //To avoid C# AccessToModifiedClosure
				// The position passes through GetTransform and the angle adds Rotation, so both
				// follow a rotated bar. In Vertical mode the "top" ports lie on the left edge at
				// angle 180 and the "bottom" ports lie on the right edge at angle 0.
				RegisterPort("top" + index, () => GetTransform().Apply(
				    Direction == Direction.Horizontal
                        ? Size.MultiplyComponents(new Vector2D(1.0 * index/(SidePortCount + 1), 0))
                        : Size.MultiplyComponents(new Vector2D(0, 1.0 * index / (SidePortCount + 1)))),
                    () => Rotation + (Direction == Direction.Horizontal ? 270 : 180));

				RegisterPort("bottom" + index, () => GetTransform().Apply(
                    Direction == Direction.Horizontal 
                        ? Size.MultiplyComponents(new Vector2D(1.0*index/(SidePortCount + 1), 1))
                        : Size.MultiplyComponents(new Vector2D(1, 1.0 * index / (SidePortCount + 1)))),
                    () => Rotation + (Direction == Direction.Horizontal ? 90 : 0));
			}
		}
	}
}
