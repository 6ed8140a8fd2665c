/*
 * Panel for picking a document theme. Theme reads the current document's theme and writes a new
 * one by asking the document model to apply it. A converter turns the bound theme list into a
 * ThemeListAdapter. When the designer model changes, the document's current theme is passed
 * through the setter, which applies it and raises Theme only when it differs from
 * DocumentModel.Theme.
 */
namespace Android.Widget
{
    using Belrelio;
    using Belrelio.Core;
    using Belrelio.Drawing;
    using Belrelio.Diagrams.UI;
    using Android.Views;
    using Android.Widget;
    using Android.Content;
    using Belrelio.Diagrams;

    using Android.Util;

    public class ThemePickerView : PanelBase
    {
        public ThemePickerView(Context context, PanelControl panel, IAttributeSet attrs = null)
            : base(context, panel, attrs)
        {

        }
         
        public ThemePickerView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override int GetLayoutResourceId()
        {
            return Belrelio.Diagrams.UI.Resource.Layout.ThemePickerView;
        }

        protected override void OnDesignerModelChanged()
        {
            base.OnDesignerModelChanged();
            // The setter dereferences DesignerModel.DocumentModel, so both are checked first.
            if(DesignerModel != null && DesignerModel.DocumentModel != null)
            {
                Theme = DesignerModel.DocumentModel.Document.Theme;
            }
        }

        public DocumentTheme Theme
        {
            get
            {
                // Gives null while no designer or document model is set.
                if (DesignerModel != null && DesignerModel.DocumentModel != null)
                {
                    return DesignerModel.DocumentModel.Document.Theme;
                }
                return null;
            }
            set
            {
                // Needs DesignerModel and DocumentModel set; an unchanged value is neither applied
                // nor raised.
                if (DesignerModel.DocumentModel.Theme != value)
                {
                    DesignerModel.DocumentModel.ApplyTheme(value);
                    RaisePropertyChanged("Theme");
                }
            }
        }

        public IBindingConverter GetThemeListAdapter()
        {
            return new ThemeListConverter();
        }

        public class ThemeListConverter : IBindingConverter
        {
            public object FromModel(object value, string action)
            {
                // The bound value is cast to IList<DocumentTheme>; ToModel throws, so the list
                // goes only from model to view.
                return new ThemeListAdapter((System.Collections.Generic.IList<DocumentTheme>)value);
            }
            public object ToModel(object value, string action)
            {
                throw new System.NotSupportedException();
            }
        }
    }
}
