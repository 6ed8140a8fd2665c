/*
 * Base class pairing an inflated layout with a DataContext bound to the holder itself. Subclasses
 * supply the layout id. Inflate wraps View.Inflate between DataContextHelper.BeginInflate and
 * EndInflate so the layout is inflated within that DataContext. Clear detaches the model and drops
 * the view, and Dispose calls Clear.
 */
using Android.Content;
using Android.Views;
using Belrelio.Core;
using System;

namespace Belrelio.Diagrams.UI
{
  public abstract class ViewHolder : Observable, IDisposable
  {
    View panelView;
    DataContext dataContext;

    public abstract int GetLayoutResourceId();

    public ViewHolder()
    {
      DataContext = new DataContext(this);
    }

    public virtual void Inflate(Context context)
    {
      DataContextHelper.BeginInflate(DataContext, context);
      // Must stay between BeginInflate and EndInflate.
      PanelView = View.Inflate(context, GetLayoutResourceId(), null);
      DataContextHelper.EndInflate(DataContext, context);
    }

    /// <summary>
    /// Works only after Inflate; before that, and after Clear, PanelView is null.
    /// </summary>
    public TView FindViewById<TView>(int resId) where TView : View
    {
      return PanelView.FindViewById<TView>(resId);
    }

    public View PanelView
    {
      get { return panelView; }
      set
      {
        if (panelView != value)
          panelView = value;
      }
    }

    public DataContext DataContext
    {
      get { return dataContext; }
      set
      {
        // Replacing the context disposes the previous one.
        if (dataContext != value)
        {
          dataContext?.Dispose();
          dataContext = value;
        }
      }
    }

    public virtual void Clear()
    {
      DataContext.Model = null;
      PanelView = null;
    }

    protected virtual void Dispose(bool disposing)
    {
      // если disposing равно true, удаляем все управляемые ресурсы
      if (disposing)
      {
        // Clear resets the model and drops the view; the DataContext object itself stays assigned.
        Clear();
      }
    }

    public void Dispose()
    {
      Dispose(true);
    }
  }
}
