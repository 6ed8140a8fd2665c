/*
 * Panel for choosing an element style: it supplies one converter that shows ElementStyle items as
 * StyleView rows, and another built from the current document's theme.
 */
namespace Android.Widget
{
	using System;
    using Belrelio;
    using Belrelio.Core;
    using Belrelio.Drawing;
    using Belrelio.Diagrams.UI;
    using Android.Views;
    using Android.Widget;
    using Android.Content;
    using Belrelio.Diagrams;

    using Android.Util;

    public class StylePickerView : PanelBase
    {
        public StylePickerView(Context context, PanelControl panel, IAttributeSet attrs = null)
            : base(context, panel, attrs)
        {

        }
         
        public StylePickerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override int GetLayoutResourceId()
        {
            return Belrelio.Diagrams.UI.Resource.Layout.StylePickerView;
        }
        
        public IBindingConverter GetStyleListAdapter()
        {
            return new SimpleListAdapterConverter<ElementStyle, StyleView>();
        }

        public IBindingConverter GetStyleConverter()
        {
            // Reads the theme at call time, so DesignerModel and its DocumentModel must already be
            // set.
            return new StyleConverter(DesignerModel.DocumentModel.Document.Theme);
        }

        /// <summary>
        /// Both navigation hooks are overridden with empty bodies, so base navigation behaviour
        /// does not run for this panel.
        /// </summary>
        public override void NavigateTo()
        {
        }
        public override void NavigateFrom()
        {
        }
    }
}
