using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.Visio {
	/// <summary>
	/// A shape imported from Visio: its geometry, fill and pen as SVG content drawn in the
	/// block's own coordinates, and its text, text style and connection points as a text block.
	/// </summary>
	[StoredClass("Visio.VisioBlock")]
	public class VisioBlock : TextBlockBase {
		public static readonly AutomatedPropertyKey SvgContentPropertyKey = new AutomatedPropertyKey("");

		private readonly SvgPresenter presenter = new SvgPresenter();

		[AutomatedProperty]
		[UpdatesVisuals]
		public string SvgContent {
			get { return GetValue<string>(SvgContentPropertyKey); }
			set { SetValue(SvgContentPropertyKey, value); }
		}

		public static readonly AutomatedPropertyKey SvgSizePropertyKey = new AutomatedPropertyKey(new Vector2D());

		/// <summary>
		/// The size the SVG content was drawn for; the content is scaled from it to Size.
		/// </summary>
		[AutomatedProperty]
		[UpdatesVisuals]
		public Vector2D SvgSize {
			get { return (Vector2D)GetValue(SvgSizePropertyKey); }
			set { SetValue(SvgSizePropertyKey, value); }
		}

		/// <summary>
		/// Takes bounds, fill, pen, text and connection points from the Visio shape; offset is the
		/// position of the parent group's origin in Visio page units.
		/// </summary>
		public void ApplyProperties(VisioShape shape, VisioDocument document, IVisioConverter converter, Vector2D offset) {
			VisioUtils.ApplyLogicalBounds(this, shape, converter, offset);
			SvgSize = converter.ConvertVector(shape.Size);
			VisioUtils.ApplyFill(this, shape, converter);
			VisioUtils.ApplyPen(this, shape, document, converter);
			VisioUtils.ApplyTextStyle(this, shape, document, converter);
			VisioUtils.ApplyTextAlign(this, shape, document);
			VisioUtils.ApplyText(this, shape);
			CustomTextMargins = VisioUtils.ConvertMargins(shape, converter);
			VisioUtils.ApplyPorts(this, shape, document);
		}

		protected override void DrawContent(IDrawingContext context) {
			if (string.IsNullOrEmpty(SvgContent)) {
				return;
			}
			var scale = new Vector2D(1, 1);
			if (SvgSize.X > 0 && SvgSize.Y > 0) {
				scale = Size.DivideComponents(SvgSize);
			}
			// Scaling the geometry rather than the context keeps the stroke widths.
			GeometryTransformDrawingContext innerContext = new GeometryTransformDrawingContext(context);
			innerContext.StartTransform(AffineTransform.CreateScaleTransform(scale));
			presenter.Draw(innerContext, SvgContent);
			innerContext.EndTransform();
		}
	}
}
