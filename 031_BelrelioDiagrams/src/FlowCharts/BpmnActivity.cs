/*
 * Renders a BPMN activity box in three steps: a border that doubles when the activity is a
 * transaction, a marker chosen by the activity type, and optionally a small event symbol on the
 * bottom edge. DrawContent runs these steps in that order, so later parts paint over earlier ones.
 * For the event, it builds a temporary BpmnEvent and copies this shape's event settings and its
 * stroke and fill style onto it. It then calls the event's public DrawCompleteEvent under a
 * translation, so the event code works in its own local coordinates.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Bpmn.Activity")]
    public class BpmnActivity : BpmnActivityBase
    {
        /// <summary>
        /// Each property keeps its value in the property store under its static key. The getter's
        /// cast depends on the stored value having the property's type, which the declared non-null
        /// default supplies.
        /// </summary>
        public static readonly AutomatedPropertyKey BpmnActivityTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = BpmnActivityType.Task, IsNotNull = true)]
        [UpdatesVisuals]
        public BpmnActivityType BpmnActivityType
        {
            get => (BpmnActivityType)GetValue(BpmnActivityTypePropertyKey);
            set => SetValue(BpmnActivityTypePropertyKey, value);
        }

        /// <summary>
        /// The transaction border adds a second rectangle inset by Clearance, so the text margin
        /// grows by the same amount to keep text off the inner line.
        /// </summary>
        public override Margins DefaultTextMargins => IsTransaction ? new Margins(4 + Clearance) : new Margins(4);

        public static readonly AutomatedPropertyKey IsTransactionPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool IsTransaction
        {
            get => (bool)GetValue(IsTransactionPropertyKey);
            set => SetValue(IsTransactionPropertyKey, value);
        }

        public static readonly AutomatedPropertyKey BpmnEventCircleTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = BpmnEventCircleType.CatchingStart, IsNotNull = true)]
        [UpdatesVisuals]
        public BpmnEventCircleType BpmnEventCircleType
        {
            get => (BpmnEventCircleType)GetValue(BpmnEventCircleTypePropertyKey);
            set => SetValue(BpmnEventCircleTypePropertyKey, value);
        }

        public static readonly AutomatedPropertyKey BpmnEventImageTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = BpmnEventImageType.Plain, IsNotNull = true)]
        [UpdatesVisuals]
        public BpmnEventImageType BpmnEventImageType
        {
            get => (BpmnEventImageType)GetValue(BpmnEventImageTypePropertyKey);
            set => SetValue(BpmnEventImageTypePropertyKey, value);
        }

        /// <summary>
        /// Task and ExpandedSubprocess share one marker; an activity type not listed here draws no
        /// marker.
        /// </summary>
        private void DrawImage(IDrawingContext context)
        {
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

        private void Border(IDrawingContext context)
        {
            DrawOneRectangle(context, 0);
            if (IsTransaction)
            {
                DrawOneRectangle(context, Clearance);
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            Border(context);
            DrawImage(context);
            if (!ShowEvent)
                return;
            // Places an S by S event box centred on the bottom edge at three quarters of the
            // width. For Size 120 by 80 and S 20, the box starts at (80, 70) and its centre is
            // (90, 80).
            var eventLocation = new Vector2D(Size.X * 0.75 - S / 2, Size.Y - S / 2);
            var be = new BpmnEvent();
            be.BpmnEventCircleType = BpmnEventCircleType;
            be.BpmnEventImageType = BpmnEventImageType;
            be.Size = new Vector2D(S, S);
            be.Stroke = this.Stroke;
            be.StrokePattern = this.StrokePattern;
            be.StrokeWidth = this.StrokeWidth;
            be.Fill = this.Fill;
            // StartTransform and EndTransform are paired so the offset applies only to the event
            // drawing.
            context.StartTransform(AffineTransform.CreateTranslateTransform(eventLocation));
            be.DrawCompleteEvent(context);
            context.EndTransform();
        }

        public static string GetTypeCaption(BpmnActivityType activityType)
        {
            // Returns the enum member's name as the caption, or null when the value is not a
            // defined member.
            return Enum.GetName(typeof(BpmnActivityType), activityType);
        }
    }
}
