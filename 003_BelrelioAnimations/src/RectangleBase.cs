using System;

namespace Belrelio.Animations
{
    using Drawing;
    using Serialization;

    /// <summary>
    /// Serves as a base class for all drawing primitives which represent a rectangular area.
    /// </summary>
    public abstract class RectangleBase : SolidVisualElement, ISimpleRectangle, IPathGeometry
    {
        /// <summary>
        /// Backing fields for X, Y, Width and Height; Location and Size are only views over them
        /// and hold no state of their own.
        /// </summary>
        private double x;
        private double y;
        private double width;
        private double height;

        /// <summary>
        /// Both geometries are lazy caches, cleared together in OnInvalidated and rebuilt on the
        /// next request.
        /// </summary>
        private DrawingGeometry pathGeometry;
        private DrawingGeometry originalPathGeometry;

        #region abstract methods

        /// <summary>
        /// Overriden by derived classes for creating value of <see cref="DrawingGeometry"/> type.
        /// </summary>
        /// <returns>
        /// Created geometry.
        /// </returns>
        protected abstract DrawingGeometry CreatePathGeometry();

        #endregion

        #region ISimpleRectangle

        /// <summary>
        /// Gets or sets x-coordinate of the left top corner of the rectangle.
        /// </summary>
        [StoredProperty]
        public double X
        {
            get { return x; }
            set { SetProperty(ref x, value, InvalidateMode.All); }
        }

        /// <summary>
        /// Gets/sets y-coordinate of the left top corner of the rectangle.
        /// </summary>
        [StoredProperty]
        public double Y
        {
            get { return y; }
            set { SetProperty(ref y, value, InvalidateMode.All); }
        }

        /// <summary>
        /// Gets/sets width of the rectangle.
        /// </summary>
        [StoredProperty]
        public double Width
        {
            get { return width; }
            set { SetProperty(ref width, value, InvalidateMode.All); }
        }

        /// <summary>
        /// Gets/sets height of the rectangle.
        /// </summary>
        [StoredProperty]
        public double Height
        {
            get { return height; }
            set { SetProperty(ref height, value, InvalidateMode.All); }
        }

        /// <summary>
        /// Location of the rectangle.
        /// </summary>
        public Vector2D Location
        {
            // A new vector is built on every read, so changing the returned value does not move
            // the rectangle.
            get { return new Vector2D(x, y); }
            // X is set before Y, so a change to both goes through two separate SetProperty calls.
            set { X = value.X; Y = value.Y; }
        }

        /// <summary>
        /// Size of the rectangle.
        /// </summary>
        public Vector2D Size
        {
            get { return new Vector2D(Width, Height); }
            set { Width = value.X; Height = value.Y; }
        }

        #endregion
        
        #region IMovable

        /// <summary>
        /// Overriden by derived class for moving the instance of element.
        /// </summary>
        /// <param name="delta">
        /// Indicates amount of pixels to the left or top (according to sign of added value) to move the element.
        /// </param>
        /// <param name="localDelta">
        /// <paramref name="delta"/> in local coordinates.
        /// </param>
        public override void MoveCore(Vector2D delta, Vector2D localDelta)
        {
            // Only the local delta is applied, because X and Y are in the element's own
            // coordinates and delta is not.
            X += localDelta.X;
            Y += localDelta.Y;           
        }

        #endregion

        #region IRectangular

        /// <summary>
        /// Calculates bounding box of the instance of element before any transformations are applied.
        /// </summary>
        /// <returns>
        /// Bounding box of the instance of element before any transformations are applied.
        /// </returns>
        public override Rectangle2D GetOriginalBoundingBox()
        {            
            return new Rectangle2D(X, Y, Width, Height);
        }

        /// <summary>
        /// Calculates bounding box of the instance of element in local coordinates.
        /// </summary>
        /// <param name="ancestor">
        /// Ancestor that defines the coordinates.
        /// </param>
        /// <returns>
        /// Bounding box of the instance of element in local coordinates.
        /// </returns>
        public override Rectangle2D GetBoundingBox(IDrawingElement ancestor)
        {
            var rect = new Rectangle2D(X, Y, Width, Height);

            // The walk stops at the ancestor, so its own transform is left out; a null or
            // unrelated ancestor gives the full chain up to the root.
            var parentTransform = TransformTreeUtilities.ToAncestorSystem(this, ancestor);

            // All four corners are transformed and then boxed, so rotation or skew yields the
            // enclosing axis-aligned box, which may be larger than the rectangle.
            return Rectangle2D.BuildByPoints
            (
                parentTransform.Apply(rect.BottomLeft),
                parentTransform.Apply(rect.BottomRight),
                parentTransform.Apply(rect.TopLeft),
                parentTransform.Apply(rect.TopRight)
            );
        }

        /// <summary>
        /// Calculates bounding box of the instance of element in global (scene) coordinates.
        /// </summary>
        /// <returns>
        /// Bounding box of the instance of element in global (scene) coordinates.
        /// </returns>
        public override Rectangle2D GetBoundingBox()
        {
            var rect = new Rectangle2D(X, Y, Width, Height);
            var parentTransform = TransformTreeUtilities.ToWorldSystem(this);

            return Rectangle2D.BuildByPoints
            (
                parentTransform.Apply(rect.BottomLeft),
                parentTransform.Apply(rect.BottomRight),
                parentTransform.Apply(rect.TopLeft),
                parentTransform.Apply(rect.TopRight)
            );
        }

        #endregion

        #region Invalidation

        /// <summary>
        /// Overriden by derived classes for performing invalidation of the instance of element.
        /// </summary>
        /// <param name="target">
        /// Object that was changed.
        /// </param>
        /// <param name="mode">
        /// Invalidation mode.
        /// </param>
        protected override void OnInvalidated(CoreObject target, InvalidateMode mode)
        {
            // Any invalidation drops both cached geometries, because position, size, corner radius
            // or transform may have changed; they are dropped before the base notifies listeners.
            pathGeometry = null;
            originalPathGeometry = null;

            base.OnInvalidated(target, mode);
        }

        #endregion

        #region IPathGeometry

        /// <summary>
        /// Getter that returns geometry of the instance of element.
        /// </summary>
        /// <returns>
        /// Geometry of the instance.
        /// </returns>
        public DrawingGeometry GetPathGeometry()
        {

            if (pathGeometry == null)
            {
                // The transformed geometry starts from the local one, which is built once and
                // cached separately so it can be reused.
                pathGeometry = GetOriginalPathGeometry();

                // Only this element's own visual transform is applied here, not the transforms of
                // its parents.
                var parentTransform = TransformTreeUtilities.CreateVisualTransform(this);

                pathGeometry = TransformGeometryBuider.Transform(parentTransform, pathGeometry);
            }

            return pathGeometry;
        }

        /// <summary>
        /// Getter that returns geometry of the instance of element in local coordinates.
        /// </summary>
        /// <returns>
        /// Geometry of the instance in local coordinates.
        /// </returns>
        public DrawingGeometry GetOriginalPathGeometry()
        {
            if (originalPathGeometry == null)
            {
                originalPathGeometry = CreatePathGeometry();
            }

            return originalPathGeometry;
        }

        #endregion
    }
}
