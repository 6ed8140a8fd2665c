/*
 * A composite element that can be rotated and ungrouped. Its bounding box is the union of its
 * children's boxes, and it invalidates its own box whenever a direct child reports a bounding-box
 * change.
 */
using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.Group")]
    public class Group : CompositeElement, IGroup, ISupportRotation
    {
        public static readonly AutomatedPropertyKey RotationPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0d, IsNotNull = true)]
        [UpdatesVisuals(true)]
        [UpdateConnections]
        public double Rotation
        {
            get
            {
                return (double)GetValue(RotationPropertyKey);
            }
            set
            {
                SetValue(RotationPropertyKey, value);
            }
        }

        /// <summary>
        /// Child boxes are combined with |=; a group without elements returns the default
        /// rectangle.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            if (Elements.Count > 0)
            {
                var result = Elements[0].GetBoundingBox();
                for (int i = 1; i < Elements.Count; i++)
                    result |= Elements[i].GetBoundingBox();
                return result;
            }
            return default(Rectangle2D);
        }


      
        /// <summary>
        /// Only notifications from direct children whose bounding box was invalidated pass on, so
        /// moving or resizing a child invalidates the group's box in turn.
        /// </summary>
        protected override void OnReceiveInvalidation(InvalidateNotification notification)
        {
            if(notification.Element.Parent == this && notification.BoundingBoxInvalidated)
            {
                Invalidate(InvalidateMode.BoundingBox);
            }
        }


        public override Drawing.LayoutElementGroupKind LayoutElementGroupKind
        {
            get
            {
                return Drawing.LayoutElementGroupKind.Vertical;
            }
        }

        /// <summary>
        /// A group can be ungrouped, unlike composite shapes whose parts stay together.
        /// </summary>
        public override bool Inseparable => false;
    }
}
