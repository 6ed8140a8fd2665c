/*
 * Shows the upgrade offer as a child form with an action bar and the UpgradeForm layout.
 * UpgradeNow closes it through Ok and ContinueFree through Cancel, so the two buttons end the form
 * along different paths.
 */
using Belrelio;
using Belrelio.Core;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Provider;
using Java.Net;
using Android.Graphics.Drawables;
using Belrelio.Drawing.UI;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using Belrelio.SaaS;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// Represents licensing form
    /// </summary>
    public class UpgradeForm : ChildForm
    {
        public UpgradeForm(Form parent)
            : base(parent)
        {
            ActionBarVisible = true;
            Title = "UPGRADE TO GRAPHOLITE DIAGRAMS PRO";
        }

        /// <summary>
        /// Gets the controls layout resource identifier.
        /// </summary>
        protected override int GetFormLayoutResourceId()
        {
            return Resource.Layout.UpgradeForm;
        }

        /// <summary>
        /// Both message views are looked up in the hosting activity on each access, so they can
        /// only be read once the activity exists.
        /// </summary>
        TextView messageText1
        {
            get { return Activity.FindViewById<TextView>(Resource.Id.MessageText1); }
        }
        TextView messageText2
        {
            get { return Activity.FindViewById<TextView>(Resource.Id.MessageText2); }
        }

        public void UpgradeNow()
        {
            Ok();
        }

        public void ContinueFree()
        {
            Cancel();
        }
    }
}
