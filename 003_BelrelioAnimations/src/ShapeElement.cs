namespace Belrelio.Animations
{
    using Drawing;
    using Serialization;

    /// <summary>
    /// Serves as a base class for all drawing primitives which represent some bunch of points on the plane.
    /// </summary>
    public abstract class ShapeElement : SolidVisualElement
    {
        #region Fields

        /// <summary>
        /// Starts as identity, which is the default that ShouldSerializeTransform leaves out of
        /// storage.
        /// </summary>
        private AffineTransform transform = AffineTransform.CreateIdentity();

        #endregion

        #region Transform

        /// <summary>
        /// Gets/sets transform that is applied to all points of the instance of element.
        /// </summary>
        [StoredProperty]
        public AffineTransform Transform
        {
            get
            {
                return transform;
            }
            set
            {
                // OnTransformChanged runs only when SetProperty reports a real change.
                if (SetProperty(ref transform, value))
                {
                    OnTransformChanged();
                }
            }
        }

        /// <summary>
        /// Determine whether property value require serialization (must return false for default value of the proiperty).
        /// </summary>
        /// <returns>
        /// True, if value must be serialized; otherwise, false.
        /// </returns>
        public bool ShouldSerializeTransform()
        { 
            return !(transform.IsIdentity());
        }

        /// <summary>
        /// Called when the affine transform is changed.
        /// </summary>
        protected virtual void OnTransformChanged()
        {

        }

        #endregion

        #region Move

        /// <summary>
        /// Converts local point (given in local coordinates) to external point (in parent coordinates).
        /// </summary>
        /// <param name="point">
        /// Point to convert.
        /// </param>
        /// <returns>
        /// Converted point.
        /// </returns>
        public Vector2D ToExternalPoint(Vector2D point)
        { 
            // The element's own Transform is applied first, and then the transform chain up to the
            // scene.
            return TransformTreeUtilities.PointToWorld(this, Transform.Apply(point));
        }

        /// <summary>
        /// Converts external point (in parent coordinates) to local point (in local coordinates).
        /// </summary>
        /// <param name="point">
        /// Point to convert.
        /// </param>
        /// <returns>
        /// Converted point.
        /// </returns>
        public Vector2D ToInternalPoint(Vector2D point)
        {
            var itransform = Transform;

            // Points are mapped in reverse order: scene to element first, then through the inverse
            // of Transform.
            itransform = itransform.Inverse();

            return itransform.Apply(TransformTreeUtilities.PointToElement(this, point));
        }

        #endregion
        
    }
}
