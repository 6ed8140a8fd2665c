/*
 * Provides the geometry cache shared by path-like shapes. A subclass builds local geometry, and
 * this base applies the element's own transform, measures the result, draws it and reports bounds.
 * Update fills the caches, so Draw, the bounding-box methods and the geometry getters reflect the
 * last update. A geometry property change clears both geometry caches, a transform change clears
 * the transformed and clip ones, and any invalidation clears the clip geometry.
 */
using Belrelio.Drawing;
using System.Runtime.CompilerServices;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class PathShapeBase : ShapeElement, IPathGeometry
    {
        /// <summary>
        /// The caches form a chain. The original is local geometry from the subclass; the
        /// transformed one adds this element's Transform and is the same object when that transform
        /// is identity. The bounds are measured from the transformed geometry, and the clip
        /// geometry further adds the visual transform.
        /// </summary>
        DrawingGeometry originalGeometry;
        DrawingGeometry transformedGeometry;
        Rectangle2D geometryBounds;
        DrawingGeometry clipGeometry;

        protected abstract DrawingGeometry CreateGeometryCore(ElementUpdateArgs args);

        protected bool SetGeometryProperty<T>(ref T storage, T value, [CallerMemberName ] string propertyName = null)
        {
            // Geometry is dropped only when SetProperty reports an actual change, so assigning the
            // current value costs no rebuild.
            if (SetProperty(ref storage, value, InvalidateMode.All, propertyName: propertyName))
            {
                InvalidateGeometry();
                return true;
            }

            return false;
        }

        protected void InvalidateGeometry()
        {
            originalGeometry = null;
            transformedGeometry = null;
        }

        protected void EnsureGeometry(ElementUpdateArgs args)
        {
            // Each stage is built only when missing, so after a transform change the local
            // geometry is reused and only the transform and measuring are repeated.
            if (originalGeometry == null)
            {
                originalGeometry = CreateGeometryCore(args);
            }

            if (transformedGeometry == null && originalGeometry != null)
            {
                if (!Transform.IsIdentity())
                {
                    transformedGeometry = TransformGeometryBuider.Transform(Transform, originalGeometry);
                }
                else
                {
                    transformedGeometry = originalGeometry;
                }

                // Bounds are measured only when the transformed geometry is rebuilt, using the
                // processor from the update arguments.
                geometryBounds = args.Processor.ComputeBounds(transformedGeometry);
            }
        }

        public override void Update(ElementUpdateArgs args)
        {
            base.Update(args);

            EnsureGeometry(args);
        }

        protected internal virtual bool IgnoreFill => false;

        protected override void Draw(IDrawingContext context)
        {
            // Nothing is drawn until an update has produced geometry. Shapes that report
            // IgnoreFill pass a null fill.
            if (transformedGeometry != null)
            {
                context.DrawGeometry(transformedGeometry, IgnoreFill ? null : Fill, GetPen());
            }
        }

        public override Rectangle2D GetOriginalBoundingBox()
        {
            return geometryBounds;
        }

        public override Rectangle2D GetBoundingBox(IDrawingElement ancestor)
        {
            var bb = GetOriginalBoundingBox();

            // All four corners are transformed because, under rotation, the local box's opposite
            // corners alone do not bound the result.
            var transform = TransformTreeUtilities.ToAncestorSystem(this, ancestor);

            return Rectangle2D.BuildByPoints(transform.Apply(bb.BottomLeft), transform.Apply(bb.BottomRight), transform.Apply(bb.TopLeft), transform.Apply(bb.TopRight));
        }

        public override Rectangle2D GetBoundingBox()
        {
            var bb = GetOriginalBoundingBox();

            var transform = TransformTreeUtilities.ToWorldSystem(this);

            return Rectangle2D.BuildByPoints(transform.Apply(bb.BottomLeft), transform.Apply(bb.BottomRight), transform.Apply(bb.TopLeft), transform.Apply(bb.TopRight));
        }

        protected override void OnTransformChanged()
        {
            base.OnTransformChanged();
            // The local geometry stays valid when only the transform changes.
            transformedGeometry = null;
            clipGeometry = null;
        }

        public override void MoveCore(Vector2D delta, Vector2D localDelta)
        {
            // Moves by composing a translation of the local delta into the element's own
            // transform. The path points themselves are not edited.
            this.Transform *= AffineTransform.CreateTranslateTransform(localDelta);
        }

        public DrawingGeometry GetGeometry()
        {
            return transformedGeometry;
        }

        protected override void OnInvalidated(CoreObject target, InvalidateMode mode)
        {
            clipGeometry = null;
            base.OnInvalidated(target, mode);
        }

        public DrawingGeometry GetPathGeometry()
        {
            // Built on first request from the transformed geometry plus the visual transform, and
            // kept until an invalidation or a transform change clears it.
            if (clipGeometry == null)
            {
                clipGeometry = transformedGeometry;
                var visualTransform = TransformTreeUtilities.CreateVisualTransform(this);
                clipGeometry = TransformGeometryBuider.Transform(visualTransform, clipGeometry);
            }

            return clipGeometry;
        }

        public DrawingGeometry GetOriginalPathGeometry()
        {
            return transformedGeometry;
        }
    }
}
