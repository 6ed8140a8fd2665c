/*
 * Panel for choosing a paper size from a list; besides its layout id it supplies a converter that
 * captions each PaperSize with its Name.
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

    using Android.Util;

    public class PaperSizeView : PanelBase
    {
        public PaperSizeView(Context context, PanelControl panel, IAttributeSet attrs = null)
            : base(context, panel, attrs)
        {

        }
         
		public PaperSizeView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override int GetLayoutResourceId()
        {
            return Belrelio.Diagrams.UI.Resource.Layout.PaperSizeView;
        }
        
        public IBindingConverter GetPaperSizeAdapter()
        {
            // Captions are the stored names as they are, with no localized string lookup.
            return new SimpleListAdapterConverter<PaperSize>(n => n.Name);
        }
    }

    
}
