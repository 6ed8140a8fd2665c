/*
 * Point adorner carrying a text value that only subclasses may set. The setter notifies only on an
 * actual change, and the style defaults to "TextHint".
 */
namespace Belrelio.Drawing
{
    /// <summary>
    /// Adorner that contains text
    /// </summary>
    public class TextAdornerBase : PointAdornerBase
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string text = "";

        public TextAdornerBase(IContainer container, IDrawingElement element, string pointTriggers, InvalidateMode invalidationFilter)
            : base(container, element, pointTriggers, invalidationFilter)
        {
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            protected set
            {
                if (this.text != value)
                {
                    this.text = value;
                    this.RaisePropertyChanged("Text");
                }
            }
        }

        public override string GetStyle()
        {
            return "TextHint";
        }
    }
}
