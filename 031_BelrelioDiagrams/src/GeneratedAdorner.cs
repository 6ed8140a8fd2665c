using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// An adorner made of adorners that it generates for its element, generated again when one of
    /// the trigger properties (comma-separated names) of the element changes.
    /// </summary>
    public abstract class GeneratedAdorner : CompositeAdorner
    {
        private readonly HashSet<string> triggers;
        private IList<Adorner> children;

        protected GeneratedAdorner(IContainer container, IDrawingElement element, string triggers)
            : base(container)
        {
            Element = element;
            this.triggers = new HashSet<string>((triggers ?? string.Empty).Split(',').Select(t => t.Trim()).Where(t => t.Length > 0));
            if (element is INotifyPropertyChanged notifier)
                notifier.PropertyChanged += Element_PropertyChanged;
        }

        public IDrawingElement Element { get; }

        /// <summary>
        /// Raised when the adorners were generated again.
        /// </summary>
        public event EventHandler ReGenerate;

        public abstract IList<Adorner> Generate();

        protected override IList<Adorner> Children
        {
            get { return children ??= Generate(); }
        }

        private void Element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (triggers.Contains(e.PropertyName))
            {
                children = null;
                ReGenerate?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
