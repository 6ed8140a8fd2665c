/*
 * History pseudo-state: a full circle with the keyword H* for deep history or H for any other
 * kind, centred in the shape.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.History.
    /// </summary>
    [StoredClass("Uml.History")]
    public class UmlHistory : SquareTextBlockBase
    {
        [AutomatedProperty(IsNotNull = false), UpdatesVisuals]
        public UmlHistoryKind HistoryKind
        {
            get => (UmlHistoryKind)GetValue(HistoryKindPropertyKey) ;
            set => SetValue(HistoryKindPropertyKey,value);
        }

        /// <summary>
        /// Deep is the default history kind.
        /// </summary>
        public static readonly AutomatedPropertyKey HistoryKindPropertyKey = new(UmlHistoryKind.Deep);

        protected string Keyword => HistoryKind == UmlHistoryKind.Deep ? "H*" : "H";
        protected override void DrawContent(IDrawingContext context)
        {
            DrawFullCircle(context);
            // The font size is a third of the shorter side, never below 2; e.g. 30 by 45 gives 10,
            // while 4 by 4 gives 2.
            double fontSize = Math.Max(Math.Min(Size.X, Size.Y) / 3, 2);
            // The keyword is drawn in the stroke colour on a transparent background, centred both
            // ways in the full size.
            context.DrawText(Keyword, new Rectangle2D(Vector2D.Empty, Size), VAlign.Center, TextAlign.Center,
                new Font(FontFamily, fontSize), Stroke, FillPattern.Transparent, TextFormat);
        }
    }
}
