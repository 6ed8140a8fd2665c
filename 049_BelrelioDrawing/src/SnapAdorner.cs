/*
 * Draws a snap guide for a SnapSegment on the view's adorner layer, with caps at both ends when
 * the segment is a hint. UpdateProperties places the adorner at the segment's center in view
 * coordinates and fills Start, End and the cap points for the template to use. AddControl puts
 * such an adorner's control on the layer, and RemoveContrtol takes it off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Belrelio;
namespace Belrelio.Drawing
{
    public class SnapAdorner : PointAdornerBase
    {
        /// <summary>
        /// Each cap is CapLength units long and leaves the segment at CapAngle, π/4 (45°), on
        /// either side.
        /// </summary>
        private const double CapLength = 10.0;
        private const double CapAngle = Math.PI / 4;
        private SnapSegment segment;
        private Vector2D start;
        private Vector2D end;
        private Vector2D startCap1;
        private Vector2D startCap2;
        private Vector2D endCap1;
        private Vector2D endCap2;
        private bool showCaps;
        public SnapAdorner(IContainer container, IDrawingElement element)
            : base(container, element, "", InvalidateMode.Changes | InvalidateMode.Always)
        {
        }

        /// <summary>
        /// Unlike the PointAdorner properties, these setters always notify, even when the value is
        /// unchanged.
        /// </summary>
        public SnapSegment Segment
        {
            get
            {
                return segment;
            }
            set
            {
                segment = value;
                RaisePropertyChanged("Segment");
            }
        }
        public Vector2D Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
                RaisePropertyChanged("Start");
            }
        }
        public Vector2D End
        {
            get
            {
                return end;
            }
            set
            {
                end = value;
                RaisePropertyChanged("End");
            }
        }
        public Vector2D StartCap1
        {
            get
            {
                return startCap1;
            }
            set
            {
                startCap1 = value;
                RaisePropertyChanged("StartCap1");
            }
        }
        public Vector2D StartCap2
        {
            get
            {
                return startCap2;
            }
            set
            {
                startCap2 = value;
                RaisePropertyChanged("StartCap2");
            }
        }

        public Vector2D EndCap1
        {
            get
            {
                return endCap1;
            }
            set
            {
                endCap1 = value;
                RaisePropertyChanged("EndCap1");
            }
        }
        public Vector2D EndCap2
        {
            get
            {
                return endCap2;
            }
            set
            {
                endCap2 = value;
                RaisePropertyChanged("EndCap2");
            }
        }
        public bool ShowCaps
        {
            get
            {
                return showCaps;
            }
            set
            {
                showCaps = value;
                RaisePropertyChanged("ShowCaps");
            }
        }

        protected override void UpdateProperties()
        {
            // The rectangle from Segment.Start to Segment.End passes through GetPositiveRectangle
            // before its center and size are used. Point becomes the center in view coordinates,
            // and End becomes the size converted to view units.
            Rectangle2D segmentRect = new Rectangle2D(Segment.Start, Segment.End - Segment.Start).GetPositiveRectangle();
            Point = View.ToView(segmentRect.Center);
            Start = Vector2D.Empty;
            End = View.SizeToView(segmentRect.Size);
            // Caps are computed only for hint segments; otherwise the earlier cap points stay as
            // they were.
            ShowCaps = Segment.IsHint;
            if (ShowCaps)
            {
                Vector2D dir = End - Start;
                Vector2D swappedDir = dir.SwapComponents();
                // The offset runs across the segment, with length CapLength·sin(π/4) ≈ 7.07 and
                // nonnegative components. For a span of (100, 0), the swapped direction (0, 100)
                // rescales to (0, 7.07), and both ends shift by that amount.
                Vector2D startOffset = swappedDir.GetReScaleVector(CapLength * Math.Sin(CapAngle)).AbsComponents();
                Start += startOffset;
                End += startOffset;
                // Both caps are CapLength long and turned by plus and minus CapAngle from the
                // segment direction. They are added at Start and subtracted at End, so each pair
                // points back along the segment from its end.
                Vector2D cap = dir.GetReScaleVector(CapLength);
                Vector2D cap1 = cap.Rotate(CapAngle);
                Vector2D cap2 = dir.GetReScaleVector(CapLength).Rotate(-CapAngle);
                StartCap1 = Start + cap1;
                StartCap2 = Start + cap2;
                EndCap1 = End - cap1;
                EndCap2 = End - cap2;
            }
        }
        public override Style GetControlStyle()
        {
            return AdornerStyles.SnapSegment;
        }

        /// <summary>
        /// Segment is set before CreateUIElement, because UpdateProperties reads it with no null
        /// check. The returned control is the one RemoveContrtol later takes.
        /// </summary>
        public static AdornerControl AddControl(IContainer container, IDrawingElement element, SnapSegment segment)
        {
            SnapAdorner adorner = new SnapAdorner(container, element);
            adorner.Segment = segment;
            AdornerControl control = adorner.CreateUIElement() as AdornerControl;
            container.Resolve<IViewService>().ViewSurface.AdornersLayer.Children.Add(control);
            return control;
        }

        /// <summary>
        /// Removes only the given control from the adorner layer.
        /// </summary>
        public static void RemoveContrtol(IContainer container, AdornerControl adornerControl)
        {
            container.Resolve<IViewService>().ViewSurface.AdornersLayer.Children.Remove(adornerControl);
        }
    }
}
