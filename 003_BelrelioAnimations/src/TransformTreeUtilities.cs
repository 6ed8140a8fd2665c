using Belrelio.Drawing;
using System;

namespace Belrelio.Animations
{
    /// <summary>
    /// Auxilary methods that support operations with transformtree using.
    /// </summary>
    public static class TransformTreeUtilities
    {
        #region Conversion

        /// <summary>
        /// Represents element in the global coordinate system.
        /// </summary>
        /// <param name="element">
        /// Element to convert.
        /// </param>
        /// <returns>
        /// Converted element.
        /// </returns>
        public static AffineTransform ToWorldSystem(this IDrawingElement element)
        {
            // Transforms are multiplied from the element up toward the root, so the element's own
            // transform comes first and the root's last.
            AffineTransform result = AffineTransform.CreateIdentity();

            while (element != null)
            {
                // Elements without a visual transform are skipped but the walk still goes on
                // through their parent.
                var visual = element as IHasVisualTransform;

                if (visual != null)
                {
                    result *= visual.GetVisualTransform();
                }

                element = element.Parent;
            }
        
            return result;
        }

        /// <summary>
        /// Represents element in coordinate system related to specified element.
        /// </summary>
        /// <param name="element">
        /// Element to convert.
        /// </param>
        /// <returns>
        /// Converted element.
        /// </returns>
        public static AffineTransform ToElementSystem(this IDrawingElement element)
        {
            return element.ToWorldSystem().Inverse();
        }

        /// <summary>
        /// Represents element in coordinate system related to specified ancestor.
        /// </summary>
        /// <param name="element">
        /// Element to transform.
        /// </param>
        /// <param name="ancestor">
        /// Ancestor related to whose coordinate systems will be returned.
        /// </param>
        /// <returns>
        /// Converted element.
        /// </returns>
        public static AffineTransform ToAncestorSystem(this IDrawingElement element, IDrawingElement ancestor)
        {

            AffineTransform result = AffineTransform.CreateIdentity();

            // A null ancestor, or one not in the parent chain, makes this the same as
            // ToWorldSystem.
            while (element != ancestor && element != null)
            {
                var visual = element as IHasVisualTransform;

                if (visual != null)
                {
                    result *= visual.GetVisualTransform();
                }

                element = element.Parent;
            }

            return result;            
        }

        public static Vector2D PointToWorld(this IDrawingElement element, Vector2D point)
        {
            return element.ToWorldSystem().Apply(point);
        }

        public static Vector2D PointToElement(this IDrawingElement element, Vector2D point)
        {
            return element.ToElementSystem().Apply(point);
        }

        #endregion
        
        #region Pivot

        /// <summary>
        /// Creates visual transform for specified element.
        /// </summary>
        /// <param name="element">
        /// Element to use.
        /// </param>
        /// <returns>
        /// Created transform instance.
        /// </returns>
        public static AffineTransform CreateVisualTransform(ISupportVisualTransform element)
        {
            Vector2D pivot = new Vector2D(element.PivotX, element.PivotY);

            // Order matters: move the pivot to the origin, scale, skew, rotate, offset, then move
            // it back, so scale and rotation happen around the pivot. Angles are given in degrees.
            return AffineTransform.CreateTranslateTransform(-pivot) 
                * AffineTransform.CreateScaleTransform(new Vector2D(element.ScaleX, element.ScaleY)) 
                * AffineTransform.CreateSkewTransform(GeometryUtilities.ConvertToRadians(element.SkewX), GeometryUtilities.ConvertToRadians(element.SkewY))
                * AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(element.Rotation)) 
                * AffineTransform.CreateTranslateTransform(new Vector2D(element.OffsetX, element.OffsetY))
                * AffineTransform.CreateTranslateTransform(pivot);
        }

        /// <summary>
        /// Adjusts pivot of specified element while it moves.
        /// </summary>
        /// <param name="element">
        /// Element to use.
        /// </param>
        /// <param name="pivotDelta">
        /// Vector for which pivot is getting shifted.
        /// </param>
        public static void UpdatePivot(ISupportVisualTransform element, Vector2D pivotDelta)
        {
            // The image of the origin shows where the transform puts content, so comparing it
            // before and after tells how far the pivot change moved things.
            Vector2D sample = new Vector2D(0, 0);
            Vector2D originalPivot = TransformTreeUtilities.CreateVisualTransform(element).Apply(sample);

            // Rounded to 6 decimals to keep repeated adjustments from piling up floating-point
            // noise.
            element.PivotX = Math.Round(element.PivotX + pivotDelta.X, 6);
            element.PivotY = Math.Round(element.PivotY + pivotDelta.Y, 6);

            Vector2D newPivot = TransformTreeUtilities.CreateVisualTransform(element).Apply(sample);
            Vector2D delta = originalPivot - newPivot;

            // The offset takes up the shift from the pivot change, so the element stays where it
            // is on screen.
            element.OffsetX = Math.Round(element.OffsetX + delta.X, 6);
            element.OffsetY = Math.Round(element.OffsetY + delta.Y, 6);
        }

        /// <summary>
        /// The pivot is not copied, so the same settings around a different pivot can give a
        /// different result.
        /// </summary>
        public static void CopyTransform(ISupportVisualTransform source, ISupportVisualTransform target)
        {
            target.OffsetX = source.OffsetX;
            target.OffsetY = source.OffsetY;
            target.ScaleX = source.ScaleX;
            target.ScaleY = source.ScaleY;
            target.SkewX = source.SkewX;
            target.SkewY = source.SkewY;
            target.Rotation = source.Rotation;
        }

        /// <summary>
        /// Identity settings; the pivot is kept, which has no effect once all other parts are
        /// neutral.
        /// </summary>
        public static void ResetTransform(ISupportVisualTransform target)
        {
            target.OffsetX = 0;
            target.OffsetY = 0;
            target.ScaleX = 1;
            target.ScaleY = 1;
            target.SkewX = 0;
            target.SkewY = 0;
            target.Rotation = 0;
        }

        #endregion
    }
}
