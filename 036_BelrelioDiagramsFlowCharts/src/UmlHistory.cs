/*
 * Draws a UML history pseudostate as a full circle with its keyword centred inside: H, or H* for
 * deep history. HistoryKind defaults to Deep.
 */
using System;
using System.Linq;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.History")]
    public class UmlHistory : SquareTextBlockBase
    {
        public static readonly AutomatedPropertyKey HistoryKindPropertyKey = new AutomatedPropertyKey(UmlHistoryKind.Deep);

        [AutomatedProperty(IsNotNull = false)]
        [UpdatesVisuals]
        public UmlHistoryKind HistoryKind
        {
            get { return (UmlHistoryKind)GetValue(HistoryKindPropertyKey); }
            set { SetValue(HistoryKindPropertyKey, value); }
        }

        protected string Keyword
        {
            get
            {
                // Deep maps to H*, and any other kind maps to H.
                switch (HistoryKind)
                {
                    case UmlHistoryKind.Deep:
                        return "H*";
                    default:
                        return "H";
                }
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawFullCircle(context);
            // Font size is a third of the smaller side, never below 2: a 60 by 45 block gives 15,
            // and a 4 by 4 block gives 2.
            var r = Math.Max(Math.Min(Size.X, Size.Y) / 3, 2);
            context.DrawText(Keyword, new Rectangle2D(Vector2D.Empty, Size), VAlign.Center, TextAlign.Center, new Font(FontFamily, r), Stroke, FillPattern.Transparent);
        }
    }
}
