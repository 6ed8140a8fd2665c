using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Represents snaplines provider for <see cref="SelectionElement"/>.
    /// </summary>
    [SnapLinesProvider(typeof(SelectionElement))]
    public class SelectionSnapLinesProvider : SnapLinesProvider<SelectionElement>
    {
        /// <summary>
        /// Returns the standard snaplines of the selection's snap bounding box.
        /// </summary>
        /// <returns>Collection of <see cref="SnapLine"/>.</returns>
        public override IEnumerable<SnapLine> GetSnapLines()
        {
            var snapBoundingBox = Container.Resolve<IMoveBehaviour>(Element).GetSnapBoundingBox();
            if (snapBoundingBox == null)
                return new SnapLine[0];
            return SnapLine.GetStandartSnapLines(snapBoundingBox.Value);
        }
    }
}
