/*
 * Provides the drawing routine shared by mockup shapes, plus three simple mockups: a bar chart, a
 * color picker and a group box. Draw sets up the shape's transform and opacity layer and can wrap
 * the context for a sketch look. It then calls the subclass's DrawContent. The fill properties
 * derive lighter or darker shades from a solid Fill for subclasses to use.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    public class MockupBase : TextBlockBase
    {
        public override void Draw(IDrawingContext context)
        {
            // The transform and opacity layer are closed in reverse order after DrawContent, so
            // subclasses draw relative to the shape's Location and Rotation.
            context.BeginTransformGroup(Location, Rotation);
            context.StartOpacityLayer(Opacity, this.GetShadow());
            if (IsSketch)
            {
                DrawContent(new SketchDrawingContext(context));
            }
            else
            {
                DrawContent(context);
            }
            context.EndOpacityLayer();
            context.EndTransform();
        }

        /// <summary>
        /// This is the default fill for foreground parts and the fallback for the shade properties
        /// when Fill is not solid.
        /// </summary>
        protected virtual FillPattern ForeFill
        {
            get { return FillPattern.White; }
        }

        protected virtual FillPattern BackFill1
        {
            get { return GetBackFill(0.9); }
        }

        protected virtual FillPattern BackFill2
        {
            get { return GetBackFill(0.7); }
        }

        protected virtual FillPattern ForeFill1
        {
            get { return GetBackFill(1.1); }
        }

        protected virtual FillPattern ForeFill2
        {
            get { return GetBackFill(1.2); }
        }

        /// <summary>
        /// Scales each RGB channel of a solid Fill by factor, clamps it to 0–255 and keeps alpha.
        /// For example, red 200 at 1.2 gives 240, while 220 gives 255. Other fill types return
        /// ForeFill, which subclasses may override.
        /// </summary>
        private FillPattern GetBackFill(double factor)
        {
            if (Fill is SolidFill)
            {
                Color c = (Fill as SolidFill).Color;
                return new SolidFill(Color.FromArgb(c.A,
                                                    (byte)MathUtilities.Clamp(c.R * factor, 0, 255),
                                                    (byte)MathUtilities.Clamp(c.G * factor, 0, 255),
                                                    (byte)MathUtilities.Clamp(c.B * factor, 0, 255)));
            }
            return ForeFill;
        }

        protected override void DrawContent(IDrawingContext context)
        {
        }

        protected void DrawText(IDrawingContext context, string text, Vector2D location, Vector2D size)
        {
            context.DrawText(text, new Rectangle2D(location, size), VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground);
        }
    }

    [StoredClass("Mockup.Chart")]
    public class MockupChart : MockupBase
    {
        public MockupChart()
        {
            TextPlacement = TextPlacement.Separate;
        }

        [AutomatedProperty(DefaultValue = Direction.Right, IsNotNull = true)]
        [UpdatesVisuals]
        public Direction Orientation
        {
            get { return (Direction)GetValue(OrientationPropertyKey); }
            set { SetValue(OrientationPropertyKey, value); }
        }

        /// <summary>
        /// Draws an axis along the x = 0 and y = Size.Y edges, then four bars that alternate
        /// BackFill1 and Fill. Each bar is given by its centre and thickness across the bars and
        /// its length along them, all as fractions of the shape.
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
            context.DrawPolyline(new Vector2D[] { new Vector2D(0, 0), new Vector2D(0, Size.Y), new Vector2D(Size.X, Size.Y) }, this.GetPen());
            DrawRectangle(context, 0.24, 0.11, 0.5, BackFill1);
            DrawRectangle(context, 0.36, 0.11, 0.6, Fill);
            DrawRectangle(context, 0.64, 0.11, 0.9, BackFill1);
            DrawRectangle(context, 0.76, 0.11, 0.8, Fill);
            this.DrawText(context);
        }

        /// <summary>
        /// For Right, bars extend along x from 0. For Down, they rest on the y = Size.Y edge and
        /// extend back toward 0. Other orientations draw no bars. With centre 0.24 and thickness
        /// 0.11, a bar spans 0.185 to 0.295 of the cross size.
        /// </summary>
        private void DrawRectangle(IDrawingContext context, double center, double perpendicular, double parallel, FillPattern fill)
        {
            switch (Orientation)
            {
                case Direction.Right:
                    context.DrawRectangle(new Vector2D(0, Size.Y * (center - perpendicular / 2)), 
                        new Vector2D(Size.X * parallel, Size.Y * perpendicular), 0, fill, this.GetPen());
                    break;
                case Direction.Down:
                    context.DrawRectangle(new Vector2D(Size.X * (center - perpendicular / 2), Size.Y - Size.Y * parallel),
                        new Vector2D(Size.X * perpendicular, Size.Y * parallel), 0, fill, this.GetPen());
                    break;
            }
        }

        public static readonly AutomatedPropertyKey OrientationPropertyKey = new AutomatedPropertyKey();
    }

    [StoredClass("Mockup.ColorPicker")]
    public class MockupColorPicker : MockupBase
    {
        public MockupColorPicker()
        {
            TextPlacement = TextPlacement.Separate;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
            // The triangle's middle point lies at 1.1 of the height, so the marker reaches 0.1 of
            // the height past the shape's edge.
            this.DrawPolygon(context, Stroke, new[] { Size.MultiplyComponents(0.7, 0.9), Size.MultiplyComponents(0.8, 1.1), Size.MultiplyComponents(0.9, 0.9) });
            this.DrawText(context);
        }
    }

    [StoredClass("Mockup.Groupbox")]
    public class MockupGroupbox : MockupBase
    {
        public MockupGroupbox()
        {
            TextAlignment = TextAlign.Left;
            VerticalAlignment = VAlign.Top;
        }

        /// <summary>
        /// The caption inset is 10, or an eighth of the width when the box is narrower than 80.
        /// </summary>
        protected virtual double HorizontalIndent
        {
            get { return System.Math.Min(10, Size.X / 8); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            Font font = this.GetFont();
            var textSize = context.MeasureText(Text, font, null);
            double startPos = 0;
            // This picks where the gap in the top border begins. For example, a box 200 wide with
            // a centred caption 50 wide has an indent of 10, so the gap runs from max(10, 75) = 75
            // to 125.
            switch (TextAlignment)
            {
                case TextAlign.Left:
                    startPos = HorizontalIndent;
                    break;
                case TextAlign.Center:
                    startPos = System.Math.Max(HorizontalIndent, Size.X / 2 - textSize.X / 2);
                    break;
                case TextAlign.Right:
                    startPos = System.Math.Max(HorizontalIndent, Size.X - HorizontalIndent - textSize.X);
                    break;
            }
            double endPos = System.Math.Min(Size.X, startPos + textSize.X);
            // The top border runs at half the caption height, capped at 0.9 of the box, so it
            // passes through the caption's middle.
            double textHeight = System.Math.Min(Size.Y * 0.9, textSize.Y / 2);
            context.DrawRectangle(new Vector2D(0, textHeight), new Vector2D(Size.X, Size.Y - textHeight),
                HorizontalIndent / 2, Fill, Pen.Transparent);
            // The border begins at the gap's start, runs round the box and ends at endPos, leaving
            // an opening where the caption sits.
            context.DrawPolyline(new Vector2D[]
                {
                    new Vector2D(startPos, textHeight),
                    new Vector2D(0, textHeight),
                    new Vector2D(0, Size.Y),
                    new Vector2D(Size.X, Size.Y),
                    new Vector2D(Size.X, textHeight),
                    new Vector2D(endPos, textHeight)
                }, this.GetPen());
            // The caption fills the top band between the two indents, and its alignment matches
            // the gap computed above.
            DrawText(context, Text, new Vector2D(HorizontalIndent, 0), new Vector2D(Size.X - 2 * HorizontalIndent, textSize.Y));
        }
    }
}
