/*
 * Shows a list of file paths as file items, each displayed by its file name with a fixed file
 * icon.
 */
using System.Collections.Generic;
using System.IO;
using Android.OS;
using Android.Views;
using Android.Widget;
using Belrelio.Core;

namespace Belrelio.Diagrams.UI
{
    public class RecentFilesAdapter : ObservableListAdapter
    {
        public RecentFilesAdapter(List<string> files)
            :base(null)
        {
            List = files;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            // A given convertView is reused; otherwise a new FileItemView is made. The cast below
            // assumes any recycled view is a FileItemView.
            if (convertView == null)
                convertView = new Android.Widget.FileItemView(parent.Context);
            var fileItemView = (Android.Widget.FileItemView)convertView;
            // Only the name part of the path is shown; for example, "a/b/chart.graph" is displayed
            // as "chart.graph".
            fileItemView.Value = new FileOrFolder(Path.GetFileName((string)this[position]));
            fileItemView.IconId = Resource.Drawable.GrapholiteFile;
            return convertView;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops the reference to the caller's list before base disposal.
                List = null;
            }

            base.Dispose(disposing);
        }
    }
}
