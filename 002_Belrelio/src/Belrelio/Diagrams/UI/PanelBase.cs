/*
 * Base for Android panel views bound to a PanelControl and a DesignerForm. Setting DesignerForm
 * moves the PropertyChanged subscription from the old form to the new one and raises DesignerModel
 * notifications. A later "DesignerModel" change on the form raises them again, so subclasses learn
 * of model swaps through OnDesignerModelChanged. Dispose clears both references, which also drops
 * the form subscription. The nested StyleConverter maps style names to theme styles for binding.
 */
using Belrelio.Core;
using System;
using System.ComponentModel;
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Widget;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Belrelio.SaaS;

namespace Belrelio.Diagrams.UI
{
  public abstract class PanelBase : BCustomView
  {
    PanelControl panel;
    DesignerForm designerForm;

    public PanelBase(Context context, PanelControl panel, IAttributeSet attrs = null) : base(context, attrs)
    {
      Panel = panel;
    }

    public PanelControl Panel
    {
      get { return panel; }
      private set { panel = value; RaisePropertyChanged("Panel"); }
    }
    
    /// <summary>
    /// JNI constructor used when the runtime wraps an existing Java object; it leaves Panel unset.
    /// </summary>
    public PanelBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

    public virtual void NavigateTo() { }
    public virtual void NavigateFrom() { }

    public DesignerForm DesignerForm
    {
      get { return designerForm; }
      set
      {
        // Assigning the same form again does nothing, so the handler is never subscribed twice.
        if (designerForm != value)
        {
          if (designerForm != null)
            designerForm.PropertyChanged -= new PropertyChangedEventHandler(designerForm_PropertyChanged);
          designerForm = value;
          if (designerForm != null)
            designerForm.PropertyChanged += new PropertyChangedEventHandler(designerForm_PropertyChanged);

          // Runs on every real form change, including a change to null.
          OnDesignerModelChanged();

          RaisePropertyChanged("DesignerForm");
        }
      }
    }

    void designerForm_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "DesignerModel")
      {
        OnDesignerModelChanged();
      }
      
    }

    /// <summary>
    /// Read through the current form each time; null while no form is set.
    /// </summary>
    public DesignerModel DesignerModel
    {
      get
      {
        if (DesignerForm != null)
          return DesignerForm.DesignerModel;

        return null;
      }
    }

    /// <summary>
    /// Overrides should call base, or bindings on DesignerModel stop being notified.
    /// </summary>
    protected virtual void OnDesignerModelChanged()
    {
      RaisePropertyChanged("DesignerModel");
    }

    protected override void Dispose(bool disposing)
    {
      // если disposing равно true, удаляем все управляемые ресурсы
      if (disposing)
      {
        Panel = null;
        // Going through the setter unsubscribes from the old form's PropertyChanged.
        DesignerForm = null;
      }

      base.Dispose(disposing   );
    }

    public class StyleConverter : IBindingConverter
    {
      public StyleConverter(DocumentTheme theme)
      {
        Theme = theme;
      }

      public DocumentTheme Theme { get; private set; }

      /// <summary>
      /// Expects a string style name and looks the style up in Theme.
      /// </summary>
      public object FromModel(object value, string action)
      {
        return (ElementStyle)Theme.GetStyle((string)value);
      }

      /// <summary>
      /// Reverse direction: takes an ElementStyle and returns its Name.
      /// </summary>
      public object ToModel(object value, string action)
      {
        return ((ElementStyle)value).Name;
      }
    }
  }
}
