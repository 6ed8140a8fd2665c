/*
 * Supplies the arrange pane's captions, tooltips and section headers through the Get helper
 * declared in the other part of DesignerStrings. Each property uses its own name, taken with
 * nameof, as the lookup key and passes an English text as the fallback. The properties are
 * evaluated on every read and cache nothing, so a caption reflects whatever localization service
 * is current at that moment. Renaming a property changes the key it looks up, which detaches it
 * from any translation stored under the old name.
 */
namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The captions, tooltips and section headers of the arrange pane.
    /// </summary>
    public partial class DesignerStrings
    {
        /// <summary>
        /// GroupHeader and Group share the default "Group" but have separate keys, so a translation
        /// can word them differently.
        /// </summary>
        public string GroupHeader => Get(nameof(GroupHeader), "Group");

        public string Group => Get(nameof(Group), "Group");

        public string GroupTip => Get(nameof(GroupTip), "Group the selected shapes");

        public string Ungroup => Get(nameof(Ungroup), "Ungroup");

        public string UngroupTip => Get(nameof(UngroupTip), "Ungroup the selected group");

        public string OrderHeader => Get(nameof(OrderHeader), "Order");

        /// <summary>
        /// Commands come in pairs: a short caption and a Tip property that holds the longer
        /// tooltip.
        /// </summary>
        public string BringToFront => Get(nameof(BringToFront), "To front");

        public string BringToFrontTip => Get(nameof(BringToFrontTip), "Bring the selected shapes to front");

        public string SendToBack => Get(nameof(SendToBack), "To back");

        public string SendToBackTip => Get(nameof(SendToBackTip), "Send the selected shapes to back");

        public string BringForward => Get(nameof(BringForward), "Forward");

        public string BringForwardTip => Get(nameof(BringForwardTip), "Bring the selected shapes forward");

        public string SendBackward => Get(nameof(SendBackward), "Backward");

        public string SendBackwardTip => Get(nameof(SendBackwardTip), "Send the selected shapes backward");

        public string AlignHeader => Get(nameof(AlignHeader), "Align");

        /// <summary>
        /// The align captions are single words; the Align header gives them their meaning.
        /// </summary>
        public string AlignLeft => Get(nameof(AlignLeft), "Left");

        public string AlignCenter => Get(nameof(AlignCenter), "Center");

        public string AlignRight => Get(nameof(AlignRight), "Right");

        public string AlignTop => Get(nameof(AlignTop), "Top");

        public string AlignMiddle => Get(nameof(AlignMiddle), "Middle");

        public string AlignBottom => Get(nameof(AlignBottom), "Bottom");

        public string FlipHeader => Get(nameof(FlipHeader), "Flip");

        public string Horizontal => Get(nameof(Horizontal), "Horizontal");

        public string Vertical => Get(nameof(Vertical), "Vertical");

        public string SameSizeHeader => Get(nameof(SameSizeHeader), "Same size");

        /// <summary>
        /// Width, Height and Size are generic keys, so any translation stored for them applies
        /// wherever these properties are read.
        /// </summary>
        public string Width => Get(nameof(Width), "Width");

        public string Height => Get(nameof(Height), "Height");

        public string Size => Get(nameof(Size), "Size");

        public string DistributeHeader => Get(nameof(DistributeHeader), "Distribute");

        public string Connect => Get(nameof(Connect), "Connect");

        /// <summary>
        /// The key and the default differ here: the key StraightLines yields "Line", CurvedLines
        /// yields "Curve" and OrthogonalLines yields "Elbow".
        /// </summary>
        public string StraightLines => Get(nameof(StraightLines), "Line");

        public string CurvedLines => Get(nameof(CurvedLines), "Curve");

        public string OrthogonalLines => Get(nameof(OrthogonalLines), "Elbow");

        public string AddPoint => Get(nameof(AddPoint), "Add point");

        public string RemovePoint => Get(nameof(RemovePoint), "Remove point");
    }
}
