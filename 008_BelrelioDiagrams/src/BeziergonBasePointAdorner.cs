using System;
using System.ComponentModel;

namespace Belrelio.Diagrams
{
    #region BeziergonBasePointAdorner.cs
    /// <summary>
    /// Represents adorner which controls a base point of the <see cref="Beziergon" />.
    /// </summary>
    public class BeziergonBasePointAdorner : global::Belrelio.Drawing.PointAdorner
    {
        readonly BeziergonAdornerGroup adornerGroup;
        readonly BeziergonPoint beziergonPoint;
        readonly int index;
        /// <summary>
        /// Pointer travel in view units below which a mouse up on a selected point counts as a
        /// click rather than a drag.
        /// </summary>
        const double MouseDelta = 5;
        global::Belrelio.Vector2D startMousePosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="BeziergonBasePointAdorner"/> class.
        /// </summary>
        /// <param name="container">Specifies a container that manages dependency injection.</param>
        /// <param name="element">Specifies the associated <see cref="Beziergon" />.</param>
        /// <param name="adornerGroup">Specifies the <see cref="BeziergonAdornerGroup" /> to which this instance belongs.</param>
        /// <param name="beziergonPoint">Specifies the associated <see cref="BeziergonPoint" />.</param>
        /// <param name="index">Specifies the index of the <see cref="BeziergonPoint" />.</param>
        public BeziergonBasePointAdorner(global::Belrelio.IContainer container, Beziergon element, BeziergonAdornerGroup adornerGroup, BeziergonPoint beziergonPoint, int index)
            : base(container, element, () => element.Transform.Apply(beziergonPoint.Position), value => { }, "IsLocked,Transform", false, global::Belrelio.Drawing.PointAdornerStyle.Square, global::Belrelio.Drawing.InvalidateMode.None)
        {
            this.adornerGroup = adornerGroup;
            this.beziergonPoint = beziergonPoint;
            this.index = index;
        }

        Beziergon Beziergon => (Beziergon)Element;

        /// <summary>
        /// Gets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected => adornerGroup.SelectedSet.Contains(index);

        /// <summary>
        /// Updates the state of adorner.
        /// </summary>
        public void UpdateState()
        {
            IsHighlighted = IsSelected;

            RaisePropertyChanged(nameof(IsSelected));
        }

        /// <summary>
        /// Recalculates values based on associated <see cref="Beziergon" />.
        /// </summary>
        protected override void UpdateCore()
        {
            base.UpdateCore();

            IsLocked = Element.IsLocked;

            UpdateState();
        }

        /// <summary>
        /// Gets style for this instance.
        /// </summary>
        /// <returns>Returns name of style.</returns>
        public override string GetStyle()
        {
            return "ControlPoint";
        }

        /// <summary>
        /// Performs actions when the <see cref="Element" /> receives the mouse down event.
        /// </summary>
        /// <param name="data">Contains information about a mouse event.</param>
        public override void MouseDown(global::Belrelio.Drawing.MouseData data)
        {
            base.MouseDown(data);

            // Folding the transform in first lets the move operate on positions that already
            // include it.
            Beziergon.ResetTransform();

            // A press on an already selected point only records the position, so dragging moves
            // the whole selection; the click test happens on mouse up.
            if (adornerGroup.SelectedSet.Contains(index))
            {
                startMousePosition = data.Position;
            }
            else
            {
                 // SelectMany from the tool acts like a held shift key, adding to the selection.
                 adornerGroup.SelectPoint(index, data.ShiftPressed || adornerGroup.Tool.SelectMany);
                 UpdateState();
            }

            // The tool is told about the move after the transform is reset and the selection
            // changes, so it starts from the positions and the points that the drag moves.
            adornerGroup.Tool.PointMoveStart(data, index);
        }

        /// <summary>
        /// Performs actions when the mouse pointer moves.
        /// </summary>
        /// <param name="data">Contains information about a mouse event.</param>
        public override void MouseMove(global::Belrelio.Drawing.MouseData data)
        {
            adornerGroup.Tool.PointMoveProgress(data);
        }

