using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// THe activity block for the BPMN 2.0.
    /// </summary>
    [StoredClass("Bpmn2.Activity")]
    public class Bpmn2Activity : BpmnActivityBase
    {
        /// <summary>
        /// Автоматически реализуемый маркер активности.
        /// </summary>
        /// <remarks>
        /// This field supports automatic property.
        /// </remarks>
        public static readonly AutomatedPropertyKey Bpmn2ActivityMarkerPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Автоматически реализуемый тип задачи.
        /// </summary>
        /// <remarks>
        /// This field supports automatic property.
        /// </remarks>
        public static readonly AutomatedPropertyKey Bpmn2TaskTypePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Автоматически реализуемый тип активности.
        /// </summary>
        /// <remarks>
        /// This field supports automatic property.
        /// </remarks>
        public static readonly AutomatedPropertyKey Bpmn2ActivityKindPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets default margins for the internal text block. By default, 4 points indent from each border are used.
        /// </summary>
        public override Margins DefaultTextMargins
        {
            // Transaction and CallActivity borders are inset by Clearance, so the text moves in by
            // the same amount; for example with Clearance 3 the margin is 7 on every side.
            get
            {
                var margin = 4.0;
                if (Bpmn2ActivityKind == Bpmn2ActivityKind.Transaction || Bpmn2ActivityKind == Bpmn2ActivityKind.CallActivity)
                    margin += Clearance;
                return new(margin);
            }
        }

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

        /// <summary>
        /// Gets or sets the BPMN activity task type.
        /// </summary>
        [AutomatedProperty(DefaultValue = Bpmn2TaskType.Empty, IsNotNull = true)]
        [UpdatesVisuals]
        public Bpmn2TaskType Bpmn2TaskType
        {
            get => (Bpmn2TaskType)GetValue(Bpmn2TaskTypePropertyKey);
            set => SetValue(Bpmn2TaskTypePropertyKey, value);
        }

        /// <summary>
        /// Gets or sets the BPMN activity kind.
        /// </summary>
        [AutomatedProperty(DefaultValue = Bpmn2ActivityKind.Task, IsNotNull = true)]
        [UpdatesVisuals]
        public Bpmn2ActivityKind Bpmn2ActivityKind
        {
            get => (Bpmn2ActivityKind)GetValue(Bpmn2ActivityKindPropertyKey);
            set => SetValue(Bpmn2ActivityKindPropertyKey, value);
        }
        /// <summary>
        /// Draws a BPMN task image.
        /// </summary>
        public void DrawImage(IDrawingContext context)
        {
            // Public so Bpmn2ChoreographyPart can draw only the marker on its own bounds.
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
        /// An unlisted kind draws no border, leaving only the marker and task icon.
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

        private void DrawTaskType(IDrawingContext context)
        {
            switch(Bpmn2TaskType)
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
        /// <inheritdoc/>
        protected override void DrawContent(IDrawingContext context)
        {
            // Order matters: border first, then marker and task icon on top, then the attached
            // event last so it overlaps the border.
            DrawBorder(context);
            DrawImage(context);
            DrawTaskType(context);
            // Without ShowEvent the event circle and icon properties have no effect on drawing.
            if (!ShowEvent)
                return;
            // Places the event circle of size S with its center offset by S/2, at three quarters
            // of the width near the bottom edge.
            var center = new Vector2D(Size.X * 0.75 - S / 2, Size.Y - S / 2);
            // A temporary Bpmn2Event copies this block's stroke and fill so the attached event
            // matches the activity's style.
            var ev = new Bpmn2Event()
            {
                Bpmn2EventCircleType = Bpmn2EventCircleType,
                Bpmn2EventImageType = Bpmn2EventImageType,
                Size = new(S, S),
                Stroke = Stroke,
                StrokePattern = StrokePattern,
                StrokeWidth = StrokeWidth,
                Fill = Fill,
            };            
            // Every StartTransform is paired with EndTransform so the translation does not leak
            // into later drawing.
            context.StartTransform(AffineTransform.CreateTranslateTransform(center));
            ev.DrawCompleteEvent(context);
            context.EndTransform();
        }
        /// <summary>
        /// Return caption for the specified BPMN 2.0 task kind.
        /// </summary>
        public static string GetKindCaption(Bpmn2ActivityKind activityKind)
        {
            // Captions are enum member names; an undefined value yields null.
            return Enum.GetName(typeof(Bpmn2ActivityKind), activityKind);
        }
        /// <summary>
        /// Return caption for the specified BPMN 2.0 task marker.
        /// </summary>
        public static string GetMarkerCaption(Bpmn2ActivityMarker activityMarker)
        {
            return Enum.GetName(typeof(Bpmn2ActivityMarker), activityMarker);
        }
        /// <summary>
        /// Return caption for the specified BPMN 2.0 task type.
        /// </summary>
        public static string GetTaskTypeCaption(Bpmn2TaskType taskType)
        {
            return Enum.GetName(typeof(Bpmn2TaskType), taskType);
        }
        /// <summary>Автоматически реализуемый тип события.</summary>
        public static readonly AutomatedPropertyKey Bpmn2EventCircleTypePropertyKey = new AutomatedPropertyKey();
        /// <summary>Gets or sets the BPMN2 event type for the event sub process.</summary>
        [AutomatedProperty(DefaultValue = Bpmn2EventCircleType.StartTopLevel, IsNotNull = true)]
        [UpdatesVisuals]
        public Bpmn2EventCircleType Bpmn2EventCircleType
        {
            get => (Bpmn2EventCircleType)GetValue(Bpmn2EventCircleTypePropertyKey);
            set => SetValue(Bpmn2EventCircleTypePropertyKey, value);
        }

        /// <summary>Автоматически реализуемый тип картинки в круге.</summary>
        public static readonly AutomatedPropertyKey Bpmn2EventImageTypePropertyKey = new AutomatedPropertyKey();
        /// <summary>Gets or sets the BPMN 2 event icon for the event sub process.</summary>
        [AutomatedProperty(DefaultValue = Bpmn2EventImageType.None, IsNotNull = true)]
        [UpdatesVisuals]
        public Bpmn2EventImageType Bpmn2EventImageType
        {
            get => (Bpmn2EventImageType)GetValue(Bpmn2EventImageTypePropertyKey);
            set => SetValue(Bpmn2EventImageTypePropertyKey, value);
        }
    }
}
