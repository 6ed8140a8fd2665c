namespace Belrelio.Animations
{
    using Drawing;
    using Serialization;

    /// <summary>
    /// Serves as a base class for all drawing primitives that have pattern of their surface.
    /// </summary>
    public abstract class SolidVisualElement : VisualElement, ISupportFill, ISupportFillSpace
    {
        private FillPattern fill;

        /// <summary>
        /// Gets/sets pattern to use for filling surface of the instance of element.
        /// </summary>
        [StoredProperty]
        [AnimatableProperty]
        public FillPattern Fill
        {
            get { return fill; }
            // A sealable setter with All mode, so a fill change invalidates how the element is
            // drawn.
            set { SetSealableProperty(ref fill, value, InvalidateMode.All); }
        }

        /// <summary>
        /// Returns fill space of an element.
        /// </summary>
        /// <returns>
        /// Rectangle that describes fill space.
        /// </returns>
        Rectangle2D ISupportFillSpace.GetFillBounds()
        {
            // The fill space is the untransformed box, and GetFillTransform supplies the mapping
            // to the scene.
            return this.GetOriginalBoundingBox();
        }

        /// <summary>
        /// Overriden by derived classes to get transform that must be applied for local coordinates of the
        /// base fill space rectangle to get coordinates in the original coordinate system.
        /// </summary>
        /// <returns>
        /// Transformation that must be applied for local coordinates of the
        /// base fill space rectangle to get coordinates in the original coordinate system.
        /// </returns>
        AffineTransform ISupportFillSpace.GetFillTransform()
        {
            return TransformTreeUtilities.ToWorldSystem(this);
        }
    }

}
