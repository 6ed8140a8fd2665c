/*
 * Adds named connection ports to CompositeBlock. Each side port is given as a point in the block's
 * unrotated local frame plus an outgoing direction. The helper RegisterPort turns these into world
 * positions using Location and Rotation. A figure port covers the whole rotated rectangle, and the
 * side ports are exposed by name.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    public class RectangleCompositeBlock : CompositeBlock
    {
        /// <summary>
        /// getPoint is in local units. It is rotated by Rotation degrees and added to Location on
        /// every evaluation, so ports follow moves and rotations. The port direction is Rotation
        /// plus the given rotation in degrees.
        /// </summary>
        protected void RegisterPort(string id, Func<Vector2D> getPoint, double rotation)
        {
            RegisterPort(new PointPort(this, id, () => Location + getPoint().Rotate(GeometryUtilities.ConvertToRadians(Rotation)), () => Rotation + rotation));
        }
        protected const string leftPortName = "left";
        protected const string rightPortName = "right";
        protected const string topPortName = "top";
        protected const string bottomPortName = "bottom";
        protected const string figurePortName = "figure";

        /// <summary>
        /// Call <see cref="RegisterPorts"/>.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            RegisterPort(new RectangleFigurePort(this, figurePortName, () => new LogicalBounds(Location, Size, Rotation)));
            // The side ports sit at the edge midpoints. For Size 100×40, left is at (0,20) and
            // bottom at (50,40), each before rotation.
            RegisterPort(leftPortName, () => (Size.MultiplyComponents(new Vector2D(0, 0.5))), 180);
            RegisterPort(rightPortName, () => (Size.MultiplyComponents(new Vector2D(1, 0.5))), 0);
            RegisterPort(topPortName, () => (Size.MultiplyComponents(new Vector2D(0.5, 0))), 270);
            RegisterPort(bottomPortName, () => (Size.MultiplyComponents(new Vector2D(0.5, 1))), 90);
        }

        /// <summary>
        /// Gets top port.
        /// </summary>
        public ConnectionPort TopPort
        {
            get
            {
                // Looks up the port registered under the name; the other accessors below work the
                // same way.
                return Ports[topPortName];
            }
        }

        /// <summary>
        /// Gets bottom port.
        /// </summary>
        public ConnectionPort BottomPort
        {
            get
            {
                return Ports[bottomPortName];
            }
        }

        /// <summary>
        /// Gets left port.
        /// </summary>
        public ConnectionPort LeftPort
        {
            get
            {
                return Ports[leftPortName];
            }
        }

        /// <summary>
        /// Gets right port.
        /// </summary>
        public ConnectionPort RightPort
        {
            get
            {
                return Ports[rightPortName];
            }
        }

        /// <summary>
        /// Gets figure port.
        /// </summary>
        public ConnectionPort FigurePort
        {
            get
            {
                return Ports[figurePortName];
            }
        }
    }
}
