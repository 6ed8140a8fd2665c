using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Bpmn.Activity")]
    public class BpmnActivity : BpmnActivityBase
    {
        public static readonly AutomatedPropertyKey BpmnActivityTypePropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey IsTransactionPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey BpmnEventCircleTypePropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey BpmnEventImageTypePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// A transaction adds an inner border Clearance inside the outer one, so text is pushed in
        /// by that amount as well.
        /// </summary>
        public override Margins TextMargins
        {
            get { return IsTransaction ? new Margins(4 + Clearance) : new Margins(4); }
        }

        [AutomatedProperty(IsNotNull = true, DefaultValue = BpmnActivityType.Task), UpdatesVisuals]
        public BpmnActivityType BpmnActivityType
        {
            get { return (BpmnActivityType)GetValue(BpmnActivityTypePropertyKey); }
            set { SetValue(BpmnActivityTypePropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true, DefaultValue = false), UpdatesVisuals]
        public bool IsTransaction
        {
            get { return (bool)GetValue(IsTransactionPropertyKey); }
            set { SetValue(IsTransactionPropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true, DefaultValue = BpmnEventCircleType.CatchingStart), UpdatesVisuals]
        public BpmnEventCircleType BpmnEventCircleType
        {
            get { return (BpmnEventCircleType)GetValue(BpmnEventCircleTypePropertyKey); }
            set { SetValue(BpmnEventCircleTypePropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true, DefaultValue = BpmnEventImageType.Plain), UpdatesVisuals]
        public BpmnEventImageType BpmnEventImageType
        {
            get { return (BpmnEventImageType)GetValue(BpmnEventImageTypePropertyKey); }
            set { SetValue(BpmnEventImageTypePropertyKey, value); }
        }

        private void DrawImage(IDrawingContext context)
        {
            // Task and ExpandedSubprocess share one marker. An unlisted type draws no marker.
            switch (BpmnActivityType)
            {
                case BpmnActivityType.Task:
                case BpmnActivityType.ExpandedSubprocess:
                    DrawMarkerTask(context);
                    break;

                case BpmnActivityType.MultipleInstances:
                    DrawMarkerMultipleInstances(context);
                    break;

                case BpmnActivityType.CollapsedSubprocess:
                    DrawMarkerCollapsedSubprocess(context);
                    break;

                case BpmnActivityType.Loop:
                    DrawMarkerLoop(context);
                    break;

                case BpmnActivityType.AdHocSubprocess:
                    DrawMarkerAdHocSubprocess(context);
                    break;
            }
        }

        /// <summary>
        /// Outer border always; a second inset rectangle only marks a transaction.
        /// </summary>
        private void Border(IDrawingContext context)
        {
            DrawOneRectangle(context, 0);
            if (IsTransaction)
                DrawOneRectangle(context, Clearance);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            Border(context);
            DrawImage(context);
            if (ShowEvent)
            {
                // Centres an S-by-S event on the bottom edge, three quarters of the way across.
                Vector2D displacementVector = new Vector2D(Size.X * 0.75 - S / 2, Size.Y - S / 2);
                // A temporary event built for each draw and never added to the diagram; it copies
                // this activity's stroke and fill so the badge matches.
                var ev = new BpmnEvent()
                {
                    BpmnEventCircleType = BpmnEventCircleType,
                    BpmnEventImageType = BpmnEventImageType,
                    Size = new Vector2D(S, S),
                    Stroke = this.Stroke,
                    StrokePattern = this.StrokePattern,
                    StrokeWidth = this.StrokeWidth,
                    Fill = this.Fill,
                };
                // Draws the event in its own coordinates. The Pop must pair with this push, or
                // later drawing stays shifted.
                context.PushTransform(AffineTransform.CreateTranslateTransform(displacementVector));
                ev.DrawCompleteEvent(context);
                context.Pop();
            }
        }

        public static string GetTypeCaption(BpmnActivityType activityType)
        {
            return System.Enum.GetName(typeof(BpmnActivityType), activityType);
        }
    }
}
