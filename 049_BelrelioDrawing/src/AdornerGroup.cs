/*
 * Keeps adorners in a plain list that is also returned as the composite's children, so edits
 * through Adorners change the children directly.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class AdornerGroup : CompositeAdorner
    {
        private List<Adorner> adorners = new List<Adorner>();

        public AdornerGroup(IContainer container) : base(container) { }

        public List<Adorner> Adorners { get { return this.adorners; } }

        protected internal override IList<Adorner> Children => adorners;
    }
}
