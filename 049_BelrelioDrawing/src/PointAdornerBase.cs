/*
 * Adorner base for a single handle placed at a point with a rotation. Subclasses supply
 * UpdateProperties, which recomputes Point and Angle. It runs on activation, on UpdatePosition,
 * when the element reports a property named in the point triggers, and when the element itself is
 * invalidated with a mode sharing a bit with the filter. CreateUIElement binds the handle control
 * to Point, Angle and ToolTip.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Drawing
{
    public abstract class PointAdornerBase : Adorner
    {
        private string[] pointTriggers;
        private InvalidateMode invalidationFilter;
        private Vector2D point;
        private double angle;

        protected abstract void UpdateProperties();


        /// <summary>
        /// pointTriggers must not be null. It is split on ',' and the names are matched exactly, as
        /// in the base class.
        /// </summary>
        public PointAdornerBase(IContainer container, IDrawingElement element, string pointTriggers, InvalidateMode invalidationFilter)
            : base(container, element)
        {
            this.pointTriggers = pointTriggers.Split(',');
            this.invalidationFilter = invalidationFilter;
        }

        public Vector2D Point
        {
            get
            {
                return point;
            }
            protected set
            {
                if(point != value)
                {
                    point = value;
                    RaisePropertyChanged("Point");
                }
            }
        }

        public double Angle
        {
            get
            {
                return angle;
            }
            protected set
            {
                if(angle != value)
                {
                    angle = value;
                    RaisePropertyChanged("Angle");
                }
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            UpdateProperties();
        }

        protected override void OnElementPropertyChanged(string propertyName)
        {
            // The base runs first, so visibility is refreshed before the point. A name in both
            // trigger lists runs both updates.
            base.OnElementPropertyChanged(propertyName);
            foreach(var n in pointTriggers)
            {
                if(n == propertyName)
                {
					UpdateProperties();
					break;
                }
            }
        }

        protected override void OnElementInvalidated(IDrawingElement invalidatedElement, InvalidateMode mode)
        {
            // Events about other elements are ignored. The mode is a flag set, so any overlapping
            // bit triggers an update.
            if(invalidatedElement == Element && ((mode & invalidationFilter) != 0))
            {
                UpdateProperties();
            }
        }

        protected internal override void UpdatePosition()
        {
            UpdateProperties();
        }

        /// <summary>
        /// Scales the relative position by the bounds size, adds the displacement, then rotates
        /// around Location by Rotation degrees. Example: size (100,50), relative (1,0.5), no
        /// displacement and rotation 90 give x0=100, y0=25, cos 0 and sin 1, so the result is
        /// Location + (-25, 100).
        /// </summary>
        protected Vector2D GetPoint(LogicalBounds bounds, Vector2D relativePosition, Vector2D absolutePositionDisplacement)
        {            
            var x0 = bounds.Size.X * relativePosition.X + absolutePositionDisplacement.X;
            var y0 = bounds.Size.Y * relativePosition.Y + absolutePositionDisplacement.Y;
            var angle = bounds.Rotation * (Math.PI / 180.0);
            var cosAngle = Math.Cos(angle);
            var sinAngle = Math.Sin(angle);
            return new Vector2D(
                bounds.Location.X +  x0 * cosAngle - y0 * sinAngle,
                bounds.Location.Y +  x0 * sinAngle + y0 * cosAngle);
        }

        /// <summary>
        /// The Move cursor replaces the base Select cursor.
        /// </summary>
        protected override Style GetCursorStyle()
        {
            return CursorStyles.Move;
        }

        public override FrameworkElement CreateUIElement()
        {
            AdornerControl resizeControl = CreateAdornerControl();
            resizeControl.Style = GetControlStyle();
            BindingHelper.SetBinding(resizeControl, AdornerControl.PointProperty, "Point", null, null, BindingMode.OneWay);
            BindingHelper.SetBinding(resizeControl, AdornerControl.AngleProperty, "Angle", null, null, BindingMode.OneWay);
            BindingHelper.SetBinding(resizeControl, ToolTipService.ToolTipProperty, "ToolTip", null, null, BindingMode.OneWay);
            return resizeControl;
        }

        public abstract Style GetControlStyle();
    }
}
