/*
 * Base classes for mockup controls laid out along one axis. MockupLineBase stores an orientation
 * and maps a fraction of the length to a point on the centre line. MockupScrollBase adds a stored
 * position, read as 0..1, and exposes it as a control point. MockupGroupBase splits Text into
 * labels, sizes one band per label along the orientation, and draws as many bands as fit through
 * the subclass's DrawElement. It can also draw an arrow when some labels were cut off. Prepare
 * must run before DrawAllElements, because it sets the counts and sizes that drawing reads.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Belrelio.Framework;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Diagrams.AdvancedShapes;

namespace Belrelio.Diagrams.FlowCharts
{
	public class MockupLineBase : MockupBase
	{
		public static readonly AutomatedPropertyKey OrientationPropertyKey = new AutomatedPropertyKey();

		public MockupLineBase()
		{
			TextPlacement = TextPlacement.Behind;
		}


		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = Direction.Vertical, IsNotNull = true)]
		public Direction Orientation
		{
			get { return (Direction)GetValue(OrientationPropertyKey); }
			set { SetValue(OrientationPropertyKey, value); }
		}

		protected Direction Orientation2
		{
			get { return Vector2D.PerpendicularDirection(Orientation); }
		}


		/// <summary>
		/// p is a fraction of the length along Orientation, offset shifts along that axis and
		/// offset2 across it from the centre line. For example, vertical with a size of 20x100 and
		/// p 0.5 gives 50 along and 10 across.
		/// </summary>
		protected Vector2D GetPoint(double p, double offset2 = 0, double offset = 0)
		{
			return new Vector2D(Orientation, Size[Orientation] * p + offset,
				Size[Orientation2] / 2 + offset2);
		}

		/// <summary>
		/// The transform and opacity are pushed, then the sketch style if enabled; pops follow in
		/// reverse order. The text is drawn after the sketch scope closes but inside the transform
		/// and opacity.
		/// </summary>
		public override void Draw(IDrawingContext context)
		{
			context.BeginTransformGroup(Location, Rotation);
			context.PushOpacity(Opacity);

			if(IsSketch) { context.PushSketch(); }
			DrawContent(context);
			if(IsSketch) { context.Pop(); }

			this.DrawText(context);
			context.Pop();
			context.Pop();
		}
	}


	public abstract class MockupScrollBase : MockupLineBase
	{
		public static readonly AutomatedPropertyKey PositionPropertyKey = new AutomatedPropertyKey();

		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = 0.35, IsNotNull = true)]
		public double Position
		{
			get { return (double)GetValue(PositionPropertyKey); }
			set { SetValue(PositionPropertyKey, value); }
		}


		public virtual double RelativePosition
		{
			get
			{
				// The stored Position may lie outside 0..1; reads clamp it, so 1.4 reads as 1.
				return MathUtilities.Clamp(Position, 0, 1);
			}

			set
			{
				Position = MathUtilities.Clamp(value, 0, 1);
			}
		}

		public virtual Vector2D ControlPoint
		{
			get
			{
				return new Vector2D(Orientation, Size[Orientation] * RelativePosition,
					Size[Orientation2] / 2);
			}

			set
			{
				// A zero length would divide by zero, so the set is ignored.
				if(Math.Abs(Size[Orientation]) < 1e-9) { return; }
				// Only the coordinate along Orientation counts. For example, 30 on a length of 120
				// gives 0.25.
				RelativePosition = value[Orientation] / Size[Orientation];
			}
		}
	}

	public abstract class MockupGroupBase : MockupBase
	{
		public static readonly AutomatedPropertyKey OrientationPropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey ShowArrowsPropertyKey = new AutomatedPropertyKey();


		/// <summary>
		/// This is the number of bands that fit, while realLayerCount counts every label.
		/// </summary>
		protected int layerCount;
		protected int realLayerCount;
		/// <summary>
		/// Band lengths along Orientation, indexed like the labels.
		/// </summary>
		protected double[] layerSize = new double[] { };

		protected abstract char[] GetDelimiters();

		protected abstract void DrawElement(IDrawingContext context, int number,
			string text, Vector2D location, Vector2D size);


		[AutomatedProperty(DefaultValue = Direction.Vertical, IsNotNull = true)]
		[UpdatesVisuals]
		public Direction Orientation
		{
			get { return (Direction)GetValue(OrientationPropertyKey); }
			set { SetValue(OrientationPropertyKey, value); }
		}

		protected Direction Orientation2
		{
			get { return Vector2D.PerpendicularDirection(Orientation); }
		}
		
		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		public bool ShowArrows
		{
			get { return (bool)GetValue(ShowArrowsPropertyKey); }
			set { SetValue(ShowArrowsPropertyKey, value); }
		}
		

		protected virtual bool ShowGroupBackground { get { return true; } }

		protected override FillPattern ForeFill
		{
			get
			{
				if(!ShowGroupBackground) { return Fill; }
				else { return base.ForeFill; }
			}
		}

		public virtual bool CanChangeOrientation { get { return true; } }
		
		protected virtual double MinLabelSize { get { return 15; } }
		
		public List<string> GetLabels()
		{
			// Empty entries are dropped before trimming, so a label of only spaces survives as an
			// empty string.
			return Text.Split(GetDelimiters(),
				StringSplitOptions.RemoveEmptyEntries).Select((name) => name.Trim()).ToList();
		}
		
		protected override void DrawContent(IDrawingContext context)
		{
			var labels = GetLabels();

			if(ShowGroupBackground) { this.DrawRectangle(context, Vector2D.Empty, Size, 0); }
			Prepare(labels);
			DrawAllElements(context, labels);
			
			// The arrow only appears when some labels did not fit.
			if(ShowArrows && layerCount < realLayerCount)
			{
				DrawArrow(context, Orientation);
			}
		}

		protected void DrawArrow(IDrawingContext context, Direction direction)
		{
			// The arrow's base sits 10% past the far end along the direction, centred across. For
			// example, vertical 50x200 gives 220 along and 25 across. The triangle spans 10 either
			// side across, with its tip 10 further along.
			var p = Size.MultiplyComponents(new Vector2D(direction, 1.1, 0.5));

			var points = new Vector2D[] { p + new Vector2D(direction, 0, -10),
				p + new Vector2D(direction, 10, 0), p + new Vector2D(direction, 0, 10) };

			context.DrawPolygon(points, Stroke, this.GetPen());
		}

		private void Prepare(List<string> labels)
		{
			// With no labels, layerSize keeps its previous values.
			var n = layerCount = realLayerCount = labels.Count;
			
			if(n > 0)
			{
				var font = GetFont();
				var analyzer = new FontAnalyzerProvider();

				layerSize = new double[n];

				double rest = Size[Orientation];

				for(int i = 0; i < n; i++)
				{
					// Each band is the label's measured extent along the orientation, at least
					// MinLabelSize and at most the full length.
					layerSize[i] = Math.Min(Math.Max(MinLabelSize,
						analyzer.GetMultilineBlockSize(labels[i], font)[Orientation]),
						Size[Orientation]);

					// The first band that overruns the remaining length stops the loop, and
					// layerCount becomes the number of bands before it. The tolerance lets exact
					// fits pass.
					if(rest - layerSize[i] < -1e-9)
					{
						layerCount = i;
						break;
					}

					rest -= layerSize[i];
				}

				// Leftover length is shared equally among the bands that fit. For example, length
				// 100 with bands 20 and 30 leaves 50, so they become 45 and 55. If nothing fits,
				// layerCount is 0 and the loop does not run.
				if(rest > 0)
				{
					for(int i = 0; i < layerCount; i++)
					{
						layerSize[i] += rest / layerCount;
					}
				}
			}
		}

		protected virtual void DrawAllElements(IDrawingContext context, List<string> labels)
		{
			// Bands are placed end to end from 0, and each one spans the full cross size.
			double current = 0;

			for(int i = 0; i < layerCount; i++)
			{
				var p = new Vector2D(Orientation, current, 0);

				DrawElement(context, i, labels[i], p,
					new Vector2D(Orientation, layerSize[i], Size[Orientation2]));

				current += layerSize[i];
			}
		}
	}
}
