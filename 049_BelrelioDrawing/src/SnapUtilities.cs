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
    }
}
