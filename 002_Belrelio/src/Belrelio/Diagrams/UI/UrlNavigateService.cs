/*
 * Opens a hyperlink target through an Android view intent, adding "http" when no scheme is
 * present. Any exception is shown as a short toast instead of propagating.
 */
using Android.Content;
using Belrelio.Core;
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.UI
{
  public class UrlNavigateService : IHyperlinkExecutor
  {
    public UrlNavigateService(Core.Form form)
    {
      Form = form;
    }

    public Core.Form Form { get; private set; }

    public void Navigate(Hyperlink url)
    {
      try
      {
        var uri = new System.UriBuilder(url.Url);


        // Gives the intent a URI with a scheme when the builder reports none.
        if (string.IsNullOrEmpty(uri.Scheme))
          uri.Scheme = "http";

        // The finished URI is converted to its string form and parsed again as an Android Uri.
        var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.Uri.ToString()));
        Form.ShowActivity(intent);
      }
      catch (Exception ex)
      {
        // Failures from parsing the URL and from starting the activity both end here, shown with
        // the exception message.
        using (var toast = Android.Widget.Toast.MakeText(Form.Activity, ex.Message, Android.Widget.ToastLength.Short))
          toast.Show();
      }
    }
  }
}
