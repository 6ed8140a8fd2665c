/*
 * Serves as an editable path shape that can also act as a diagram node with connection ports and a
 * text label. Style, text and layout settings are automated properties read through GetValue and
 * written through SetValue. Geometry comes from the inherited Figures and Transform plus Rotation,
 * and is turned into a cached LogicalBounds that is built lazily and dropped whenever visuals are
 * invalidated. Bounding box, text layout, fill rotation, the figure port and SetLogicalBounds all
 * read that cache. Ports combine the base ports with one port per custom connection point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing;
using System.Collections.Specialized;
using Belrelio.Serialization;
using System.ComponentModel;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.PathShapeBlock")]
	public class PathShapeBlock: PathShape, ISupportCustomConnectionPoints, ISupportText, ISupportTextFill, ISupportTextAlign, ISupportVerticalAlign, ISupportTextBackground, ISupportTextPlacement, INode, IEditableTextWithFormat, IEditableText, ISupportFillSpace, ISupportTextMargins
	{
		/// <summary>
		/// Owned by this block (constructed with it as owner) and exposed read-only through
		/// CustomConnectionPoints, so callers edit its contents rather than replacing it.
		/// </summary>
		private CustomConnectionPointCollection customConnectionPoints;
		public PathShapeBlock()
		{
			// The handler is attached once here, so any add, remove or replace of a custom point
			// triggers a layout pass.
			customConnectionPoints = new CustomConnectionPointCollection(this);
			CustomConnectionPoints.CollectionChanged += customConnectionPoints_CollectionChanged;
		}

		void customConnectionPoints_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Adding or removing points changes the set of ports, so the layout has to be
			// recomputed.
			InvalidateLayout();
		}

		/// <summary>
		/// Rotation is in degrees: BuildLogicalBounds and DrawContent convert it with
		/// ConvertToRadians before use.
		/// </summary>
		public static readonly AutomatedPropertyKey RotationPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
		[UpdateConnections]
		[UpdatesVisuals(true)]
		public double Rotation
		{
			get
			{
				return (double)GetValue(RotationPropertyKey);
			}
			set
			{
				SetValue(RotationPropertyKey, value);
			}
		}

		[StoredProperty]
		public CustomConnectionPointCollection CustomConnectionPoints
		{
			get { return customConnectionPoints; }
		}


		public static readonly AutomatedPropertyKey FontFamilyPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = "Arial", IsNotNull = true)]
		[UpdatesVisuals]
		[Styled(typeof(ISupportText))]
		public string FontFamily
		{
			get
			{
				return (string)GetValue(FontFamilyPropertyKey);
			}
			set
			{
				SetValue(FontFamilyPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey FontSizePropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = 18.0, IsNotNull = true)]
		[UpdatesVisuals]
		[Styled(typeof(ISupportText))]
		public double FontSize
		{
			get
			{
				return (double)GetValue(FontSizePropertyKey);
			}
			set
			{
				SetValue(FontSizePropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey IsItalicPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		[Styled(typeof(ISupportText))]
		public bool IsItalic
		{
			get
			{
				return (bool)GetValue(IsItalicPropertyKey);
			}
			set
			{
				SetValue(IsItalicPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey IsBoldPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		[Styled(typeof(ISupportText))]
		public bool IsBold
		{
			get
			{
				return (bool)GetValue(IsBoldPropertyKey);
			}
			set
			{
				SetValue(IsBoldPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey IsUnderlinePropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		[Styled(typeof(ISupportText))]
		public bool IsUnderline
		{
			get
			{
				return (bool)GetValue(IsUnderlinePropertyKey);
			}
			set
			{
				SetValue(IsUnderlinePropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey IsStrikeThroughPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		[Styled(typeof(ISupportText))]
		public bool IsStrikeThrough
		{
			get
			{
				return (bool)GetValue(IsStrikeThroughPropertyKey);
			}
			set
			{
				SetValue(IsStrikeThroughPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey TextFillPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty]
		[UpdatesVisuals]
		[Styled(typeof(ISupportTextFill))]
		public FillPattern TextFill
		{
			get
			{
				return (FillPattern)GetValue(TextFillPropertyKey);
			}
			set
			{
				SetValue(TextFillPropertyKey, value);
			}
		}


		public static readonly AutomatedPropertyKey TextPropertyKey = new AutomatedPropertyKey();
		/// <summary>
		/// OutlineName is computed from Text, so a change to Text has to refresh it too.
		/// </summary>
		[AutomatedProperty(DefaultValue = "", IsNotNull = true)]
		[UpdatesPropertyAttribute("OutlineName")]
		[UpdatesVisuals]
		public string Text
		{
			get
			{
				return (string)GetValue(TextPropertyKey);
			}
			set
			{
				SetValue(TextPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey TextFormatPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty]
		[UpdatesVisuals]
		public TextFormat TextFormat
		{
			get
			{
				return (TextFormat)GetValue(TextFormatPropertyKey);
			}
			set
			{
				SetValue(TextFormatPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey TextPlacementPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = TextPlacement.Normal)]
		[UpdatesVisuals]
		public TextPlacement TextPlacement
		{
			get
			{
				return (TextPlacement)GetValue(TextPlacementPropertyKey);
			}
			set
			{
				SetValue(TextPlacementPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey TextAlignmentPropertyKey = new AutomatedPropertyKey();
		/// <summary>
		/// TextRelativePosition and TextPivotPosition are both derived from this value in Normal
		/// placement, which is why they are flagged for update.
		/// </summary>
		[AutomatedProperty(DefaultValue = TextAlign.Center, IsNotNull = true)]
		[UpdatesProperty(nameof(TextRelativePosition))]
		[UpdatesProperty(nameof(TextPivotPosition))]
		[UpdatesVisuals]
		public TextAlign TextAlignment
		{
			get
			{
				return (TextAlign)GetValue(TextAlignmentPropertyKey);
			}
			set
			{
				SetValue(TextAlignmentPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey VerticalAlignmentPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = VAlign.Center, IsNotNull = true)]
		[UpdatesProperty(nameof(TextRelativePosition))]
		[UpdatesProperty(nameof(TextPivotPosition))]
		[UpdatesVisuals]
		public VAlign VerticalAlignment
		{
			get
			{
				return (VAlign)GetValue(VerticalAlignmentPropertyKey);
			}
			set
			{
				SetValue(VerticalAlignmentPropertyKey, value);
			}
		}


		public static readonly AutomatedPropertyKey CustomTextMarginsPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty]
		[UpdatesVisuals]
		public Margins CustomTextMargins
		{
			get
			{
				return GetValue(CustomTextMarginsPropertyKey) as Margins;
			}
			set
			{
				SetValue(CustomTextMarginsPropertyKey, value);
			}
		}

		/// <summary>
		/// Falls back to Margins.Empty when no custom margins are set, so readers never get null.
		/// </summary>
		public Margins ActualTextMargins
		{
			get
			{
				return CustomTextMargins ?? Margins.Empty;
			}
		}

		/// <summary>
		/// The default is a fresh zero vector. It is only added to the text anchor in non-Normal
		/// placement; see DrawText.
		/// </summary>
		public static readonly AutomatedPropertyKey TextDisplacementPropertyKey = new AutomatedPropertyKey(new Vector2D());
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesProperty("TextPosition")]
		[UpdatesVisuals]
		public Vector2D TextDisplacement
		{
			get
			{
				return (Vector2D)GetValue(TextDisplacementPropertyKey);
			}
			set
			{
				SetValue(TextDisplacementPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey TextBackgroundPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty]
		[UpdatesVisuals]
		[Styled(typeof(ISupportTextBackground))]
		public FillPattern TextBackground
		{
			get
			{
				return (FillPattern)GetValue(TextBackgroundPropertyKey);
			}
			set
			{
				SetValue(TextBackgroundPropertyKey, value);
			}
		}

		public static readonly AutomatedPropertyKey TextOnPathPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		[UpdatesVisuals]
		public bool TextOnPath
		{
			get
			{
				return (bool)GetValue(TextOnPathPropertyKey);
			}
			set
			{
				SetValue(TextOnPathPropertyKey, value);
			}
		}

		/// <summary>
		/// Builds a label from the text's first line, capped at 25 characters, followed by the
		/// element name. For example, text "Hello\r\nWorld" with name "Box" gives "Hello...Box",
		/// and text "Hi" with name "Box" gives "Hi Box". Blank text yields just the name, and if
		/// that is also blank the result is "Unnamed shape".
		/// </summary>
		internal static string GetTextOutlineName(Element element, string text)
		{
			string result = "";
			if (!string.IsNullOrWhiteSpace(text))
			{
				int i = text.IndexOf('\r');
				if (i == -1)
				{
					i = text.Length;
				}
				// The cut index is the first carriage return or the text length, whichever comes
				// first, capped at 25. The "..." is added only when something was cut off;
				// otherwise a space separates text from name.
				i = Math.Min(25, i);
				result = text.Substring(0, i);
				if (i < text.Length)
				{
					result += "...";
				}
				else
				{
					result += " ";
				}
			}
			result += element.Name;
			if (!string.IsNullOrWhiteSpace(result))
			{
				return result;
			}
			return "Unnamed shape";
		}

		public override string OutlineName
		{
			get
			{
				return GetTextOutlineName(this, Text);
			}
		}

		/// <summary>
		/// In Normal placement the anchor follows the alignment settings. Otherwise it is the
		/// bottom-centre of the bounds, (0.5, 1) as fractions of the size. With a size of (100, 40)
		/// that becomes (50, 40) in DrawText, before TextDisplacement is added.
		/// </summary>
		public virtual Vector2D TextRelativePosition
		{
			get
			{
				if (TextPlacement == TextPlacement.Normal)
				{
					return new Vector2D(DrawingUtilities.TextAlignToDouble(TextAlignment), DrawingUtilities.VAlignToDouble(VerticalAlignment));
				}
				else
				{
					return new Vector2D(0.5, 1);
				}
			}
		}

		/// <summary>
		/// Paired with TextRelativePosition: outside Normal placement the pivot (0.5, 0) pins the
		/// text's top-centre to the shape's bottom-centre, so the label sits just under the shape.
		/// </summary>
		public virtual Vector2D TextPivotPosition
		{
			get
			{
				if (TextPlacement == TextPlacement.Normal)
				{
					return new Vector2D(DrawingUtilities.TextAlignToDouble(TextAlignment), DrawingUtilities.VAlignToDouble(VerticalAlignment));
				}
				else
				{
					return new Vector2D(0.5, 0);
				}
			}
		}

		/// <summary>
		/// Cached logical bounds. They are null until first requested and reset to null on every
		/// visual invalidation, so every reader must go through EnsureBounds.
		/// </summary>
		private LogicalBounds? bounds;
		protected override void OnInvalidateVisual()
		{
			base.OnInvalidateVisual();
			// Dropping the cache here means geometry, transform or rotation changes are picked up
			// on the next bounds request.
			bounds = null;
		}

		/// <summary>
		/// Collects sample points from every figure, mapped through Transform. Straight segments
		/// contribute both ends and curved ones contribute eleven Bézier samples. The oriented
		/// bounds around those points use the given rotation in degrees.
		/// </summary>
		public LogicalBounds BuildLogicalBounds(double rotation)
		{
			// A NaN rotation is treated as unrotated rather than passed on to the geometry code.
			if (double.IsNaN(rotation))
			{
				rotation = 0;
			}
			// A lone single-point path gets zero-size bounds at that point, since there is no
			// segment to sample.
			if (Figures.Count == 1 && Figures[0].Points.Count == 1)
			{
				return new LogicalBounds(Figures[0].Points[0].Position, Vector2D.Empty, rotation);
			}
			List<Vector2D> points = new List<Vector2D>();
			foreach (var fig in Figures)
			{
				// A closed figure has as many segments as points, because the last point connects
				// back to the first. An open one has one fewer: 4 points give 4 segments closed
				// and 3 open, and an empty open figure gives -1, so its loop does not run.
				int pointCount = IsClosed ? fig.Points.Count : fig.Points.Count - 1;
				for (int i = 0; i < pointCount; i++)
				{
					// The modulo wraps the final closing segment of a closed figure back to point
					// 0.
					int next = (i + 1) % fig.Points.Count;
					var pos0 = Transform.Apply(fig.Points[i].Position);
					var pos1 = Transform.Apply(PathShapeUtilities.GetNextControlPoint(fig.Points[i]));
					var pos2 = Transform.Apply(PathShapeUtilities.GetPreviousControlPoint(fig.Points[next]));
					var pos3 = Transform.Apply(fig.Points[next].Position);
					// The segment's curvature is decided by the destination point's Mode: anything
					// other than Linear is treated as a cubic Bézier using the two control points.
					if (fig.Points[next].Mode != PathPointMode.Linear)
					{
						// j runs 0..10, sampling t = 0, 0.1, ..., 1.0, so both endpoints are
						// included and the curve's bulge is approximated by eleven points.
						for (int j = 0; j <= 10; j++)
						{
							points.Add(GeometryUtilities.GetCubicBezierPoint(pos0, pos1, pos2, pos3, j * 1.0 / 10));
						}
					}
					else
					{
						points.Add(pos0);
						points.Add(pos3);
					}
				}
			}
			return LogicalBounds.BuildLogicalBoundsWithRotation(points, GeometryUtilities.ConvertToRadians(rotation));
		}

		public override Rectangle2D GetBoundingBox()
		{
			EnsureBounds();
			return bounds.Value.GetBoundingBox();
		}

		/// <summary>
		/// Builds the cache from the current Rotation only when it is empty; GetBoundingBox,
		/// GetLogicalBounds and SetLogicalBounds all depend on this.
		/// </summary>
		private void EnsureBounds()
		{
			if (bounds == null)
			{
				bounds = BuildLogicalBounds(Rotation);
			}
		}

		protected override void DrawContent(IDrawingContext context)
		{
			var geometry = CreateGeometryCore();
			if (geometry != null)
			{
				if (!Transform.IsIdentity())
				{
					geometry = TransformGeometryBuider.Transform(Transform, geometry);
				}
				var fill = Fill;
				// Only a closed, rotated shape with a non-solid fill gets its pattern rotated. A
				// solid fill looks the same at any angle, and an open path is drawn without fill.
				if (IsClosed && fill != null && !(fill is SolidFill) && Rotation != 0)
				{
					// The fill is rotated about (0.5, 0.5): translate the centre to the origin,
					// rotate, then translate back, so the pattern turns with the shape.
					var tr = AffineTransform.CreateTranslateTransform(-new Vector2D(0.5, 0.5)) *
								AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(Rotation)) *
								AffineTransform.CreateTranslateTransform(new Vector2D(0.5, 0.5));
					fill = fill.ApplyTransform(tr);
				}
				context.DrawGeometry(geometry, IsClosed ? fill : null, GetPen());
			}
		}

		public override void Draw(IDrawingContext context)
		{
			// Content and text are both drawn inside one opacity layer, so opacity and shadow
			// apply to the shape as a whole.
			context.StartOpacityLayer(Opacity, this.GetShadow());
			if (IsSketch)
			{
				DrawContent(new SketchDrawingContext(context));
			}
			else
			{
				DrawContent(context);
			}
			DrawText(context);
			context.EndOpacityLayer();
		}

		private void DrawText(IDrawingContext context)
		{
			if (!string.IsNullOrWhiteSpace(Text))
			{

				// Text on a path follows the shape's own geometry, is always left-aligned, and
				// ignores placement, margins and alignment settings.
				if (TextOnPath)
				{
					var path = CreateGeometry();
					context.DrawTextOnPath(Text, path, TextAlign.Left, this.GetFont(), TextFill, TextBackground, TextFormat);
				}
				else
				{
					var logicalBounds = GetLogicalBounds();
					// Text is laid out in local coordinates of the logical bounds, from (0,0) to
					// Size, and the group applies location and rotation so the label turns with
					// the shape.
					context.BeginTransformGroup(logicalBounds.Location, logicalBounds.Rotation);
					if (TextPlacement == TextPlacement.Normal)
					{
						var bounds = new Rectangle2D(Vector2D.Empty, logicalBounds.Size);
						if (CustomTextMargins != null)
						{
							bounds = CustomTextMargins.ApplyMargins(bounds);
						}
						// Margins can shrink the box to zero or negative size; in that case no
						// text is drawn at all.
						if (bounds.Width > 0 && bounds.Height > 0)
						{
							context.DrawText(Text, bounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
						}
					}
					else
					{
						// The anchor is the size scaled by the relative position, plus the
						// displacement. For example, size (100, 40), relative (0.5, 1) and
						// displacement (0, 5) give (50, 45).
						var position = logicalBounds.Size.MultiplyComponents(TextRelativePosition) + TextDisplacement;
						context.DrawText(Text, position, TextAlignment, TextPivotPosition, this.GetFont(), TextFill, TextBackground, TextFormat);
					}
					context.EndTransform();
				}
			}
		}

		public LogicalBounds GetLogicalBounds()
		{
			EnsureBounds();
			return bounds.Value;
		}


		public void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			EnsureBounds();
			// Computes the transform that maps the current bounds onto the requested ones. It is
			// composed into Transform, so figure point coordinates are left unchanged and only the
			// shape's transform moves.
			var tr = LogicalBounds.BuildAffineTransform(bounds.Value, newLogicalBounds);
			Transform = Transform * tr;
		}

		/// <summary>
		/// Fill space is the shape's axis-aligned bounding box, with no extra transform applied to
		/// the fill.
		/// </summary>
		Rectangle2D ISupportFillSpace.GetFillBounds()
		{
			return GetBoundingBox();
		}

		AffineTransform ISupportFillSpace.GetFillTransform()
		{
			return AffineTransform.CreateIdentity();
		}

		protected const string figurePortName = "figure";

		protected ConnectionPort CreateFigurePort()
		{
			// The port reads bounds through a lambda, so it always reflects the current cached
			// bounds rather than a snapshot.
			return new RectangleFigurePort(this, figurePortName, () => GetLogicalBounds());
		}

		protected override void RegisterPorts()
		{
			RegisterPort(CreateFigurePort());
		}

		/// <summary>
		/// Prefers the port named "figure", falls back to the first registered port, and returns
		/// null when there are none.
		/// </summary>
		public ConnectionPort FigurePort
		{
			get
			{
				if (Ports.Contains(figurePortName))
				{
					return Ports[figurePortName];
				}
				if (Ports.Count > 0)
				{
					return Ports.First();
				}
				return null;
			}
		}
		/// <summary>
		/// Creates one port per custom connection point, in collection order, each time it is
		/// enumerated.
		/// </summary>
		protected virtual IEnumerable<ConnectionPort> GetKnownCustomPorts()
		{
			foreach (var p in CustomConnectionPoints)
			{
				yield return p.GetPort();
			}
		}
		/// <summary>
		/// Base ports come first, then custom ones. Enumeration is lazy, so edits made to the
		/// collection before iterating are reflected.
		/// </summary>
		public override IEnumerable<ConnectionPort> GetKnownPorts()
		{
			foreach (var p in base.GetKnownPorts())
			{
				yield return p;
			}
			foreach (var p in GetKnownCustomPorts())
			{
				yield return p;
			}
		}

		public override ConnectionPort GetPort(string portId)
		{
			// Custom points are matched by Id first, so a custom point reusing a registered port
			// name takes precedence over it.
			foreach (var pt in CustomConnectionPoints)
			{
				if (pt.Id == portId)
				{
					return pt.GetPort();
				}
			}
			// A blank id selects a default port: the first custom point if there is one, otherwise
			// FigurePort, which may be null.
			if (string.IsNullOrWhiteSpace(portId))
			{
				if (CustomConnectionPoints.Count > 0)
				{
					return CustomConnectionPoints[0].GetPort();
				}
				return FigurePort;
			}
			return base.GetPort(portId);
		}

		/// <summary>
		/// Convenience factory returning a new block with the standard set of custom connection
		/// points.
		/// </summary>
		public static PathShapeBlock CreateWithStandardPorts()
		{
			return CustomConnectionPoint.CreateStandardPorts(new PathShapeBlock());
		}
	}
}
