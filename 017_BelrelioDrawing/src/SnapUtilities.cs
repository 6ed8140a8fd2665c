using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public static class SnapUtilities
    {
        public const double DefaultSensitivity = 10;

        /// <summary>
        /// Returns the elements to snap against. It excludes the main element, its related
        /// elements, any selection members, their ancestors, and all line elements. A null list
        /// gives an empty result.
        /// </summary>
        public static IEnumerable<IDrawingElement> GetOtherElementList(IContainer container, IDrawingElement mainElement, IEnumerable<IDrawingElement> allElements)
        {
            if (allElements == null)
                return new List<IDrawingElement>();

            var moveBehaviour = container.Resolve<IMoveBehaviour>(mainElement);
            
            var filteredList = new List<IDrawingElement>() { mainElement }; 
            filteredList.AddRange(moveBehaviour.GetRelatedElements());
            if (mainElement is SelectionElement)
                filteredList.AddRange((mainElement as SelectionElement).Elements);
            allElements = allElements.Where(e => !filteredList.Any(e2 => DrawingTreeUtilities.IsAncestorOf(e, e2) || e == e2));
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
