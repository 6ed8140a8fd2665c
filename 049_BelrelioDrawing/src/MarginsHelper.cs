namespace Belrelio.Drawing
{
    /// <summary>
    /// Предоставляет расширяющие методы для рамок
    /// </summary>
    public static class MarginsHelper
    {
        /// <summary>
        /// Создает область на основе текущей с учетом заданных рамок
        /// </summary>
        /// <param name="bounds">Область</param>
        /// <param name="margins">Рамки</param>
        /// <returns></returns>
        public static LogicalBounds ApplyMargins(this LogicalBounds bounds, Margins margins)
        {
            var newRect = new LogicalBounds();
            // The left and top margins are rotated by the bounds' rotation in radians, so the new
            // origin moves along the rotated edges rather than the screen axes.
            newRect.Location = bounds.Location + new Vector2D(margins.Left, margins.Top).Rotate(Belrelio.GeometryUtilities.ConvertToRadians(bounds.Rotation));
            // The size shrinks by both margins on each axis, e.g. width 100 with left 10 and right
            // 5 gives 85; the result is not clamped and can go negative.
            newRect.Size = bounds.Size - new Vector2D(margins.Left + margins.Right, margins.Top + margins.Bottom);
            newRect.Rotation = bounds.Rotation;
            return newRect;
        }
    }
}
