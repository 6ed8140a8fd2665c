/*
 * Message, confirmation and prompt helpers built on CustomDialog; each awaits the user's button
 * and disposes the dialog afterwards. Title is the default heading for messages and confirmations,
 * and Parent is the form the dialogs belong to.
 */
using System;
using System.Threading.Tasks;
using Android.App;

namespace Belrelio.Core
{
    public class MessageDialog : IMessageDialog
    {
        public MessageDialog(string title)
        {
            Title = title;
        }

        public string Title { get; set; }
        public Form Parent { get; set; }

        public Task ShowMessageAsync(string message)
        {
            return ShowMessageAsync(Title, message);
        }

        public async Task ShowMessageAsync(string title, string message)
        {
            using (CustomDialog d = new CustomDialog(Parent, title, message, DialogButtons.Ok))
            {
                await d.Show();
            }
        }

        public async Task<bool> Confirm(string message)
        {
            using (CustomDialog d = new CustomDialog(Parent, Title, message, DialogButtons.YesNo))
            {
                // Only the Yes button counts as confirmation; any other result gives false.
                return await d.Show() == DialogButtons.Yes;
            }
        }

        public Task<bool> ConfirmAsync(string message)
        {
            return Confirm(message);
        }

        /// <summary>
        /// The text in the dialog's edit box when the user picks Ok; null when the dialog is cancelled.
        /// </summary>
        public async Task<string> PromtAsync(string header, string message, string value)
        {
            // The edit box needs an activity context, taken from Parent or, when Parent is null,
            // from the current form; it starts out holding the given value.
            var text = new Android.Widget.EditText((Parent ?? Form.CurrentForm).Activity) { Text = value };
            using (CustomDialog d = new CustomDialog(Parent, header, message, DialogButtons.OkCancel) { CustomView = text })
            {
                return await d.Show() == DialogButtons.Ok ? text.Text : null;
            }
        }
    }
}
