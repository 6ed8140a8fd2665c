using System.Collections.ObjectModel;

namespace Belrelio.Animations
{
    /// <summary>
    /// The rows of the timeline view: each element timeline of the scene timeline, followed by the
    /// timelines it holds. The rows are rebuilt whenever the timeline tree changes.
    /// </summary>
    public class TimelineOutlineModel : ViewModel
    {
        private SceneTimeline root;

        public TimelineOutlineModel(IContainer container) : base(container)
        {
            Outlines = new ObservableCollection<TimelineOutline>();
        }

        public ObservableCollection<TimelineOutline> Outlines { get; }

        public void SetRoot(SceneTimeline timeline)
        {
            if (root != null)
                root.GraphChanged -= Root_GraphChanged;
            root = timeline;
            if (root != null)
                root.GraphChanged += Root_GraphChanged;
            Update();
        }

        private void Root_GraphChanged(object sender, GraphChangedEventArgs e)
        {
            // Only added or removed timelines change the rows; value changes keep them.
            if (e.ChangeType != GraphChange.Changed && e.Target is TimelineCollection)
                Update();
        }

        private void Update()
        {
            Outlines.Clear();
            if (root == null)
                return;
            foreach (var timeline in root.Timelines)
            {
                Outlines.Add(new TimelineOutline(timeline));
                if (timeline is CompositeTimeline composite)
                {
                    foreach (var child in composite.Timelines)
                        Outlines.Add(new TimelineOutline(child));
                }
            }
        }
    }
}
