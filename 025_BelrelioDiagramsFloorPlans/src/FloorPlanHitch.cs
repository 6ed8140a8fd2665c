/*
 * Models a rectangular element that hooks onto a wall: a rectangle of width AbsoluteWidth and a
 * height taken from the wall's thickness, centred on Center and turned by Rotation degrees.
 * GetPoint maps local offsets into the drawing, and the corners, border points, bounding box and
 * port positions all derive from it. The "center" input port carries the hook: when its connector
 * updates, the hitch moves to the master point, takes its rotation from the wall direction and is
 * moved forward in its parent's element order past the wall. The "left" and "right" output ports
 * expose its two ends.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;

namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanHitch : VisualElement, ISupportThickness
    {
        public static readonly AutomatedPropertyKey CenterPropertyKey = new AutomatedPropertyKey(new Vector2D());


        [UpdatesVisuals(true)]
        [AutomatedProperty]
        [UpdateConnections]
        public Vector2D Center
        {
            get { return (Vector2D)GetValue(CenterPropertyKey); }
            set { SetValue(CenterPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey WidthPropertyKey = new AutomatedPropertyKey();

        [UpdateConnections]
        [UpdatesVisuals(true)]
        [AutomatedProperty(DefaultValue = 48.0, IsNotNull = true)]
        public double Width
        {
            get { return (double)GetValue(WidthPropertyKey); }
            set { SetValue(WidthPropertyKey, value); }
        }

        /// <summary>
        /// Negative widths are read by magnitude and anything under 1 becomes 1, e.g. -0.5 gives 1
        /// and -60 gives 60; the setter stores that normalised value.
        /// </summary>
        public double AbsoluteWidth
        {
            get { return Math.Max(1, Math.Abs(Width)); }
            set {Width = Math.Max(1, Math.Abs(value)); }
        }

        public static readonly AutomatedPropertyKey RotationPropertyKey = new AutomatedPropertyKey();

        [UpdateConnections]
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
        public double Rotation
        {
            get { return (double)GetValue(RotationPropertyKey); }
            set { SetValue(RotationPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey RotationInvertPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdateConnections]
        [UpdatesVisuals]
        public bool RotationInvert
        {
            get { return (bool)GetValue(RotationInvertPropertyKey); }
            set { SetValue(RotationInvertPropertyKey, value); }
        }

        /// <summary>
        /// Own thickness, default 20, used as Height only while the hitch is not on a wall port.
        /// </summary>
        public static readonly AutomatedPropertyKey ThicknessPropertyKey = new AutomatedPropertyKey(20.0);

        [AutomatedProperty]
        [UpdatesVisuals]
        public double Thickness
        {
            get { return (double)GetValue(ThicknessPropertyKey); }
            set { SetValue(ThicknessPropertyKey, value); }
        }
    
        public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();
        
        [AutomatedProperty]
        [UpdatesVisuals]
        [Styled(typeof(ISupportFill))]
        public FillPattern Fill
        {
            get { return (FillPattern)GetValue(FillPropertyKey); }
            set { SetValue(FillPropertyKey, value); }
        }

        /// <summary>
        /// Follows the connected wall port's thickness so the hitch spans the wall depth; falls
        /// back to Thickness when unhooked.
        /// </summary>
        public double Height
        {
            get
            {
                FloorPlanWallPort port = ParentWallPort;
                return port == null ? Thickness : port.Thickness;
            }
        }

        protected virtual double Border
        {
            get { return 5; }
        }

        /// <summary>
        /// Offsets are local: dx runs along the width and dy across it, rotated by Rotation about
        /// Center. E.g. Center (100,50), width 48, height 20 and rotation 0 put LeftTopPoint at
        /// (76,40) and RightBottomPoint at (124,60).
        /// </summary>
        protected Vector2D GetPoint(double dx, double dy)
        {
            return Center + new Vector2D(dx, dy).Rotate(Rotation.ConvertToRadians());
        }

        public Vector2D LeftTopPoint
        {
            get { return GetPoint(-AbsoluteWidth / 2, -Height / 2); }
        }

        public Vector2D LeftCenterPoint
        {
            get { return GetPoint(-AbsoluteWidth / 2, 0); }
        }

        public Vector2D LeftBottomPoint
        {
            get { return GetPoint(-AbsoluteWidth / 2, Height / 2); }
        }

        public Vector2D RightTopPoint
        {
            get { return GetPoint(+AbsoluteWidth / 2, -Height / 2); }
        }

        public Vector2D RightCenterPoint
        {
            get { return GetPoint(+AbsoluteWidth / 2, 0); }
        }

        public Vector2D RightBottomPoint
        {
            get { return GetPoint(+AbsoluteWidth / 2, Height / 2); }
        }

        /// <summary>
        /// Border points sit Border units in from each end, e.g. (81,40) for the example above, and
        /// mark the end bands drawn by the background methods.
        /// </summary>
        protected Vector2D LeftTopBorderPoint
        {
            get { return GetPoint(-AbsoluteWidth / 2 + Border, -Height / 2); }
        }

        protected Vector2D LeftBottomBorderPoint
        {
            get { return GetPoint(-AbsoluteWidth / 2 + Border, Height / 2); }
        }

        protected Vector2D RightTopBorderPoint
        {
            get { return GetPoint(+AbsoluteWidth / 2 - Border, -Height / 2); }
        }

        protected Vector2D RightBottomBorderPoint
        {
            get { return GetPoint(+AbsoluteWidth / 2 - Border, Height / 2); }
        }

        public override Rectangle2D GetBoundingBox()
        {
            // The rotated rectangle anchored at its left-top corner is turned into an axis-aligned
            // box.
            return new LogicalBounds(LeftTopPoint, new Vector2D(AbsoluteWidth, Height), Rotation).GetBoundingBox();
        }

        public Vector2D[] GetPerimeterPoints()
        {
            // Corners in order round the outline: left-top, left-bottom, right-bottom, right-top.
            return new[] {LeftTopPoint, LeftBottomPoint, RightBottomPoint, RightTopPoint};
        }

        /// <summary>
        /// The flag alone changes nothing until the rotation is recomputed, which happens only
        /// while hooked.
        /// </summary>
        public void ChangeRotationInvert()
        {
            RotationInvert = !RotationInvert;
            UpdateHookedRotation();
        }

        #region Drawing

        public override void Draw(IDrawingContext context)
        {
            // Opacity and the optional sketch mode are pushed and then popped in reverse order;
            // content is skipped when the bounding box area is 1 or less.
            context.PushOpacity(Opacity);
            if (IsSketch)
                context.PushSketch();
            if (GetBoundingBox().Square > 1)
                DrawContent(context);
            if (IsSketch)
                context.Pop();
            context.Pop();
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawFullBackground(context);
        }

        /// <summary>
        /// Fills with Fill and outlines with the given pen, or the element's pen when none is
        /// given.
        /// </summary>
        protected void DrawWhitePolygon(IDrawingContext context, System.Collections.Generic.IEnumerable<Vector2D> points, Pen pen = null)
        {
            context.DrawPolygon(points, Fill, pen ?? this.GetPen());
        }

        protected void DrawFullBackground(IDrawingContext context)
        {
            DrawWhitePolygon(context, GetPerimeterPoints(), null);
            DrawWhitePolygon(context, new[] { LeftTopPoint, LeftTopBorderPoint, LeftBottomBorderPoint, LeftBottomPoint}, null);
            DrawWhitePolygon(context, new[] { RightTopPoint, RightTopBorderPoint, RightBottomBorderPoint, RightBottomPoint }, null);
        }

        /// <summary>
        /// Like DrawFullBackground, but the outline is stroked in the fill pattern, so it merges
        /// with the fill while the end bands keep the normal pen.
        /// </summary>
        protected void DrawOpeningBackground(IDrawingContext context)
        {
            DrawWhitePolygon(context, GetPerimeterPoints(), new Pen(Fill, StrokeWidth, LinePattern.Solid));
            DrawWhitePolygon(context, new[] { LeftTopPoint, LeftTopBorderPoint, LeftBottomBorderPoint, LeftBottomPoint }, null);
            DrawWhitePolygon(context, new[] { RightTopPoint, RightTopBorderPoint, RightBottomBorderPoint, RightBottomPoint }, null);
        }
        #endregion

        #region Ports
        protected const string centerPortName = "center";
        protected const string leftPortName = "left";
        protected const string rightPortName = "right";

        private ConnectionPort centerPort;
        public ConnectionPort CenterPort
        {
            get
            {
                // Stays null when no port of that name is registered, and is cached once found.
                if (centerPort == null && Ports.Contains(centerPortName)) 
                    centerPort = Ports[centerPortName];
                return centerPort;
            }
        }

        protected FloorPlanWallPort ParentWallPort
        {
            get
            {
                ConnectionPort centerPort = CenterPort;
                if (centerPort != null)
                {
                    Connector connector = centerPort.GetConnector();
                    if (connector != null)
                    {
                        // Null when the center port is missing or unconnected, or its master port
                        // is not a wall port; IsHooked depends on this.
                        return connector.MasterPort as FloorPlanWallPort;
                    }
                }
                return null;
            }
        }

        public bool IsHooked
        {
            get { return ParentWallPort != null; }
        }

        private void UpdateHookedRotation()
        {
            if (IsHooked)
            {
                Connector connector = ParentWallPort.GetConnector();
                // The hitch is set across the wall: a wall direction of 30 gives -60, or 120 with
                // RotationInvert.
                Rotation = connector.GetMasterDirection() + (RotationInvert ? 90 : -90);
            }
        }

        private void UpdateZIndex()
        {
            Connector connector = CenterPort.GetConnector();
            if (connector != null)
            {
                MoveForwards(connector.Master);
            }
        }

        private void MoveForwards(IConnectable wall)
        {
            // Only siblings in the same parent are reordered. If the wall sits later in Elements,
            // e.g. wall at 5 and hitch at 2, the hitch is moved forward by 3.
            if (wall.Parent == Parent)
            {
                int wallIndex = Parent.Elements.IndexOf(wall);
                int thisIndex = Parent.Elements.IndexOf(this);
                if (wallIndex > thisIndex)
                {
                    Parent.MoveForwards(new[] { this }, wallIndex - thisIndex);
                }
            }
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Moving the master moves the hitch, then recomputes its rotation from the wall and
            // moves it forward past the wall in the element order.
            RegisterPort(new PointPort(this, centerPortName, () => Center, () => 0.0, p =>
            {
                Center = p.GetMasterPoint();
                UpdateHookedRotation();
                UpdateZIndex();
            }, ConnectionPortType.Input));
            // End ports face outward, the left one along Rotation + 180 and the right one along
            // Rotation; with no update callback they only report positions.
            RegisterPort(new PointPort(this, leftPortName, () => GetPoint(-AbsoluteWidth/2, 0), () => Rotation + 180.0, null, ConnectionPortType.Output));
            RegisterPort(new PointPort(this, rightPortName, () => GetPoint(+AbsoluteWidth / 2, 0), () => Rotation, null, ConnectionPortType.Output));
        }
        #endregion 

    }
}
