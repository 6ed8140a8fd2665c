namespace Belrelio.Drawing
{
    /// <summary>
    /// Bazova trida pro vsechny prvky pro zpracovani ITransformer u linek
    /// </summary>
    /// <typeparam name="T">Typ prvku, se ktereho se pracuje</typeparam>
    public class LineElementTransformer<T> : Transformer<T> where T:class, IDrawingElement, ILineElement
    {
        /// <summary>
        /// Vraci aktualni logicke umisteni
        /// </summary>
        /// <returns>Logicke umisteni</returns>
        public override LogicalBounds GetLogicalBounds()
        {
            // A line's bounds use its start point as origin and end minus start as size, with zero
            // rotation; e.g. (1,2) to (4,6) gives size (3,4).
            return new LogicalBounds(Element.StartPoint, Element.EndPoint - Element.StartPoint, 0);
        }

        /// <summary>
        /// Nastavi logicke umisteni
        /// </summary>
        /// <param name="newLogicalBounds">Logicke umisteni</param>
        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Reverses GetLogicalBounds: top-left becomes the start point and bottom-right the end
            // point.
            Element.StartPoint = newLogicalBounds.GetTopLeft();
            Element.EndPoint = newLogicalBounds.GetBottomRight();
        }

        /// <summary>
        /// Provede transformaci elementu
        /// </summary>
        /// <param name="transform">Transformacni matice</param>
        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // Only the two end points are transformed; the line stays straight under any affine
            // transform.
            Element.StartPoint = transform.Apply(Element.StartPoint);
            Element.EndPoint = transform.Apply(Element.EndPoint);
        }
    }
}
