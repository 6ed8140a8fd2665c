/*
 * A composite timeline tied to one element, which is kept by reference when stored and groups
 * child timelines under that element.
 */
using Belrelio.Drawing;
using System;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.ElementTimeline")]
    public class ElementTimeline : CompositeTimeline
    {
        private object element;

        [StoredProperty(StoreMode = PropertyStoreMode.Reference)]
        public object Element
        {
            get
            {
                return element;
            }
            set
            {
                SetProperty(ref element, value);
            }
        }

        public override void Accept(ITimelineVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string DisplayName
        {
            get
            {
                var named = element as INamed;
                // A non-blank name from INamed is used first. Otherwise the label is "Unnamed"
                // followed by the element's type, or just "Unnamed" when no element is set.
                if (named != null && !String.IsNullOrWhiteSpace(named.Name))
                {
                    return named.Name;
                }

                return element != null ? "Unnamed " + element.GetType() : "Unnamed";
            }
        }
    }
}
