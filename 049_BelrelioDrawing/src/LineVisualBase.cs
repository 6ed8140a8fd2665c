/*
 * Base that holds the pen shared by line and shape visuals.
 */
namespace Belrelio.Drawing
{
    public abstract class LineVisualBase : Visual
    {
        internal LineVisualBase(Pen pen)
        {
            this.Pen = pen;
        }

        public Pen Pen
        {
            get;
        }
    }
}
