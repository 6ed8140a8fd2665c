/*
 * Draws one snap segment as a line. On each update it places its point at the centre of the
 * segment's box in view coordinates, sets Start to Vector2D.Empty and sets End to the box's view
 * size. For hint segments it also offsets the line and adds caps at both ends. Each geometry
 * property raises a change notification on every assignment, even when the value is unchanged.
 */
using System;

namespace Belrelio.Drawing
{
    public class SnapAdorner : PointAdornerBase
    {
        private const double CapLength = 10.0;
        /// <summary>
        /// Caps meet the line at 45 degrees.
        /// </summary>
        private const double CapAngle = Math.PI / 4;
        private Vector2D start;
        private Vector2D end;
        private Vector2D startCap1;
        private Vector2D startCap2;
        private Vector2D endCap1;
        private Vector2D endCap2;
        private bool showCaps;

        public SnapAdorner(IContainer container, IDrawingElement element, SnapSegment segment)
            : base(container, element, "", InvalidateMode.Geometry | InvalidateMode.Update)
        {
            this.Segment = segment;
        }

        public SnapSegment Segment { get; private set; }

        public Vector2D Start
        {
            get
            {
                return this.start;
            }
            set
            {
                this.start = value;
                this.RaisePropertyChanged("Start");
            }
        }

        public Vector2D End
        {
            get
            {
                return this.end;
            }
            set
            {
                this.end = value;
                this.RaisePropertyChanged("End");
            }
        }

        public Vector2D StartCap1
        {
            get
            {
                return this.startCap1;
            }
            set
            {
                this.startCap1 = value;
                this.RaisePropertyChanged("StartCap1");
            }
        }

        public Vector2D StartCap2
        {
            get
            {
                return this.startCap2;
            }
            set
            {
                this.startCap2 = value;
                this.RaisePropertyChanged("StartCap2");
            }
        }

        public Vector2D EndCap1
        {
            get
            {
                return this.endCap1;
            }
            set
            {
                this.endCap1 = value;
                this.RaisePropertyChanged("EndCap1");
            }
        }

        public Vector2D EndCap2
        {
            get
            {
                return this.endCap2;
            }
            set
            {
                this.endCap2 = value;
                this.RaisePropertyChanged("EndCap2");
            }
        }

        public bool ShowCaps
        {
            get
            {
                return this.showCaps;
            }
            set
            {
                this.showCaps = value;
                this.RaisePropertyChanged("ShowCaps");
            }
        }

        protected override void UpdateCore()
        {
            // The segment's two ends span this box, and its centre becomes the adorner point.
            Rectangle2D r = new Rectangle2D(this.Segment.Start, (this.Segment.End - this.Segment.Start)).GetPositiveRectangle();

            this.Point = this.View.ToView(r.Center);

            this.Start = Vector2D.Empty;
            this.End = this.View.SizeToView(r.Size);

            // Caps are computed only for hint segments; otherwise the previous cap values are left
            // as they were.
            this.ShowCaps = this.Segment.IsHint;

            if (this.ShowCaps)
            {
                Vector2D delta = this.End - this.Start;

                Vector2D cap;
                cap = delta.SwapComponents();
                // Builds the perpendicular offset, CapLength × sin 45°, about 7.07 long. For a
                // horizontal segment 100 wide, delta (100,0) swaps to (0,100) and rescales to
                // about (0,7.07).
                cap = cap.GetReScaleVector(CapLength * Math.Sin(CapAngle));
                // Absolute components keep the shift non-negative on both axes whichever way the
                // segment runs.
                Vector2D me = cap.AbsComponents();
                this.Start += me;
                this.End += me;

                cap = delta.GetReScaleVector(CapLength);
                // The two cap directions are the segment direction turned by plus and minus 45
                // degrees, each CapLength long.
                Vector2D cap1 = cap.Rotate(CapAngle);

                cap = delta.GetReScaleVector(CapLength);
                Vector2D cap2 = cap.Rotate(-Math.PI / 4);

                this.StartCap1 = this.Start + cap1;
                this.StartCap2 = this.Start + cap2;
                // End caps subtract the same vectors, so they mirror the start caps.
                this.EndCap1 = this.End - cap1;
                this.EndCap2 = this.End - cap2;
            }
        }

        public override string GetStyle()
        {
            return "Snap";
        }
    }
}
