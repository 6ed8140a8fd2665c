/*
 * An element collection of custom connection points that assigns each newly added point's Owner.
 * The owner is set before the base raises the change.
 */
namespace Belrelio.Diagrams
{
    public class CustomConnectionPointCollection : AutomatedImmutableCollection<CustomConnectionPoint>
    {
        /// <summary>
        /// Null when the constructing owner does not implement ISupportCustomConnectionPoints.
        /// </summary>
        private readonly ISupportCustomConnectionPoints owner;

        public CustomConnectionPointCollection(Automated owner)
            : base(owner)
        {
            this.owner = owner as ISupportCustomConnectionPoints;
        }

        /// <summary>
        /// Added points learn their owner before the change is raised.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only added items are touched. Removed points keep whatever owner they had.
            if (e.NewItems != null)
                foreach (CustomConnectionPoint item in e.NewItems)
                    item.Owner = owner;
            base.OnCollectionChanged(e);
        }
    }
}