        /// <summary>
        /// Performs actions when the <see cref="Element" /> receives the mouse up event.
        /// </summary>
        /// <param name="data">Contains information about a mouse event.</param>
        public override void MouseUp(global::Belrelio.Drawing.MouseData data)
        {
            Beziergon.ResetTransform();

            base.MouseUp(data);

            adornerGroup.Tool.PointMoveEnd();

            if (adornerGroup.SelectedSet.Contains(index))
            {
                // Releasing a selected point without dragging, e.g. moved 3 units when the limit
                // is 5, reselects it; without shift this narrows the selection to just this point.
                if ((startMousePosition - data.Position).Length < MouseDelta)
                {
                    adornerGroup.SelectPoint(index, data.ShiftPressed);
                    UpdateState();
                }
            }
        }

        /// <summary>
        /// Performs actions when the associated <see cref="Element" /> is activated.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            // Paired with removal in OnDeactivate; without it the point would keep the adorner
            // alive and invalidate it after deactivation.
            beziergonPoint.PropertyChanged += BeziergonBasePointAdorner_PropertyChanged;
        }

        protected override void OnDeactivate()
        {
            beziergonPoint.PropertyChanged -= BeziergonBasePointAdorner_PropertyChanged;
            base.OnDeactivate();
        }

        void BeziergonBasePointAdorner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Invalidate();
        }
    }
    #endregion BeziergonBasePointAdorner.cs

    #region BeziergonControlPointAdorner.cs
    /// <summary>
    /// Represents an <see cref="Adorner" />, which controls the position of
    /// a control point of a <see cref="BeziergonPoint" />.
    /// </summary>
    public class BeziergonControlPointAdorner : global::Belrelio.Drawing.PointAdorner
    {
        readonly BeziergonPoint beziergonPoint;
        readonly BeziergonControlPointKind kind;
        global::Belrelio.Vector2D point2;

        /// <summary>
        /// Initializes a new instance of the <see cref="BeziergonControlPointAdorner"/> class.
        /// </summary>
        /// <param name="container">Specifies a container that manages dependency injection.</param>
        /// <param name="element">Specifies the associated <see cref="Beziergon" />.</param>
        /// <param name="beziergonPoint">Specifies the associated <see cref="BeziergonPoint" />.</param>
        /// <param name="kind">Specifies the <see cref="BeziergonControlPointKind" />.</param>
        public BeziergonControlPointAdorner(global::Belrelio.IContainer container, Beziergon element, BeziergonPoint beziergonPoint, BeziergonControlPointKind kind)
            : base(container, element, () => GetPoint(element, beziergonPoint, kind), point => SetPoint(beziergonPoint, kind, point), "Transform", false, global::Belrelio.Drawing.PointAdornerStyle.Rhomb, global::Belrelio.Drawing.InvalidateMode.None)
        {
            this.beziergonPoint = beziergonPoint;
            this.kind = kind;
        }

        /// <summary>
        /// Gets or sets the <see cref="global::Belrelio.Vector2D" />. The value is same as
        /// <see cref="Point" /> but with change direction.
        /// </summary>
        public global::Belrelio.Vector2D Point2
        {
            get { return point2; }
            set
            {
                if (point2 != value)
                {
                    point2 = value;
                    RaisePropertyChanged(nameof(Point2));
                }
            }
        }

        /// <summary>
        /// Recalculates values based on associated <see cref="Beziergon" />.
        /// </summary>
        protected override void UpdateCore()
        {
            base.UpdateCore();
            // Negated displacement gives the opposite direction from the base point, in view size
            // units.
            Point2 = View.SizeToView(-beziergonPoint.GetControlPointDisplacement(kind));
        }

        /// <summary>
        /// Gets style for this instance.
        /// </summary>
        /// <returns>Returns name of style.</returns>
        public override string GetStyle()
        {
            return "CurvedPoint";
        }

        static global::Belrelio.Vector2D GetPoint(Beziergon beziergon, BeziergonPoint beziergonPoint, BeziergonControlPointKind kind)
        {
            return beziergon.Transform.Apply(beziergonPoint.GetControlPoint(kind));
        }

        static void SetPoint(BeziergonPoint beziergonPoint, BeziergonControlPointKind kind, global::Belrelio.Vector2D controlPoint)
        {
            // Dragging one handle of a symmetric point switches it to smooth so only the dragged
            // handle's length changes.
            if (beziergonPoint.Mode == BeziergonPointMode.Symetric)
            {
                beziergonPoint.Mode = BeziergonPointMode.Smooth;
            }

            beziergonPoint.ChangeDisplacement(kind, controlPoint - beziergonPoint.Position);
        }

        /// <summary>
        /// Performs actions when the associated <see cref="Element" /> is activated.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            beziergonPoint.PropertyChanged += BeziergonBasePointAdorner_PropertyChanged;
        }

        protected override void OnDeactivate()
        {
            beziergonPoint.PropertyChanged -= BeziergonBasePointAdorner_PropertyChanged;
            base.OnDeactivate();
        }

        void BeziergonBasePointAdorner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Performs actions when the <see cref="global::Belrelio.Drawing.IDrawingElement" /> receives the mouse down event.
        /// </summary>
        /// <param name="data">Contains information about a mouse event.</param>
        public override void MouseDown(global::Belrelio.Drawing.MouseData data)
        {
            base.MouseDown(data);

            ((Beziergon)Element).ResetTransform();
        }
    }
    #endregion BeziergonControlPointAdorner.cs

    #region BeziergonCurveAdorner.cs
    /// <summary>
    /// Represents an <see cref="Adorner" />, which modifies the segment between
    /// two adjoining points.
    /// </summary>
    public class BeziergonCurveAdorner : global::Belrelio.Drawing.PointAdornerBase
    {
        readonly BeziergonAdornerGroup adornerGroup;
        readonly Beziergon beziergon;
        readonly BeziergonPoint beziergonPoint1;
        readonly BeziergonPoint beziergonPoint2;
        readonly int index;
        string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="BeziergonCurveAdorner"/> class.
        /// </summary>
        /// <param name="container">Specifies a container that manages dependency injection.</param>
        /// <param name="element">Specifies the <see cref="Beziergon" />, which is adorned.</param>
        /// <param name="adornerGroup">Specifies the ancestor of this instance.</param>
        /// <param name="index">Specifies the first <see cref="BeziergonPoint" />.</param>
        public BeziergonCurveAdorner(global::Belrelio.IContainer container, Beziergon element, BeziergonAdornerGroup adornerGroup, int index)
            : base(container, element, "Transform", global::Belrelio.Drawing.InvalidateMode.None)
        {
            beziergon = element;
            beziergonPoint1 = beziergon.Points[index];
            // The modulo wraps the last segment of a closed shape back to point 0.
            beziergonPoint2 = beziergon.Points[(index + 1) % beziergon.Points.Count];

            this.adornerGroup = adornerGroup;
            this.index = index;
        }

        /// <summary>
        /// Gets the path for the adorner link.
        /// </summary>
        public string Path
        {
            get { return path; }
            set
            {
                path = value;
                RaisePropertyChanged(nameof(Path));
            }
        }

        protected override void UpdateCore()
        {
            global::Belrelio.Vector2D startPoint = beziergon.Transform.Apply(beziergonPoint1.Position);
            global::Belrelio.Vector2D nextControlPoint = beziergon.Transform.Apply(beziergonPoint1.GetNextControlPoint());
            global::Belrelio.Vector2D previousControlPoint = beziergon.Transform.Apply(beziergonPoint2.GetPreviousControlPoint());
            global::Belrelio.Vector2D endPoint = beziergon.Transform.Apply(beziergonPoint2.Position);

            var control1 = View.SizeToView(nextControlPoint - startPoint);
            // Both controls and the end point are relative to the start point, matching the
            // relative c command of the path, which starts at M 0,0.
            var control2 = View.SizeToView(previousControlPoint - startPoint);
            var viewEndPoint = View.SizeToView(endPoint - startPoint);
            Point = View.ToView(startPoint);

            // The decimal separator is fixed to a dot so the path syntax parses in any culture.
            Path = string.Format(new global::System.Globalization.CultureInfo("") { NumberFormat = { NumberDecimalSeparator = "." } }, "M 0,0 c {0},{1} {2},{3} {4},{5}", control1.X, control1.Y, control2.X, control2.Y, viewEndPoint.X, viewEndPoint.Y);
        }

        public override void MouseDown(global::Belrelio.Drawing.MouseData data)
        {
            base.MouseDown(data);

            beziergon.ResetTransform();

            adornerGroup.Tool.CurveMoveStart(data, beziergon, index);
        }

        public override void MouseMove(global::Belrelio.Drawing.MouseData data)
        {
            base.MouseMove(data);

            adornerGroup.Tool.CurveMoveProgress(data);
        }

        public override void MouseUp(global::Belrelio.Drawing.MouseData data)
        {
            beziergon.ResetTransform();

            base.MouseUp(data);

            adornerGroup.Tool.CurveMoveEnd(data);
        }

        public override string GetStyle()
        {
            return "CubicBezierCurve";
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            beziergonPoint1.PropertyChanged += BeziergonBasePointAdorner_PropertyChanged;
            beziergonPoint2.PropertyChanged += BeziergonBasePointAdorner_PropertyChanged;
        }

        protected override void OnDeactivate()
        {
            beziergonPoint1.PropertyChanged -= BeziergonBasePointAdorner_PropertyChanged;
            beziergonPoint2.PropertyChanged -= BeziergonBasePointAdorner_PropertyChanged;
            base.OnDeactivate();
        }

        void BeziergonBasePointAdorner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Invalidate();
        }
    }
    #endregion BeziergonCurveAdorner.cs

    #region BeziergonFreeHandTool.cs
    /// <summary>
    /// Represents a class which provides an extended behaviour to draw a curve-based shape.
    /// </summary>
    public class BeziergonFreeHandTool : global::Belrelio.Drawing.BehaviourBasedTool
    {
        const double DefaultSmoothFactor = 0.6;
        const double MinSmoothFactor = 0.2;

        double smoothFactor = DefaultSmoothFactor;

        /// <summary>
        /// Initializes a new instance of the <see cref="BeziergonFreeHandTool"/> class.
        /// </summary>
        /// <param name="container">Specifies a container that manages dependency injection.</param>
        /// <param name="nextTool">Specifies the next <see cref="Belrelio.Drawing.Tool" />.</param>
        public BeziergonFreeHandTool(global::Belrelio.IContainer container, global::Belrelio.Drawing.Tool nextTool = null) : base(container)
        {
            NextTool = nextTool;
            // The constructor starts at the minimum factor, i.e. Smoothness 0, not at
            // DefaultSmoothFactor.
            SmoothFactor = MinSmoothFactor;
        }

        /// <summary>
        /// Gets or sets a factor which smooths the block.
        /// </summary>
        /// <value>
        /// The factor.
        /// </value>
        public double SmoothFactor
        {
            get { return smoothFactor; }
            set
            {
                if (smoothFactor != value)
                {
                    smoothFactor = value;

                    RaisePropertyChanged(nameof(SmoothFactor));
                    RaisePropertyChanged(nameof(Smoothness));
                }
            }
        }

        /// <summary>
        /// Gets or sets a percentage value which define a smoothness based on <see cref="SmoothFactor" />.
        /// </summary>
        public double Smoothness
        {
            // Maps SmoothFactor 0.2..1 onto 0..1; for example a factor of 0.6 gives (0.6 - 0.2) /
            // 0.8 = 0.5.
            get { return (smoothFactor - MinSmoothFactor) / (1 - MinSmoothFactor); }
            set { SmoothFactor = MinSmoothFactor + value * (1 - MinSmoothFactor); }
        }

        /// <summary>
        /// Gets the next <see cref="Belrelio.Drawing.Tool" />.
        /// </summary>
        public global::Belrelio.Drawing.Tool NextTool { get; private set; }

        /// <summary>
        /// Creates a <see cref="FreeHandToolBehaviour" /> instance.
        /// </summary>
        /// <param name="data">Contains information about a mouse event.</param>
        /// <returns>Returns a <see cref="FreeHandToolBehaviour" /> object.</returns>
        protected override global::Belrelio.Drawing.ToolBehaviour OnCreateBehaviour(global::Belrelio.Drawing.MouseData data)
        {
            return new FreeHandToolBehaviour(this);
        }
    }
    #endregion BeziergonFreeHandTool.cs
}
