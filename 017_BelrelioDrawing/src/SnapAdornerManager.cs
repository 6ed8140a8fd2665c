/*
 * Keeps the snap adorners in the highlight group in step with the latest snap result, one adorner
 * per segment, held in adornerHash keyed by segment. ShowAdorners first removes adorners whose
 * segments are no longer reported and then adds adorners for new segments. Adorners for segments
 * that persist are kept as they are.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Manages the adorners for the snap
    /// </summary>
    public class SnapAdornerManager
    {
        private readonly IContainer container;
        private readonly IDrawingElement element;
        private readonly System.Collections.Generic.Dictionary<SnapSegment, Adorner> adornerHash = new Dictionary<SnapSegment, Adorner>();

        public SnapAdornerManager(IContainer container, IDrawingElement element)
        {
            this.container = container;
            this.element = element;
            this.ViewModel = container.Resolve<ViewService>().ViewModel;
        }

        public DrawingViewModel ViewModel { get; private set; }

        public void ShowAdorners(SnapData snapData)
        {
            this.HideAdorners(snapData);

            foreach (SnapSegment segment in snapData.SnapSegments)
            {
                // Matching uses SnapSegment's equality, so an equal segment from a new snap keeps
                // its existing adorner.
                if (!this.adornerHash.ContainsKey(segment))
                {
                    var newAdorner = new SnapAdorner(container, element, segment);
                    this.adornerHash[segment] = newAdorner;
                    this.ViewModel.HighlightAdornerGroup.Adorners.Add(newAdorner);
                }
            }
        }

        /// <summary>
        /// With no snap data every adorner is removed, because Contains is false for null.
        /// </summary>
        public void HideAdorners(SnapData snapData = null)
        {
            // Entries are collected first because the dictionary cannot be changed while it is
            // being enumerated.
            var keys = new List<KeyValuePair<SnapSegment, Adorner>>();

            foreach (var item in this.adornerHash)
            {
                if (!this.Contains(snapData, item.Key))
                {
                    keys.Add(item);
                }
            }

            foreach (var key in keys)
            {
                this.ViewModel.HighlightAdornerGroup.Adorners.Remove(key.Value);
                this.adornerHash.Remove(key.Key);
            }
        }

        private bool Contains(SnapData snapData, SnapSegment segment)
        {
            return snapData != null && snapData.SnapSegments.Contains(segment);
        }
    }
}
