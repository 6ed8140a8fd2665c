/*
 * Pairs a navigation model with its view and keeps a 100 by 100 thumbnail of the view for tab
 * previews, starting blank. UpdatePreview renders the registered preview control, or the view
 * itself, scaled to fit and centred. PreviewCreated becomes true after the first successful
 * render.
 */
namespace Belrelio
{
  using System;
  using System.Windows;
  using System.Windows.Media;
  using System.Windows.Media.Imaging;

  public class WindowTab : Observable
  {
    const int previewWidth = 100;
    const int previewHeight = 100;

    public WindowTab(NavigationModel model, FrameworkElement control)
    {
      Model = model;
      Control = control;
      // A blank bitmap, so bindings have an image before any render.
      Preview = new WriteableBitmap(previewWidth, previewHeight, 96, 96, PixelFormats.Pbgra32, null);
      IconSource = TabPreviewService.GetIconSource(control);
    }

    public NavigationModel Model { get; private set; }
    public FrameworkElement Control { get; private set; }
    public string IconSource { get; private set; }
    
    WriteableBitmap preview;

    public WriteableBitmap Preview
    {
      get
      {
        return preview;
      }
      private set
      {
        if (preview != value)
        {
          preview = value;
          RaisePropertyChanged("Preview");
        }
      }
    }

    public void UpdatePreview()
    {
      FrameworkElement previewControl = TabPreviewService.GetPreviewControl(Control);
      previewControl = previewControl != null ? previewControl : Control;

      // Controls with zero size are skipped, which also avoids dividing by zero, and the old
      // preview stays.
      if (previewControl != null && previewControl.ActualHeight > 0 && previewControl.ActualWidth > 0)
      {
        // Uniform scale that fits the larger side. For example, a 400 by 200 control gives m =
        // min(0.25, 0.5) = 0.25 and is drawn as 100 by 50, with X offset 0 and Y offset 25 to
        // centre it.
        var m = Math.Min(previewWidth / previewControl.ActualWidth, previewHeight / previewControl.ActualHeight);

        WriteableBitmap bitmap = new WriteableBitmap(previewWidth, previewHeight, 96, 96, PixelFormats.Pbgra32, null);
        ScaleTransform scale = new ScaleTransform() { ScaleX = m, ScaleY = m };
        TranslateTransform transform = new TranslateTransform()
        {
          X = (previewWidth - previewControl.ActualWidth * m) / 2 ,
          Y = (previewHeight - previewControl.ActualHeight * m) / 2
        };

        TransformGroup tg = new TransformGroup();

        // Scale is added before translation, so the offsets apply in bitmap pixels.
        tg.Children.Add(scale);
        tg.Children.Add(transform);

        bitmap.Render(previewControl, tg);

        // Invalidate is what makes the rendered pixels show in the bitmap.
        bitmap.Invalidate();
        Preview = bitmap;


        this.PreviewCreated = true;
      }
    }

    bool previewCreated;

    public bool PreviewCreated
    {
      get
      {
        return previewCreated;
      }

      private set
      {
        if (previewCreated != value)
        {
          previewCreated = value;
          RaisePropertyChanged("PreviewCreated");
        }
      }
    }
  }
}
