/*
 * Draws an S-shaped arrow out of lines and quadratic curves. A tail strip lies between 0.75 and 1
 * of the height, two pairs of curves form the bend, and an arrowhead points along +x with its tip
 * at a quarter of the height. StartDisplacement stretches the tail left past the block and
 * EndDisplacement pushes the head right, and GetBoundingBox widens the bounds to cover both.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Linq;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.ArrowShapeSType")]
	public class ArrowShapeSType : TextBlockBase
	{

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="StartDisplacement"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey StartDisplacementPropertyKey = new AutomatedPropertyKey(0d);

		/// <summary>
		/// Идентификатор для хранения значения свойства <see cref="EndDisplacement"/>.
		/// </summary>
		public static readonly AutomatedPropertyKey EndDisplacementPropertyKey = new AutomatedPropertyKey(0d);

		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		[UpdatesLayout]
		public double StartDisplacement
		{
			get { return (double)GetValue(StartDisplacementPropertyKey); }
			set { SetValue(StartDisplacementPropertyKey, value); }
		}

		/// <summary>
		/// Negative stored values read as zero, and the setter stores the clamped value, so setting
		/// -5 stores 0.
		/// </summary>
		public double AbsoluteStartDisplacement
		{
			get { return Math.Max(0, StartDisplacement); }
			set { StartDisplacement = Math.Max(0, value); }
		}

		[UpdatesLayout]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public double EndDisplacement
		{ 
			get { return (double)GetValue(EndDisplacementPropertyKey); }
			set { SetValue(EndDisplacementPropertyKey, value); }
		}

		public double AbsoluteEndDisplacement
		{
			get { return Math.Max(0, EndDisplacement); }
			set { EndDisplacement = Math.Max(0, value); }
		}

		/// <summary>
		/// Moves the origin back along the rotated x axis by StartDisplacement and adds both
		/// displacements to the width; Size (100, 40), displacements 10 and 5 and Rotation 0 give a
		/// box 115 wide starting 10 left of Location.
		/// </summary>
		public override Rectangle2D GetBoundingBox() {
			return new LogicalBounds(Location - new Vector2D(StartDisplacement,0).Rotate(GeometryUtilities.ConvertToRadians(Rotation)), Size + new Vector2D(StartDisplacement + EndDisplacement, 0), Rotation).GetBoundingBox();
		}


		protected override void DrawContent(IDrawingContext context)
		{
			Vector2D startDisp = new Vector2D(-this.AbsoluteStartDisplacement, 0);
			Vector2D endDisp = new Vector2D(this.AbsoluteEndDisplacement, 0);
			var geom = new DrawingPathGeometry(Size.MultiplyComponents(0, 1) + startDisp);
			geom.AddLine(Size.MultiplyComponents(0.5, 1));
			geom.AddQuadraticBezier(Size.MultiplyComponents(0.75, 1), Size.MultiplyComponents(0.75, 0.75));
			geom.AddQuadraticBezier(Size.MultiplyComponents(0.75, 0.625), Size.MultiplyComponents(0.5, 0.375));
			// Every arrowhead point but the last is shifted right by the end displacement, so the
			// head moves while its inner end at half width stays put.
			geom.AddPolyLine(
				Size.MultiplyComponents(0.75, 0.375) + endDisp,
				Size.MultiplyComponents(0.75, 0.5) + endDisp,
				Size.MultiplyComponents(1, 0.25) + endDisp,
				Size.MultiplyComponents(0.75, 0) + endDisp,
				Size.MultiplyComponents(0.75, 0.125) + endDisp,
				Size.MultiplyComponents(0.5, 0.125));
			geom.AddQuadraticBezier(Size.MultiplyComponents(0.25, 0.125), Size.MultiplyComponents(0.25, 0.375));
			geom.AddQuadraticBezier(Size.MultiplyComponents(0.25, 0.5), Size.MultiplyComponents(0.5, 0.75));
			geom.AddLine(Size.MultiplyComponents(0, 0.75) + startDisp);
			this.DrawGeometry(context, geom);
		}

		/// <summary>
		/// Calling the base first and clearing afterwards leaves Ports empty even if the base
		/// registered any.
		/// </summary>
		protected override void RegisterPorts() {
			base.RegisterPorts();
			this.Ports.Clear();
		}
	}
}
