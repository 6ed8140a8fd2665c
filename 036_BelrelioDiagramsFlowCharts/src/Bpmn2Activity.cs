/*
 * Draws a BPMN 2 activity shape whose appearance is set by five enum properties, each stored in
 * the property system under its own static key. DrawContent draws the border for the activity
 * kind, then the marker, then the task-type icon. If ShowEvent is set, it also draws a small event
 * circle on the bottom edge. That circle is drawn by a temporary Bpmn2Event that copies this
 * shape's event types, stroke and fill. Three static helpers turn the enum values into captions by
 * taking their member names.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Bpmn2.Activity")]
    public class Bpmn2Activity : BpmnActivityBase
    {
        public override Margins TextMargins
        {
            get
            {
                // Transaction and CallActivity borders take extra room inside the shape, so their
                // text is kept Clearance further in; with Clearance 3, all four margins become 7
                // instead of 4.
                return (Bpmn2ActivityKind == Bpmn2ActivityKind.Transaction) || (Bpmn2ActivityKind == Bpmn2ActivityKind.CallActivity) 
                    ? new Margins(4 + Clearance)
                    : new Margins(4);
            }
        }

        /// <summary>
        /// Key under which GetValue and SetValue store the marker; the getter casts the stored
        /// object back to the enum.
        /// </summary>
        public static readonly AutomatedPropertyKey Bpmn2ActivityMarkerPropertyKey = new AutomatedPropertyKey();
        /// <summary>
        /// The value is never null, so a new activity starts with the Empty marker, which DrawImage
        /// draws with DrawMarkerTask.
        /// </summary>
        [AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2ActivityMarker.Empty)]
        [UpdatesVisuals]
        public Bpmn2ActivityMarker Bpmn2ActivityMarker
        {
            get { return (Bpmn2ActivityMarker)GetValue(Bpmn2ActivityMarkerPropertyKey); }
            set { SetValue(Bpmn2ActivityMarkerPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey Bpmn2TaskTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2TaskType.Empty)]
        [UpdatesVisuals]
        public Bpmn2TaskType Bpmn2TaskType
        {
            get { return (Bpmn2TaskType)GetValue(Bpmn2TaskTypePropertyKey); }
            set { SetValue(Bpmn2TaskTypePropertyKey, value); }
        }

        /// <summary>
        /// Kind selects the border in DrawBorder and also decides the text margins in TextMargins.
        /// </summary>
        public static readonly AutomatedPropertyKey Bpmn2ActivityKindPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2ActivityKind.Task)]
        [UpdatesVisuals]
        public Bpmn2ActivityKind Bpmn2ActivityKind
        {
            get { return (Bpmn2ActivityKind)GetValue(Bpmn2ActivityKindPropertyKey); }
            set { SetValue(Bpmn2ActivityKindPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey Bpmn2EventCircleTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2EventCircleType.StartTopLevel)]
        [UpdatesVisuals]
        public Bpmn2EventCircleType Bpmn2EventCircleType
        {
            get { return (Bpmn2EventCircleType)GetValue(Bpmn2EventCircleTypePropertyKey); }
            set { SetValue(Bpmn2EventCircleTypePropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey Bpmn2EventImageTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2EventImageType.None)]
        [UpdatesVisuals]
        public Bpmn2EventImageType Bpmn2EventImageType
        {
            get { return (Bpmn2EventImageType)GetValue(Bpmn2EventImageTypePropertyKey); }
            set { SetValue(Bpmn2EventImageTypePropertyKey, value); }
        }

        /// <summary>
        /// Dispatches on the marker; a value that matches no case draws no marker at all.
        /// </summary>
        public void DrawImage(IDrawingContext context)
        {
            switch (Bpmn2ActivityMarker)
            {
                case Bpmn2ActivityMarker.Empty:
                    DrawMarkerTask(context);
                    break;
                case Bpmn2ActivityMarker.Parallel:
                    DrawMarkerMultipleInstances(context);
                    break;
                case Bpmn2ActivityMarker.SubProcess:
                    DrawMarkerCollapsedSubprocess(context);
                    break;
                case Bpmn2ActivityMarker.Loop:
                    DrawMarkerLoop(context);
                    break;
                case Bpmn2ActivityMarker.AdHoc:
                    DrawMarkerAdHocSubprocess(context);
                    break;
                case Bpmn2ActivityMarker.Sequental:
                    DrawMarkerSequental(context);
                    break;
                case Bpmn2ActivityMarker.Compensation:
                    DrawMarkerCompensation(context);
                    break;
            }
        }

        /// <summary>
        /// Kinds not listed here draw no border.
        /// </summary>
        private void DrawBorder(IDrawingContext context)
        {
            switch (Bpmn2ActivityKind)
            {
                case Bpmn2ActivityKind.Task:
                    DrawBorderTask(context);
                    break;
                case Bpmn2ActivityKind.Transaction:
                    DrawBorderTransaction(context);
                    break;
                case Bpmn2ActivityKind.EventSubProcess:
                    DrawBorderEventSubProcess(context);
                    break;
                case Bpmn2ActivityKind.CallActivity:
                    DrawBorderCallActivity(context);
                    break;
            }
        }

        /// <summary>
        /// Task types not listed here draw no icon; Empty still calls its own drawing method.
        /// </summary>
        private void DrawTaskType(IDrawingContext context)
        {
            switch (Bpmn2TaskType)
            {
                case Bpmn2TaskType.Empty:
                    DrawTaskTypeEmpty(context);
                    break;
                case Bpmn2TaskType.Send:
                    DrawTaskTypeSend(context);
                    break;
                case Bpmn2TaskType.Receive:
                    DrawTaskTypeReceive(context);
                    break;
                case Bpmn2TaskType.User:
                    DrawTaskTypeUser(context);
                    break;
                case Bpmn2TaskType.Manual:
                    DrawTaskTypeManual(context);
                    break;
                case Bpmn2TaskType.Business:
                    DrawTaskTypeBusiness(context);
                    break;
                case Bpmn2TaskType.Service:
                    DrawTaskTypeService(context);
                    break;
                case Bpmn2TaskType.Script:
                    DrawTaskTypeScript(context);
                    break;
            }
        }

        /// <summary>
        /// Border, marker and task-type icon are always drawn, in this order, before the optional
        /// event.
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
            DrawBorder(context);
            DrawImage(context);
            DrawTaskType(context);

            if (!ShowEvent)
            {
                return;
            }

            // Places the S-by-S event so that its center sits at three quarters of the width on
            // the bottom edge; for Size 100×60 and S 20, location is (65, 50) and the circle spans
            // x 65–85 and y 50–70.
            var location = new Vector2D((Size.X*0.75) - S/2, Size.Y - S/2);
            var bpmn2Event = new Bpmn2Event();
            bpmn2Event.Bpmn2EventCircleType = Bpmn2EventCircleType;
            bpmn2Event.Bpmn2EventImageType = Bpmn2EventImageType;
            bpmn2Event.Size = new Vector2D( S, S);
            bpmn2Event.Stroke = Stroke;
            bpmn2Event.StrokePattern = StrokePattern;
            bpmn2Event.StrokeWidth = StrokeWidth;
            bpmn2Event.Fill = Fill;
            // The translation lets the event draw from its own origin; the Pop call is needed so
            // the transform does not carry over into later drawing.
            context.PushTransform(AffineTransform.CreateTranslateTransform(location));
            bpmn2Event.DrawCompleteEvent(context);
            context.Pop();
        }

        /// <summary>
        /// Enum.GetName returns the member's identifier, for example "CallActivity", and returns
        /// null for a value the enum does not define.
        /// </summary>
        public static string GetKindCaption(Bpmn2ActivityKind activityKind)
        {
            return Enum.GetName(typeof (Bpmn2ActivityKind), activityKind);
        }

        public static string GetMarkerCaption(Bpmn2ActivityMarker activityMarker)
        {
            return Enum.GetName(typeof(Bpmn2ActivityMarker), activityMarker);
        }

        public static string GetTaskTypeCaption(Bpmn2TaskType taskType)
        {
            return Enum.GetName(typeof(Bpmn2TaskType), taskType);
        }
    }
}
