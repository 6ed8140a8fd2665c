using System;
using System.ComponentModel;

namespace Belrelio.Animations
{
    using Drawing;
    using Serialization;

    /// <summary>
    /// Drawing primitive that represents a rectangle.
    /// </summary>
    [StoredClass("Animations.Rectangle")]
    public class Rectangle : RectangleBase, ISupportCornerRounding
    {
        /// <summary>
        /// Zero means square corners; CreatePathGeometry then builds the plain rectangle path
        /// instead of the rounded one.
        /// </summary>
        private double cornerRadius = 0;

        /// <summary>
        /// Indicates side's length of square for drawing rounded corners.
        /// </summary>
        [DefaultValue(0.0)]
        [StoredProperty]
        public double CornerRadius
        {
            get { return cornerRadius; }
            set { SetProperty(ref cornerRadius, value); }
        }

        /// <summary>
        /// Draws element using specified <see cref="IDrawingContext"/> object.
        /// </summary>
        /// <param name="context">
        /// Context to use for drawing.
        /// </param>
        protected override void Draw(IDrawingContext context)
        {
            // Location and Size are the untransformed local values; the pen comes from the cached
            // instance in VisualElement.
            context.DrawRectangle(Location, Size, CornerRadius, Fill, GetPen());
        }

        /// <summary>
        /// Uses <see cref="IElementVisitor{A, R}"/> object to visit the instance of element.
        /// </summary>
        /// <typeparam name="A">
        /// Type of argument to use.
        /// </typeparam>
        /// <typeparam name="R">
        /// Type of value returned by the method.
        /// </typeparam>
        /// <param name="visitor">
        /// Visitor to use.
        /// </param>
        /// <param name="arg">
        /// Additional information.
        /// </param>
        /// <returns>
        /// Context-dependent result of the method.
        /// </returns>
        public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }

        /// <summary>
        /// Overriden by derived classes for creating value of <see cref="DrawingGeometry"/> type.
        /// </summary>
        /// <returns>
        /// Created geometry.
        /// </returns>
        protected override DrawingGeometry CreatePathGeometry()
        {
            // Exact comparison with zero picks the overload without a radius; any nonzero value,
            // however small, takes the rounded path.
            if (CornerRadius == 0)     
                return DrawingPathUtilities.ConvertRectangleToPath(Location, Size);            
            else            
                return DrawingPathUtilities.ConvertRectangleToPath(Location, Size, CornerRadius);            
        }
    }
}
