using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// Represents a connection port along a floor plan wall.
    /// </summary>
    public class FloorPlanWallPort : LinePort
    {
        /// <summary>
        /// Gets the function delegate that returns the thickness value.
        /// </summary>
        private readonly Func<double> getThickness;

        /// <summary>
        /// Initializes a new instance of the <see cref="FloorPlanWallPort"/> class.
        /// </summary>
        /// <param name="owner">The connectable object that owns the wall port.</param>
        /// <param name="id">The ID of the wall port.</param>
        /// <param name="getStartPoint">A function that returns the start point of the wall.</param>
        /// <param name="getEndPoint">A function that returns the end point of the wall.</param>
        /// <param name="getAngle">A function that returns the angle of the wall.</param>
        /// <param name="getThickness">A function that returns the thickness value.</param>
        public FloorPlanWallPort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint, Func<Vector2D, double> getAngle, Func<double> getThickness) : base(owner, id, getStartPoint, getEndPoint, getAngle)
        {
            // Thickness is read through the delegate on every access, so it always reflects the
            // owner's current value.
            this.getThickness = getThickness;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloorPlanWallPort"/> class.
        /// </summary>
        /// <param name="owner">The connectable object that owns the wall port.</param>
        /// <param name="id">The ID of the wall port.</param>
        /// <param name="getStartPoint">A function that returns the start point of the wall.</param>
        /// <param name="getEndPoint">A function that returns the end point of the wall.</param>
        /// <param name="isRightTriple">True if the wall port is right triple; otherwise, false.</param>
        /// <param name="getThickness">A function that returns the thickness value.</param>
        public FloorPlanWallPort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint, bool isRightTriple, Func<double> getThickness) : base(owner, id, getStartPoint, getEndPoint, isRightTriple)
        {
            // Same as the other constructors, apart from the isRightTriple flag, which is passed
            // through to LinePort unchanged.
            this.getThickness = getThickness;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FloorPlanWallPort"/> class.
        /// </summary>
        /// <param name="owner">The connectable object that owns the wall port.</param>
        /// <param name="id">The ID of the wall port.</param>
        /// <param name="getStartPoint">A function that returns the start point of the wall.</param>
        /// <param name="getEndPoint">A function that returns the end point of the wall.</param>
        /// <param name="getThickness">A function that returns the thickness value.</param>
        public FloorPlanWallPort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint, Func<double> getThickness) : base(owner, id, getStartPoint, getEndPoint)
        {
            // This overload is the one FloorPlanWall uses, with delegates that read StartPoint,
            // EndPoint and Thickness from the wall.
            this.getThickness = getThickness;
        }

        /// <summary>
        /// Gets the thickness of the wall port.
        /// </summary>
        public double Thickness => getThickness();
    }
}
