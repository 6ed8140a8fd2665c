/*
 * Adds a fill to line visuals; the stored fill is the version returned by GetSealedVersion.
 */
namespace Belrelio.Drawing
{
    public abstract class ShapeVisualBase : LineVisualBase
    {
        internal ShapeVisualBase(FillPattern fill, Pen pen)
            : base(pen)
        {
            this.Fill = fill.GetSealedVersion();
        }

        public FillPattern Fill
        {
            get;
        }
    }
}
