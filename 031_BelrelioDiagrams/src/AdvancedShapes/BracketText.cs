using System;
using System.Linq;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Bracket block type.
	/// </summary>
	[StoredClass("Diagrams.BracketText")]
	public class BracketText : TextBlockBase
	{
		/// <summary>
		/// Width of the brackets.
		/// </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = 20.0)]
		[UpdatesVisuals]
		public double BracketWidth
		{
			get { return (double)GetValue(BracketWidthPropertyKey); }
			set { SetValue(BracketWidthPropertyKey, value); }
		}

		/// <summary>
		/// Width of the bracket limited by the width of the shape.
		/// </summary>
		public double AbsoluteBracketWidth
		{
			// A double-sided bracket may take only half the width so the two sides do not overlap.
			get { return BracketWidth.Clamp(0, DoubleSided ? Size.X / 2 : Size.X); }
			set { BracketWidth = value.Clamp(0, DoubleSided ? Size.X / 2 : Size.X); }
		}

		/// <summary>
		/// Type of the brackets.
		/// </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = BracketType.Square)]
		[UpdatesVisuals]
		public BracketType BracketType
		{
			get { return (BracketType)GetValue(BracketTypePropertyKey); }
			set { SetValue(BracketTypePropertyKey, value); }
		}

		/// <summary>
		/// True if the brackets are double sided.
		/// </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = false)]
		[UpdatesVisuals]
		public bool DoubleSided
		{
			get { return (bool)GetValue(DoubleSidedPropertyKey); }
			set { SetValue(DoubleSidedPropertyKey, value); }
		}

		/// <summary>
		/// True if there is a callout.
		/// </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = false)]
		[UpdatesVisuals]
		public bool IsCallout
		{
			get { return (bool)GetValue(IsCalloutPropertyKey); }
			set { SetValue(IsCalloutPropertyKey, value); }
		}

		/// <summary>
		/// Point of the callout relative to the center of the shape.
		/// </summary>
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		[UpdateConnections]
		public Vector2D CalloutPoint
		{
			get { return (Vector2D)GetValue(CalloutPointPropertyKey); }
			set { SetValue(CalloutPointPropertyKey, value); }
		}

		/// <summary>
		/// Point of the callout relative to the top-left point of the shape itself.
		/// </summary>
		public Vector2D ActualCalloutPoint
		{
			// CalloutPoint is stored relative to the centre; this converts it to shape
			// coordinates.
			get { return Size / 2 + CalloutPoint; }
			set { CalloutPoint = value - Size / 2; }
		}

		private bool leftExist;
		/// <summary>
		/// True if the left bracket exists.
		/// </summary>
		public bool LeftExist
		{
			get
			{
				// Recomputed on each read, since the result depends on IsCallout, DoubleSided,
				// size and callout point.
				RecalcBracketsExist();
				return leftExist;
			}
		}

		private bool rightExist;
		/// <summary>
		/// True if the right bracket exists.
		/// </summary>
		public bool RightExist
		{
			get
			{
				RecalcBracketsExist();
				return rightExist;
			}
		}

		/// <summary>
		/// Sets the value of the LeftExist and RightExist properties.
		/// </summary>
		private void RecalcBracketsExist()
		{
			leftExist = false;
			rightExist = false;

			if (IsCallout)
			{
				var calloutPoint = ActualCalloutPoint;

				// The bracket faces the side the callout points to; a point exactly at the centre
				// counts as right.
				if (calloutPoint.X < Size.X / 2)
				{
					leftExist = true;
				}
				else
				{
					rightExist = true;
				}
			}
			else
			{
				// With no callout, a single bracket is always on the left.
				leftExist = true;
			}

			// Double-sided overrides the callout choice and draws both brackets.
			if (DoubleSided)
			{
				leftExist = rightExist = true;
			}
		}

		/// <summary>
		/// Draws a square bracket.
		/// </summary>
		/// <param name="transform">Transformation applied to the points of the bracket.</param>
		private void DrawSquareBracket(IDrawingContext context, Func<Vector2D, Vector2D> transform)
		{
			var points = new[]
			{
				new Vector2D(AbsoluteBracketWidth, 0),
				new Vector2D(0, 0),
				new Vector2D(0, Size.Y),
				new Vector2D(AbsoluteBracketWidth, Size.Y)
			};

			for (int i = 0; i < points.Length; i++)
			{
				points[i] = transform(points[i]);
			}

			var geom = new DrawingPathGeometry(points[0], false, false);
			geom.AddPolyLine(points[1], points[2], points[3]);
			
			this.DrawGeometry(context, geom);
		}

		private void DrawRoundBracket(IDrawingContext context, Func<Vector2D, Vector2D> transform)
		{
			// Corner radius is capped at half the height so the two curves do not overlap on short
			// shapes.
			double r = Math.Min(AbsoluteBracketWidth, Size.Y / 2);
			var points = new[]
			{
				new Vector2D(AbsoluteBracketWidth, 0),
				new Vector2D(0, 0),
				new Vector2D(0, r),
				new Vector2D(0, Size.Y - r),
				new Vector2D(0, Size.Y),
				new Vector2D(AbsoluteBracketWidth, Size.Y)
			};

			for (int i = 0; i < points.Length; i++)
			{
				points[i] = transform(points[i]);
			}

			var geom = new DrawingPathGeometry(points[0], false, false);
			geom.AddQuadraticBezier(points[1], points[2]);
			geom.AddLine(points[3]);
			geom.AddQuadraticBezier(points[4], points[5]);
			
			this.DrawGeometry(context, geom);
		}

		private void DrawFigureBracket(IDrawingContext context, Func<Vector2D, Vector2D> transform)
		{
			// The middle point juts out to X 0 at half height, forming the centre tip of a brace.
			var points = new[]
			{
				new Vector2D(AbsoluteBracketWidth, 0),
				new Vector2D(AbsoluteBracketWidth / 2, 0),
				new Vector2D(AbsoluteBracketWidth / 2, Size.Y * 0.25),
				new Vector2D(AbsoluteBracketWidth / 2, Size.Y * 0.50),
				new Vector2D(0, Size.Y * 0.5),
				new Vector2D(AbsoluteBracketWidth / 2, Size.Y * 0.5),
				new Vector2D(AbsoluteBracketWidth / 2, Size.Y * 0.75),
				new Vector2D(AbsoluteBracketWidth / 2, Size.Y),
				new Vector2D(AbsoluteBracketWidth, Size.Y)
			};

			for (int i = 0; i < points.Length; i++)
			{
				points[i] = transform(points[i]);
			}

			var geom = new DrawingPathGeometry(points[0], false, false);
			geom.AddQuadraticBezier(points[1], points[2]);
			geom.AddQuadraticBezier(points[3], points[4]);
			geom.AddQuadraticBezier(points[5], points[6]);
			geom.AddQuadraticBezier(points[7], points[8]);

			this.DrawGeometry(context, geom);
		}

		private void DrawBracket(IDrawingContext context, bool left)
		{
			// The right bracket is the left one mirrored across the vertical centre line.
			Func<Vector2D, Vector2D> transform = v => v;
			if (!left)
			{
				transform = v => new Vector2D(Size.X - v.X, v.Y);
			}

			switch (BracketType)
			{
				case BracketType.Round:
					DrawRoundBracket(context, transform);
					break;
				case BracketType.Figured:
					DrawFigureBracket(context, transform);
					break;
				case BracketType.Square:
				// Unknown values fall back to a square bracket.
				default:
					DrawSquareBracket(context, transform);
					break;
			}
		}

		/// <summary>
		/// Draws the callout line.
		/// </summary>
		private void DrawCalloutLine(IDrawingContext context)
		{
			// The line starts at the middle of whichever side edge faces the callout point,
			// matching the choice in RecalcBracketsExist.
			var point = ActualCalloutPoint.X >= Size.X / 2 ? new Vector2D(Size.X, Size.Y / 2) : new Vector2D(0, Size.Y / 2);
			this.DrawLine(context, point, ActualCalloutPoint);
		}

		/// <summary>
		/// Draws the shape content.
		/// </summary>
		/// <param name="context">Drawing context.</param>
		protected override void DrawContent(IDrawingContext context)
		{
			RecalcBracketsExist();
			if (leftExist)
			{
				DrawBracket(context, true);
			}
			if (rightExist)
			{
				DrawBracket(context, false);
			}
			if (IsCallout)
			{
				DrawCalloutLine(context);
			}
		}

		/// <summary>
		/// Registers the ports.
		/// </summary>
		protected override void RegisterPorts()
		{
			// This shape offers no ports, including the base ones.
			Ports.Clear();
		}

		public static readonly AutomatedPropertyKey BracketWidthPropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey BracketTypePropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey DoubleSidedPropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey IsCalloutPropertyKey = new AutomatedPropertyKey();
		/// <summary>
		/// Default callout point is in units from the centre, not a fraction.
		/// </summary>
		public static readonly AutomatedPropertyKey CalloutPointPropertyKey = new AutomatedPropertyKey(new Vector2D(35, -24));
	}
}
