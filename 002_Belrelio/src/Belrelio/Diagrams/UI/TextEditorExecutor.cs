/*
 * Edits text in a modal Android dialog. Every EditText overload ignores its layout arguments and
 * starts EditTextAsync. EditTextAsync turns "\r\n" line breaks into "\n" for the editor and back
 * on return, then hands the edited text to the callback.
 */
using System;
using Belrelio.Core;
using Belrelio.Drawing;
using Android.Widget;
using Java.Lang;

namespace Belrelio.Diagrams.UI
{
  public class TextEditorExecutor : ITextEditorExecutor
  {
    public TextEditorExecutor(DesignerForm designerForm)
		{
      this.DesignerForm = designerForm;
		}

    public DesignerForm DesignerForm { get; private set; }

    public void EditText(string text, Action<string> setResult)
    {
      // The task is not awaited, so EditText returns before the dialog closes; setResult runs
      // later and only on confirmation.
      EditTextAsync(text, setResult);
    }



    public async System.Threading.Tasks.Task EditTextAsync(string text, Action<string> setResult)
    {
      using (var dlg = new CustomDialog("Text Editor", "", DialogButtons.OkCancel))
      {
        dlg.CustomViewResourceId = Resource.Layout.TextEditor;
        // Init receives the inflated custom view, and the incoming text is placed there. For
        // example, "a\r\nb" is shown as "a\nb".
        dlg.Init = (view) =>
          {
            var textView = view.FindViewById<TextView>(Resource.Id.EditText);
            textView.Text = text.Replace("\r\n", "\n");
          };

        var result = await dlg.Show();
        switch (result)
        {
          // Ok and CancelOk both commit the edit. Any other result leaves setResult uncalled.
          case DialogButtons.Ok:
 
          case DialogButtons.CancelOk:
            
            // Read inside the using block, before the dialog is disposed.
            var editText = dlg.FindViewById<EditText>(Resource.Id.EditText);
            
            setResult(editText.Text.Replace("\n", "\r\n"));
            
            break;

        }
      }
    }

    /// <summary>
    /// Position, angle, bounds, alignment, font and selectAll play no part here.
    /// </summary>
    public void EditText(string text, Vector2D translate, double angle, Belrelio.Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult)
    {
      EditTextAsync(text, setResult);
    }

    public void EditText(string text, Vector2D translate, double angle, Vector2D textPosition, Vector2D textPivot, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult)
    {
      EditTextAsync(text, setResult);
    }
  }
}
