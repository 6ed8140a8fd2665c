using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// The base class for floor plan rooms.
    /// </summary>
    public class FloorPlanRoomBase : RectangleBase, ISupportThickness
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FloorPlanRoomBase"/> class.
        /// </summary>
        public FloorPlanRoomBase()
        {
            // The base style name is set at construction so that rooms start with a solid fill.
            StyleName = "Solid shape";
        }

        #region Dependency properties

        /// <summary>
        /// Gets or sets a key for providing access and modification for <see cref="Thickness"/> property.
        /// </summary>
        public static readonly AutomatedPropertyKey ThicknessPropertyKey = new AutomatedPropertyKey(20.0);

        /// <summary>
        /// Gets or sets the border thickness.
        /// </summary>
        [AutomatedProperty]
        [UpdatesVisuals, UpdatesConnectionVisuals, UpdateConnections]
        public double Thickness { get { return (double)GetValue(ThicknessPropertyKey); } set { SetValue(ThicknessPropertyKey, value); } }

        #endregion Dependency properties

        #region Clamped properties

        /// <summary>
        /// Gets the maximum value of <see cref="Thickness"/>.
        /// </summary>
        protected virtual double MaxThickness
        {
            // With the wall centered on the edges, a thickness of half the smaller side makes
            // opposite walls meet.
            get { return Math.Min(Size.X, Size.Y) / 2; }
        }

        /// <summary>
        /// Gets the clamped <see cref="Thickness"/> value.
        /// </summary>
        public double ActualThickness
        {
            // The lower bound of 1 keeps walls drawable. If MaxThickness falls below 1, the result
            // depends on how Clamp orders its bounds.
            get { return MathUtilities.Clamp(Thickness, 1, MaxThickness);}
            set { Thickness = MathUtilities.Clamp(value, 1, MaxThickness); }
        }

        #endregion Clamped properties

        #region Public methods

        /// <summary>
        /// Gets the point of <see cref="VertexTransform(Vector2D)"/> in the perimeter.
        /// </summary>
        /// <param name="number">Number of the vertex.</param>
        /// <returns></returns>
        public virtual Vector2D GetVertex(int number)
        {
            switch (number)
            {
                case 0: return new Vector2D(0, 0);
                case 1: return new Vector2D(Size.X, 0);
                case 2: return new Vector2D(Size.X, Size.Y);
                case 3: return new Vector2D(0, Size.Y);
                // Out-of-range indices map to the origin and do not throw.
                default: return new Vector2D(0, 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the wall body is arranged clockwise.
        /// </summary>
        public virtual bool IsClockwisePerimeter
        {
            get { return true; }
        }

        /// <summary>
        /// Returns -1 if the wall body is arranged clockwise and 1 otherwise.
        /// </summary>
        protected int ClockwiseSign
        {
            // This flips offsets so that a positive sign always points in the same direction
            // relative to the wall body.
            get { return !IsClockwisePerimeter ? 1 : -1 ; }
        }

        /// <summary>
        /// Gets the number of corners of the object.
        /// </summary>
        /// <returns></returns>
        public virtual int GetVertexAmount()
        {
            return 4;
        }

        /// <summary>
        /// Gets a point transformed from the "geometrical" coordinate system by shifting the extreme points relative to the center of the wall,
        /// giving the room a wall.
        /// </summary>
        /// <param name="p">The point to transform.</param>
        /// <returns></returns>
        public Vector2D VertexTransform(Vector2D p)
        {
            // The outline grows by one thickness in each direction, half on each side of the
            // geometric edge.
            var width = Math.Max(0, Size.X + ActualThickness);
            var height = Math.Max(0, Size.Y + ActualThickness);
            // This linear remap sends 0 to −t/2 and Size to Size+t/2. A zero size collapses the
            // coordinate to 0 and avoids a division by zero.
            var x = Size.X < 0.000000001 ? 0 : -ActualThickness / 2 + (p.X / (Size.X)) * width;
            var y = Size.Y < 0.000000001 ? 0 : -ActualThickness / 2 + (p.Y / (Size.Y)) * height;
            return new Vector2D(x, y);
        }

        /// <summary>
        /// Gets the port position corresponding to the given polygon vertex
        /// </summary>
        /// <param name="index">Vertex index.</param>
        /// <param name="sign">
        /// Multiplier of the shift along the bisector of the vertex angle.
        /// 0 gives the transformed vertex itself.
        /// </param>
        public Vector2D PortVertexTransform(int index, int sign)
        {
            // sign 0 yields the wall's centerline corner. sign 1 moves the corner along the sum of
            // the adjacent edge normals, by half the thickness times that sum.
            sign *= ClockwiseSign;
            int last = GetVertexAmount();
            Vector2D prev = GetVertex((index + last - 1) % last);
            Vector2D cur = GetVertex(index);
            Vector2D next = GetVertex((index + 1) % last);
            Vector2D directionPrev, directionNext;
            directionPrev = (prev - cur).Rotate(Math.PI / 2);
            directionNext = (next - cur).Rotate(-Math.PI / 2);
            // Coincident vertices give zero edges, which are left unnormalized so that they add
            // nothing.
            if (directionPrev.LengthSquare > 0.000000001)
                directionPrev = directionPrev.GetNormalized();
            if (directionNext.LengthSquare > 0.000000001)
                directionNext = directionNext.GetNormalized();
            return VertexTransform(cur) + (directionPrev + directionNext) * ActualThickness / 2 * sign;
        }
        #endregion Public methods

        #region IDrawingObject
        /// <summary>
        /// Gets the perimeter of the room.
        /// </summary>
        /// <returns></returns>
        public List<Vector2D> GetPerimeter()
        {
            List<Vector2D> res = new List<Vector2D>();
            for (var i = 0; i < GetVertexAmount(); ++i)
                res.Add(VertexTransform(GetVertex(i)));
            return res;
        }

        private List<FloorPlanWallBuilder> builders;

        private void BuilderRefresh()
        {
            // Builders are created once and share one list, so they can see their neighbours. This
            // assumes the vertex count never changes.
            if (builders == null)
            {
                builders = new List<FloorPlanWallBuilder>();
                for (int i = 0; i < GetVertexAmount(); i++)
                {
                    builders.Add(new FloorPlanWallBuilder() { WallBuilders = builders });
                }
            };
            // The points are refreshed on every call, so the builders follow the size, thickness
            // and displacements.
            var polygon = GetPerimeter();
            for (int i = 0; i < polygon.Count; i++)
            {
                builders[i].Connectors = Connectors;
                builders[i].StartPoint = polygon[i];
                // The modulo closes the polygon, joining the last vertex back to the first.
                builders[i].EndPoint = polygon[(i + 1) % polygon.Count];
                builders[i].Thickness = ActualThickness;
            }
        }

        /// <summary>
        /// Draws the content of the object.
        /// </summary>
        /// <param name="context"></param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The body is filled before the border is stroked, so that the border stays visible.
            DrawBody(context);
            DrawBorder(context);
        }

        private void DrawBody(IDrawingContext context)
        {
            BuilderRefresh();
            foreach (FloorPlanWallBuilder builder in builders)
            {
                context.DrawGeometry(builder.GetBodyGeomery(), Fill, Pen.Transparent);
            }
        }

        private void DrawBorder(IDrawingContext context)
        {
            BuilderRefresh();
            foreach (var builder in builders)
                this.DrawGeometry(context, builder.GetBodyGeomery());
            
        }

    #endregion IDrawingObject

        #region ConnectableBase

        /// <summary>
        /// Registers a port and connection path for internal and external walls.
        /// </summary>
        /// <param name="id">The port id.</param>
        /// <param name="getStartPoint">A function for calculating a linear wall start point relative to the object's center.</param>
        /// <param name="getEndPoint">A function for calculating a linear wall end points relative to the object's center.</param>
        /// <param name="thickness">wall thickness.</param>
        protected void RegisterLinePort(string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint, double thickness)
        {
            // The port reads Thickness on each call, not the thickness argument, so it follows
            // later edits.
            RegisterPort(new FloorPlanWallPort(
                this,
                id,
                () => Location + getStartPoint().Rotate(Rotation.ConvertToRadians()),
                () => Location + getEndPoint().Rotate(Rotation.ConvertToRadians()),
                () => Thickness));
        }
        /// <summary>
        /// Registors a port and a connection point for port and internal portions.
        /// </summary>
        /// <param name="id">The port id.</param>
        /// <param name="getPoint">A function for calculating a port position relative to the object's center.</param>
        protected void RegisterPort(string id, Func<Vector2D> getPoint)
        {
            RegisterPort(new PointPort(
               this,
               id,
               () => Location + getPoint().Rotate(Rotation.ConvertToRadians()),
               () => 0,
               null,
               ConnectionPortType.Complex));
        }

        /// <summary>
        /// Registers ports.
        /// </summary>
        protected override void RegisterPorts()
        {
            BuilderRefresh();
            var amount = GetVertexAmount();
            for (int i = 0; i < amount; ++i)
            {
                // The copy of i keeps each closure bound to its own vertex instead of the shared
                // loop variable.
                int f = i;
                // Each edge gets a line port on the wall centerline, plus an internal point port
                // shifted inward from its start vertex.
                RegisterLinePort("port" + i, () => PortVertexTransform(f, 0), () => PortVertexTransform((f + 1) % amount, 0), ActualThickness);
                RegisterPort("internalPort" + i, () => PortVertexTransform(f, 1));
            }
        }
        #endregion ConnectableBase
    }
}
