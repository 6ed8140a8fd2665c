using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// The default sensitivity is a snapping distance, presumably in pixels.
    /// </summary>
    public static class SnapUtilities
    {
        public const double DefaultSensitivity = 10.0;
        /// <summary>
        /// Leaves out the main element, its related elements, and for a selection its members,
        /// along with their ancestors, so a shape never snaps to itself. Line elements are always
        /// excluded.
        /// </summary>
        public static IEnumerable<IDrawingElement> GetOtherElementList(IContainer container, IDrawingElement mainElement, IEnumerable<IDrawingElement> allElements)
        {
            if (allElements == null)
                return new List<IDrawingElement>();
            IMoveBehaviour moveBehaviour = container.Resolve<IMoveBehaviour>(mainElement);
            List<IDrawingElement> filteredList = new List<IDrawingElement> { mainElement };
            filteredList.AddRange(moveBehaviour.GetRelatedElements());
            if (mainElement is SelectionElement)
                filteredList.AddRange((mainElement as SelectionElement).Elements);
            // This filters lazily, so it is evaluated each time the result is enumerated.
            allElements = allElements.Where(e => !filteredList.Any(e2 => e.IsAncestorOf(e2) || e == e2));
            return allElements.Where(e => !(e is ILineElement));
        }

        /// <summary>
        /// Snaps the end point of a line,
        /// which should be parallel or perpendicular to the given axis.
        /// </summary>
        /// <param name="startPoint">The point, from which the angle is constructed.</param>
        /// <param name="endPoint">The point to displace.</param>
        /// <param name="snapAngle">The angle to snap</param>
        /// <param name="sensitivity">The displacement tolerance.</param>
        public static Vector2D SnapEndPointToAngle(Vector2D startPoint, Vector2D endPoint, double snapAngle, double sensitivity)
        {
            var angle = (endPoint - startPoint).Angle;
            // Rounds to the nearest multiple of snapAngle. The projection is only used when the
            // end point lies within sensitivity of that ray's line. snapAngle must be non-zero.
            var snappedAngle = snapAngle * Math.Round(angle / snapAngle);
            var projection = endPoint.GetProjection(startPoint, startPoint + Vector2D.FromPolar(1, snappedAngle));
            if ((projection - endPoint).Length < sensitivity)
                return projection;
            else
                return endPoint;
        }

        /// <summary>
        /// A snap of 0 turns snapping off and returns the angle unchanged.
        /// </summary>
        public static double GetSnappedAngle(double angle, double snap)
        {
            if (snap == 0)
                return angle;
            return snap * Math.Round(angle / snap);
        }
    }
}
