using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// An action bar button: its icon (ImageName, a glyph of the icon font) over its caption
    /// (android:text), from the ActionBarButton layout.
    /// </summary>
    public class ActionBarButton : CustomView
    {
        public ActionBarButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            Clickable = true;
            if (attrs != null)
            {
                var a = context.ObtainStyledAttributes(attrs, Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes, 0, 0);
                FindViewById<TextView>(Belrelio.Core.Resource.Id.TextButton).Text = a.GetString(Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes_ImageName);
                FindViewById<TextView>(Belrelio.Core.Resource.Id.TextView).Text = a.GetString(Belrelio.Core.Resource.Styleable.ActionBarButtonAttributes_android_text);
                a.Recycle();
            }
        }

        public override int GetLayoutResourceId()
        {
            return Belrelio.Core.Resource.Layout.ActionBarButton;
        }
    }
}
