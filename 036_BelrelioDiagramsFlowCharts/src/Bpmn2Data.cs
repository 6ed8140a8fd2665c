/*
 * Draws BPMN data objects: a page outline with a folded top-right corner, optionally overlaid with
 * an arrow in the band left of the fold and three vertical bars along the bottom. BpmnDataBase
 * rebuilds every polygon from Size on each draw, so nothing is cached between draws. Bpmn2Data
 * picks which overlays to draw from its stored Bpmn2DataType. The page outline is drawn first, so
 * the overlays sit on top of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    public enum Bpmn2DataType
    {
        Input,
        Output,
        Collection,
        Object,
        InputCollection,
        OutputCollection
    };

    public abstract class BpmnDataBase : TextBlockBase
    {
        /// <summary>
        /// Side length of the folded corner, 40% of the shorter side; for a 100 by 60 shape it is
        /// 24.
        /// </summary>
        protected double AbsoluteDisplacement => Math.Min(Size.X, Size.Y)*0.4;

        /// <summary>
        /// Page outline starting at the origin, with the top-right corner cut diagonally by
        /// AbsoluteDisplacement; for 100 by 60 the cut runs from (76, 0) to (100, 24).
        /// </summary>
        private List<Vector2D> GetPointsBody()
        {
            return
                new List<Vector2D>()
                {
                    new Vector2D(0, 0),
                    new Vector2D(Size.X - AbsoluteDisplacement, 0),
                    new Vector2D(Size.X, AbsoluteDisplacement),
                    new Vector2D(Size.X, Size.Y),
                    new Vector2D(0, Size.Y)
                };
        }

        /// <summary>
        /// Triangle of the folded flap, sharing the cut edge with the body and with its right angle
        /// at (Size.X - d, d).
        /// </summary>
        private List<Vector2D> GetPointsCorner()
        {
            return
                new List<Vector2D>()
                {
                    new Vector2D(Size.X - AbsoluteDisplacement, 0),
                    new Vector2D(Size.X, AbsoluteDisplacement),
                    new Vector2D(Size.X - AbsoluteDisplacement, AbsoluteDisplacement),
                };
        }

        /// <summary>
        /// Maps an arrow defined on a 100 by 100 grid into the strip beside the flap, above the
        /// fold depth.
        /// </summary>
        private Vector2D[] GetArrowGeometry()
        {
            var arrow = new Vector2D[]
            {
                new Vector2D(0, 35),
                new Vector2D(60, 35),
                new Vector2D(60, 0),
                new Vector2D(100, 50),
                new Vector2D(60, 100),
                new Vector2D(60, 65),
                new Vector2D(0, 65),
            };
            // The affine transform is fixed by three corners of the source square and of the
            // target rectangle, so the arrow is scaled separately in X and Y.
            var rect = new Rectangle2D(Vector2D.Empty, new Vector2D(100, 100));

            // Target box: width up to the flap, height equal to the fold size, inset by one eighth
            // on each axis; for 100 by 60 this gives width 76, height 24, margins 9.5 and 3, and a
            // box at (9.5, 3) of size 57 by 24.
            var width = Size.X - AbsoluteDisplacement;
            var height = AbsoluteDisplacement;
            var marginX = width/8;
            var marginY = height/8;

            var rect2 =
                new Rectangle2D(
                    marginX, marginY,
                    width - 2*marginX,
                    height);
            var transform =
                AffineTransform.CreateByPoints(rect.TopLeft, rect.TopRight, rect.BottomLeft,
                    rect2.TopLeft, rect2.TopRight, rect2.BottomLeft);

            // The array is overwritten in place and returned, so each call yields a fresh arrow
            // sized from the current Size.
            for (var i = 0; i < arrow.Length; i++)
            {
                arrow[i] = transform.Apply(arrow[i]);
            }
            return arrow;
        }

        protected void DrawShape(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPointsBody());
            this.DrawPolygon(context, GetPointsCorner());
        }

        protected void DrawInput(IDrawingContext context)
        {
            // Same arrow as DrawOutput but without the explicit fill, so input and output differ
            // only in how the arrow is filled.
            this.DrawPolygon(context, GetArrowGeometry());
        }

        protected void DrawOutput(IDrawingContext context)
        {
            // Passing Stroke as the fill paints the arrow solid in the outline colour.
            this.DrawPolygon(context, GetArrowGeometry(), Stroke);
        }

        protected void DrawCollection(IDrawingContext context)
        {
            // Each bar is one fifth of a third of the width wide and 23% of the height tall, and
            // the first starts at one third of the width and three quarters of the height.
            var rectangle =
                new Rectangle2D(
                    Size.X/3, 0.75*Size.Y,
                    Size.X/3/5, 0.23*Size.Y);
            // Each bar moves right by twice its width, leaving one-width gaps; for a width of 150
            // the bars start at x = 50, 70 and 90, each 10 wide, so the last ends at 100.
            for (var i = 0; i < 3; i++)
            {
                this.DrawRectangle(context, rectangle.Location, rectangle.Size, Stroke, 0);
                rectangle.Location += new Vector2D(rectangle.Width*2, 0);
            }
        }
    }

    [StoredClass("Bpmn2.Data")]
    public class Bpmn2Data : BpmnDataBase
    {
        [AutomatedProperty(DefaultValue = Bpmn2DataType.Object, IsNotNull = true)]
        [UpdatesVisuals]
        public Bpmn2DataType Bpmn2DataType
        {
            get
            {
                return (Bpmn2DataType) GetValue(Bpmn2DataTypePropertyKey);
            }
            set { SetValue(Bpmn2DataTypePropertyKey, value); }
        }
        
        protected override void DrawContent(IDrawingContext context)
        {
            // Object, the stored default, matches no case and draws only the page; the combined
            // kinds draw the arrow before the bars.
            DrawShape(context);
            switch (Bpmn2DataType)
            {
                case Bpmn2DataType.Input:
                    DrawInput(context);
                    return;
                case Bpmn2DataType.Output:
                    DrawOutput(context);
                    return;
                case Bpmn2DataType.Collection:
                    DrawCollection(context);
                    return;
                case Bpmn2DataType.InputCollection:
                    DrawInput(context);
                    DrawCollection(context);
                    return;
                case Bpmn2DataType.OutputCollection:
                    DrawOutput(context);
                    DrawCollection(context);
                    return;
            }
        }

        public static String GetCaptionType(Bpmn2DataType dataType)
        {
            // Returns the member's name, such as Input; Enum.GetName returns null for a value that
            // has no named member.
            return System.Enum.GetName(typeof(Bpmn2DataType), dataType);
        }

        /// <summary>
        /// Key under which GetValue and SetValue keep the data type.
        /// </summary>
        public static readonly AutomatedPropertyKey Bpmn2DataTypePropertyKey =
            new AutomatedPropertyKey();
    }
}
