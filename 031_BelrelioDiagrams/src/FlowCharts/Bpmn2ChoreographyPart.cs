using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The choreography part is scalable composite block part of the BPMN2 choreography.
    /// </summary>
    [StoredClass("Bpmn2.ChoreographyPart")]
    public class Bpmn2ChoreographyPart : ScalableCompositeBlockPart
    {
        /// <summary>
        /// Автоматически реализуемый флаг Gray.
        /// </summary>
        public static readonly AutomatedPropertyKey IsGrayPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets whether the part is filled with gray.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool IsGray
        {
            get
            {
                return (bool)GetValue(IsGrayPropertyKey);
            }
            set
            {
                SetValue(IsGrayPropertyKey, value);
            }
        }

        /// <summary>
        /// Автоматически реализуемый маркер активности.
        /// </summary>
        /// <remarks>
        /// This field supports automatic property.
        /// </remarks>
        public static readonly AutomatedPropertyKey Bpmn2ActivityMarkerPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets image inside rectangle for the Bpmn 2.0 Activity icons.
        /// </summary>
        [AutomatedProperty(DefaultValue = Bpmn2ActivityMarker.Empty, IsNotNull = true)]
        [UpdatesVisuals]
        public Bpmn2ActivityMarker Bpmn2ActivityMarker
        {
            get => (Bpmn2ActivityMarker)GetValue(Bpmn2ActivityMarkerPropertyKey);
            set => SetValue(Bpmn2ActivityMarkerPropertyKey, value);
        }


        /// <inheritdoc/>
        protected override void DrawContent(IDrawingContext context)
        {
            var bounds = Bounds;
            // Gray parts ignore Fill and use dark gray; 15 is passed to the round border geometry
            // for both the fill and the outline.
            context.DrawGeometry(GetRoundBorderGeometry(true, 15),IsGray? new SolidFill(Color.DarkGray) :Fill, this.GetPen());
            // Empty draws no marker here, even though Bpmn2Activity would draw a task marker for
            // Empty.
            if (Bpmn2ActivityMarker != Bpmn2ActivityMarker.Empty) 
            {
                // The temporary activity is only used to draw the marker; its stroke is forced
                // solid whatever this part's pattern is.
                var activity = new Bpmn2Activity
                {
                    Bpmn2ActivityMarker = Bpmn2ActivityMarker,
                    Size = bounds.Size,
                    Fill = Fill,
                    Stroke = Stroke,
                    StrokeWidth = StrokeWidth,
                    StrokePattern = LinePattern.Solid
                };
                // Moves the origin to the part's bounds because the activity draws relative to its
                // own size starting at zero.
                context.StartTransform(AffineTransform.CreateTranslateTransform(bounds.Location));
                activity.DrawImage(context);
                context.EndTransform();
            }
        }
    }
}
