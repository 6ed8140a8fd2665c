/*
 * Holds a prototype object and produces new elements by cloning it through the serialization
 * service, so placed items don't share the stored instance. It also caches a hash of the
 * prototype's serialized text and hands theme changes on to styled prototypes.
 */
using System.Collections.Generic;


using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("Drawing.PrototypeToolboxItem")]
    public class PrototypeToolboxItem :  ToolboxItem
    {
        public PrototypeToolboxItem()
        {
        }

        public PrototypeToolboxItem(string caption, object prototype)
            : base (caption, caption)
        {
            Prototype = prototype;
        }

        private object prototype;

        [StoredProperty]
        public virtual object Prototype 
        {
            get { return prototype;}
            set { prototype = value;}
        }

        private object lastProptotype;
        private int lastPrototypeHash;

        public virtual int GetPrototypeHash(IContainer container) 
        {
            // The hash is recomputed only when the Prototype reference changes. Edits made inside
            // the same object keep the cached value.
            if (Prototype != lastProptotype)
            {
                lastProptotype = Prototype;
                lastPrototypeHash = container.Resolve<SerializationService>().WriteToString(Prototype).GetHashCode();
            }
            return lastPrototypeHash;
        }

        public override IList<object> Create(IContainer container)
        {
            // The returned list holds exactly one clone.
            return new object[] { container.Resolve<SerializationService>().CreateClone(Prototype) };
        }

        protected override void OnThemeChanged()
        {
            base.OnThemeChanged();
            var st = Prototype as StyledAutomated;
            if (st != null)
                st.AttachStylesProvider(Theme);
        }
    }
}
