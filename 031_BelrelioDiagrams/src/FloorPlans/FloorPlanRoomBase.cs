/*
 * Provides the shared behaviour of closed-outline rooms: subclasses describe the outline through
 * GetVertex and GetVertexAmount in the box 0..Size, and this class turns it into thick walls,
 * drawing and connection ports. VertexTransform stretches each vertex outward by half the wall
 * thickness, and GetPerimeter collects those points. BuilderRefresh hands consecutive pairs to one
 * FloorPlanWallBuilder per edge, which DrawContent then fills and outlines. RegisterPorts adds,
 * for each edge, a line port between offset vertices and a point port at a shifted vertex, with
 * positions held as delegates so they follow later size, rotation and location changes.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanRoomBase : RectangleBase, ISupportThickness
    {
        public readonly static AutomatedPropertyKey ThicknessPropertyKey = new AutomatedPropertyKey(20d);

        [AutomatedProperty]
        [UpdatesVisuals, UpdateConnections, UpdatesConnectionVisuals]
        public double Thickness
        {
            get { return GetValue<double>(ThicknessPropertyKey); }
            set { SetValue(ThicknessPropertyKey, value); }
        }

        /// <summary>
        /// Subclasses override this cap. ActualThickness clamps Thickness into [1, MaxThickness],
        /// e.g. a 300 by 100 room with Thickness 80 draws walls 50 thick.
        /// </summary>
        protected virtual double MaxThickness => Math.Min(Size.X, Size.Y) / 2;
        public double ActualThickness
        {
            get { return MathUtilities.Clamp(Thickness, 1, MaxThickness); }
            set { Thickness = MathUtilities.Clamp(value, 1, MaxThickness); }
        }

        public FloorPlanRoomBase()
            : base()
        {
            this.StyleName = "Solid shape";
        }

        /// <summary>
        /// Default outline is the full rectangle, visiting (0,0), (Size.X,0), (Size.X,Size.Y),
        /// (0,Size.Y); an out-of-range index yields the origin.
        /// </summary>
        public virtual Vector2D GetVertex(int number)
        {
            switch (number)
            {
                case 0: return new Vector2D(0, 0);
                case 1: return new Vector2D(Size.X, 0);
                case 2: return new Vector2D(Size.X, Size.Y);
                case 3: return new Vector2D(0, Size.Y);
            }
            return new Vector2D(0, 0);
        }

        public virtual bool IsClockwisePerimeter => true;
        /// <summary>
        /// -1 for clockwise outlines and 1 otherwise, so a given sign passed to PortVertexTransform
        /// moves to the same side of the wall whichever way a subclass lists its vertices.
        /// </summary>
        protected int ClockwiseSign => IsClockwisePerimeter ? -1 : 1;

        public virtual int GetVertexAmount()
        {
            return 4;
        }

        /// <summary>
        /// Maps 0..Size onto -t/2..Size+t/2 on each axis, where t is ActualThickness. With Size 200
        /// by 100 and t = 20, (0,0) becomes (-10,-10) and (200,100) becomes (210,110). A size below
        /// 1e-9 gives 0 on that axis instead of dividing by it.
        /// </summary>
        public Vector2D VertexTransform(Vector2D p)
        {
            double width = Math.Max(0, Size.X + ActualThickness);
            double height = Math.Max(0, Size.Y + ActualThickness);
            double x = Size.X < 1e-9 ? 0 : -ActualThickness / 2 + p.X / Size.X * width;
            double y = Size.Y < 1e-9 ? 0 : -ActualThickness / 2 + p.Y / Size.Y * height;
            return new Vector2D(x, y);
        }

        /// <summary>
        /// Offsets the transformed vertex along the sum of the unit normals of its two adjacent
        /// edges, scaled by half the thickness and by sign. At a right-angle corner the two normals
        /// are perpendicular unit vectors, so with t = 20 and sign 1 the point moves 10 along each
        /// axis. Sign 0 returns VertexTransform(p) unchanged, and a zero-length edge leaves its
        /// normal at zero.
        /// </summary>
        public Vector2D PortVertexTransform(int index, int sign)
        {
            sign *= ClockwiseSign;
            int amount = GetVertexAmount();
            // Adding amount before the modulo wraps index 0 to the last vertex instead of
            // producing a negative index.
            Vector2D prev = GetVertex((index + amount - 1) % amount);
            Vector2D p = GetVertex(index);
            Vector2D next = GetVertex((index + 1) % amount);
            Vector2D prevJut = (prev - p).Rotate(Math.PI / 2);
            Vector2D nextJut = (next - p).Rotate(-Math.PI / 2);
            if (prevJut.LengthSquare > 1e-9)
                prevJut = prevJut.GetNormalized();
            if (nextJut.LengthSquare > 1e-9)
                nextJut = nextJut.GetNormalized();

            return VertexTransform(p) + (prevJut + nextJut) * ActualThickness / 2 * sign;
        }

        public List<Vector2D> GetPerimeter()
        {
            List<Vector2D> result = new List<Vector2D>();
            for (int i = 0; i < GetVertexAmount(); i++)
                result.Add(VertexTransform(GetVertex(i)));

            return result;
        }

        /// <summary>
        /// Created on the first refresh with one builder per vertex, and every builder gets the
        /// same list through WallBuilders. The shown GetVertexAmount overrides return constants, so
        /// the count keeps matching later perimeters.
        /// </summary>
        private List<FloorPlanWallBuilder> builders = null;
        private void BuilderRefresh()
        {
            if(builders == null)
            {
                builders = new List<FloorPlanWallBuilder>();
                for (int i = 0; i < GetVertexAmount(); i++)
                    builders.Add(new FloorPlanWallBuilder() { WallBuilders = builders });
            }
            // Endpoints and thickness are reassigned on every call because size, thickness and
            // displacements can change between draws. The last edge wraps back to perimeter[0].
            List<Vector2D> perimeter = GetPerimeter();
            for (int i = 0; i < perimeter.Count; i++)
            {
                builders[i].Connectors = Connectors;
                builders[i].StartPoint = perimeter[i];
                builders[i].EndPoint = perimeter[(i + 1)%perimeter.Count];
                builders[i].Thickness = ActualThickness;
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawBody(context);
            DrawBorder(context);
        }

        private void DrawBody(IDrawingContext context)
        {
            // Wall bodies are filled with a transparent pen here, and their outlines are drawn in
            // a separate pass by DrawBorder.
            BuilderRefresh();
            foreach (FloorPlanWallBuilder builder in builders)
                context.DrawGeometry(builder.GetBodyGeomery(), Fill, Pen.Transparent);
        }

        private void DrawBorder(IDrawingContext context)
        {
            BuilderRefresh();
            foreach (FloorPlanWallBuilder builder in builders)
                this.DrawGeometry(context, builder.GetBodyGeomery());
        }

        protected void RegisterLinePort(string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint, double thickness)
        {
            // Ports hold delegates rather than points: each call rotates the local point by
            // Rotation, converted from degrees, and adds Location, so the port tracks later moves
            // and rotations.
            RegisterPort(new FloorPlanWallPort(this, id,
                () => Location + getStartPoint().Rotate(GeometryUtilities.ConvertToRadians(Rotation)),
                () => Location + getEndPoint().Rotate(GeometryUtilities.ConvertToRadians(Rotation)),
                () => Thickness
                ));
        }

        protected void RegisterPort(string id, Func<Vector2D> getPoint)
        {
            RegisterPort(new PointPort(this, id, () => Location + getPoint().Rotate(GeometryUtilities.ConvertToRadians(Rotation)),
                () => 0.0));
        }

        protected override void RegisterPorts()
        {
            BuilderRefresh();
            int amount = GetVertexAmount();
            for (int i = 0; i < amount; i++)
            {
                // Copying the loop variable gives each lambda its own index. Capturing i directly
                // would leave every delegate reading the value i has after the loop.
                int number = i;
                // Sign 0 keeps the line port on the transformed edge, while the internal port uses
                // sign 1 to sit half a thickness off its vertex.
                RegisterLinePort("port" + i, () => PortVertexTransform(number, 0),
                    () => PortVertexTransform((number + 1) % (amount), 0), ActualThickness);
                RegisterPort("internalPort" + i, () => PortVertexTransform(number, 1));
            }

        }
    }
}
