/*
 * Edits plain text in a modal OK/Cancel dialog built from the TextEditor layout. Line endings go
 * from "\r\n" to "\n" on the way in and back on the way out. No text format is returned either
 * way.
 */
using System;
using Belrelio.Drawing;
using Android.Graphics;
using Android.Widget;
using System.Threading.Tasks;
using Android.Views;
using Belrelio.Core;
using Java.Util;
using Android.Text.Method;
using Belrelio;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Android implementation for IRichTextEditorExecutor
	/// </summary>
	public class RichTextEditorExecutor : IRichTextEditorExecutor
	{
		/// <summary>
		/// Edits text and returns result as Task
		/// </summary>
		/// <param name="parameters">Parameters for the editor</param>
		/// <returns>Task with RichTextEditorResult</returns>
		public async Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters)
		{
			using (var d = new CustomDialog("Text Editor", "", DialogButtons.OkCancel))
			{
                d.CustomViewResourceId = Resource.Layout.TextEditor;
                // Init receives the dialog's view and fills its EditText, so the user starts from
                // the current text.
                d.Init = view =>
                {
                    var textView = view.FindViewById<EditText>(Resource.Id.EditText);
                    textView.Text = parameters.Text.Replace("\r\n", "\n");

                };
                var res = await d.Show();
                // Ok or Yes counts as acceptance. Any other result returns the original text
                // unchanged with Canceled set.
                if (res == DialogButtons.Ok || res == DialogButtons.Yes)
                {
                    var text = d.FindViewById<EditText>(Resource.Id.EditText);
                    // For example, an edited "a\nb" comes back as "a\r\nb", matching the incoming
                    // line-ending style.
                    return new RichTextEditorResult() {Text = text.Text.Replace("\n", "\r\n"), Canceled = false, TextFormat = null};
                }
                else
                {
                    return new RichTextEditorResult() {Text = parameters.Text, Canceled = true, TextFormat = null};
                }
			}
		}
	}
}
