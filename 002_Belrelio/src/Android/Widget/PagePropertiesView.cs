/*
 * Page settings panel that shows the page's measure unit and supplies converters that caption page
 * orientations and measure units with localized strings. The constructor binds CurrentUnit to the
 * page unit's ShortName, so each change stores the raw short name in currentUnit and raises
 * CurrentUnit. The getter localizes that short name on read once a DesignerModel is present.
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
    using Belrelio.Diagrams;

    public class PagePropertiesView : PanelBase
    {
        /// <summary>
        /// Raw short name of the unit; starts as px until the binding supplies a value.
        /// </summary>
        string currentUnit = "px";

        public PagePropertiesView(Context context, PanelControl panel, IAttributeSet attrs = null)
            : base(context, panel, attrs)
        {
            DataContext.AddBinding(this, "CurrentUnit", "DesignerModel.DocumentModel.Page.DrawingMeasureUnit.ShortName");
        }
         
		/// <summary>
		/// Unlike the other constructor, this one registers no CurrentUnit binding.
		/// </summary>
		public PagePropertiesView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override int GetLayoutResourceId()
        {
            return Belrelio.Diagrams.UI.Resource.Layout.PagePropertiesView;
        }
        
        public IBindingConverter GetPageOrientationAdapter()
        {
            // Caption key is the prefix joined directly to the value's ToString, with no
            // separator.
            return new SimpleListAdapterConverter<PageOrientation>(o => DesignerModel.LS["Properties_PageOrientation" + o.ToString()]);
        }
        public IBindingConverter GetUnitAdapter()
        {
            // Caption key is MeasureUnit_ followed by the unit's Name.
            return new SimpleListAdapterConverter<MeasureUnit>(u => DesignerModel.LS["MeasureUnit_" + u.Name]);
        }
        
        public string CurrentUnit
        {
            // Without a DesignerModel the raw short name is returned; the setter compares raw
            // values, never localized captions.
            get { return (DesignerModel != null) ? DesignerModel.LS["MeasureUnit_" + currentUnit] : currentUnit; }
            set
            {
                if (currentUnit != value)
                {
                    currentUnit = value;
                    RaisePropertyChanged("CurrentUnit");
                }
            }
        }
        BButton paperSizeButton => FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.PaperSizeButton);
        ComboBox pageOrientationComboBox => FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.PageOrientationComboBox);
        ComboBox unitComboBox => FindViewById<ComboBox>(Belrelio.Diagrams.UI.Resource.Id.UnitComboBox);
    }

    
}
