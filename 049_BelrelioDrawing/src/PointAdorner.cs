/*
 * A draggable handle for one point of a drawing element. It reads and writes the point in model
 * coordinates through getter and setter delegates, and shows it in view coordinates. A drag is
 * MouseDown, any number of MouseMove calls, then MouseUp. MouseDown opens a ChangeTracker
 * operation and stores the start positions; each move recomputes the point from those starts and
 * writes it through the setter, snapped if enabled; MouseUp closes the operation. AdornerStyle
 * chooses both the control style and the cursor.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
namespace Belrelio.Drawing
{
    public class PointAdorner : PointAdornerBase
    {
        /// <summary>
        /// These delegates come from the creator. setPoint changes the element itself, and getPoint
        /// is read again on every UpdateProperties.
        /// </summary>
        private Func<Vector2D> getPoint;
        private Action<Vector2D> setPoint;
        private double cursorAngle;
        private bool pressed;
        /// <summary>
        /// These hold the mouse position and the model point captured at MouseDown. Every move is
        /// measured from them, so offsets never pile up across moves.
        /// </summary>
        private Vector2D startMousePosition;
        private Vector2D startControlPoint;

        public PointAdorner(IContainer container, IDrawingElement element, Func<Vector2D> getPoint, Action<Vector2D> setPoint, string pointTriggers,
            bool supportSnap = true, PointAdornerStyle adornerStyle = PointAdornerStyle.MainPoint, InvalidateMode invalidateMode = InvalidateMode.None)
            : base(container, element, pointTriggers, invalidateMode)
        {
            SupportSnap = supportSnap;
            this.getPoint = getPoint;
            this.setPoint = setPoint;
            AdornerStyle = adornerStyle;
        }

        public bool SupportSnap { get; private set; }
        public PointAdornerStyle AdornerStyle { get; private set; }

        /// <summary>
        /// Raises change notification only when the angle actually differs.
        /// </summary>
        public double CursorAngle
        {
            get
            {
                return cursorAngle;
            }
            private set
            {
                if (cursorAngle != value)
                {
                    cursorAngle = value;
                    RaisePropertyChanged("CursorAngle");
                }
            }
        }
        /// <summary>
        /// Reads the point from the element and stores it in Point in view coordinates.
        /// </summary>
        protected override void UpdateProperties()
        {
            Point = View.ToView(getPoint());
        }
        /// <summary>
        /// Writes through to the element, then refreshes Point, so Point matches the new value
        /// immediately.
        /// </summary>
        protected void SetPoint(Vector2D point)
        {
            setPoint(point);
            UpdateProperties();
        }

        public override void MouseDown(MouseData data)
        {
            base.MouseDown(data);
            pressed = true;
            // The operation opened here stays open until MouseUp, grouping every intermediate
            // point change of the drag.
            ChangeTracker.BeginOperation();
            startMousePosition = data.Position;
            startControlPoint = View.ToModel(Point);
        }
        public override void MouseMove(MouseData data)
        {
            if (pressed)
            {
                // The mouse offset since MouseDown is converted to a model-size offset and added
                // to the start point. If SizeToModel maps a view offset (40, 0) to (20, 0), a
                // start point (10, 10) becomes (30, 10); with SupportSnap on, SnapService may
                // replace that result.
                Vector2D newPoint = startControlPoint + View.SizeToModel(data.Position - startMousePosition);
                if (SupportSnap)
                {
                    SetPoint(SnapService.SnapPoint(newPoint));
                }
                else
                {
                    SetPoint(newPoint);
                }
            }
        }
        public override void MouseUp(MouseData data)
        {
            base.MouseUp(data);
            // The pressed check keeps EndOperation paired with the BeginOperation from MouseDown,
            // so a MouseUp with no MouseDown before it ends nothing.
            if (pressed)
            {
                pressed = false;
                ChangeTracker.EndOperation();
            }
        }

        /// <summary>
        /// Each of the five listed styles maps to its own adorner style; any other value gives
        /// null.
        /// </summary>
        public override Style GetControlStyle()
        {
            switch (AdornerStyle)
            {
                case PointAdornerStyle.MainPoint:
                    return AdornerStyles.ControlPoint;
                case PointAdornerStyle.SubPoint:
                    return AdornerStyles.ControlSubPoint;
                case PointAdornerStyle.OffsetSubPoint:
                    return AdornerStyles.ControlOffsetSubPoint;
                case PointAdornerStyle.MoveX:
                    return AdornerStyles.MoveX;
                case PointAdornerStyle.MoveY:
                    return AdornerStyles.MoveY;
            }
            return null;
        }

        /// <summary>
        /// MoveX and MoveY use the resize cursor, turned by CursorAngle 0 or 90. Every other style
        /// uses the move cursor and leaves CursorAngle as it was.
        /// </summary>
        protected override Style GetCursorStyle()
        {
            switch (AdornerStyle)
            {
                case PointAdornerStyle.MoveX:
                    {
                        CursorAngle = 0;
                        return CursorStyles.Resize;
                    }
                case PointAdornerStyle.MoveY:
                    {
                        CursorAngle = 90;
                        return CursorStyles.Resize;
                    }
            }
            return CursorStyles.Move;
        }


        /// <summary>
        /// Builds an adorner from one expression: its property name becomes the trigger string, the
        /// compiled expression becomes the getter, and a setter is generated from the same
        /// expression.
        /// </summary>
        public static PointAdorner Create<ElementType>(IContainer container, ElementType element, Expression<Func<ElementType, Vector2D>> pointSelector, bool supportSnap = true, PointAdornerStyle adornerStyle = PointAdornerStyle.MainPoint) where ElementType : IDrawingElement
        {
            string pointTriggers = pointSelector.GetPropertyName();
            var getPoint = pointSelector.Compile();
            var setPoint = pointSelector.CreateSetter();
            return new PointAdorner(container, element, () => getPoint(element), x => setPoint(element, x), pointTriggers, supportSnap, adornerStyle);
        }
    }
}
