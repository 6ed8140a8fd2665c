/*
 * Shows task dialogs hosted on one top level: plain messages with OK, and confirmations and text
 * prompts with OK and Cancel. All of them are titled with the application name unless a header is
 * given.
 */
using System.Threading.Tasks;
using Avalonia.Controls;
using FluentAvalonia.UI.Controls;

namespace Belrelio.Diagrams;

/// <summary>
/// The designer's messages, confirmations and prompts as task dialogs over the window.
/// </summary>
public class MessageDialog : IMessageDialog
{
    private readonly TopLevel topLevel;
    private readonly IContainer container;

    public MessageDialog(TopLevel topLevel, IContainer container)
    {
        this.topLevel = topLevel;
        this.container = container;
    }

    public Task ShowMessageAsync(string message)
    {
        return ShowMessageAsync(ApplicationName, message);
    }

    public async Task ShowMessageAsync(string title, string message)
    {
        var dialog = CreateDialog(title, message);
        dialog.Buttons.Add(new FATaskDialogButton("OK", FATaskDialogStandardResult.OK) { IsDefault = true });
        await dialog.ShowAsync(true);
    }

    public async Task<bool> ConfirmAsync(string message)
    {
        var dialog = CreateDialog(ApplicationName, message);
        AddOkCancel(dialog);
        // The result is true only for OK; Cancel or any other way of closing gives false.
        return await dialog.ShowAsync(true) is FATaskDialogStandardResult.OK;
    }

    public async Task<string> PromtAsync(string header, string message, string value)
    {
        var dialog = CreateDialog(header, message);
        var textBox = new TextBox { Text = value };
        dialog.Content = textBox;
        AddOkCancel(dialog);
        // The edited text comes back only on OK and null otherwise, so a caller can tell a cancel
        // from an emptied box.
        return await dialog.ShowAsync(true) is FATaskDialogStandardResult.OK ? textBox.Text : null;
    }

    private static void AddOkCancel(FATaskDialog dialog)
    {
        dialog.Buttons.Add(new FATaskDialogButton("OK", FATaskDialogStandardResult.OK) { IsDefault = true });
        // Only Cancel is localized, from the License section's ButtonCancel entry with "Cancel"
        // passed as the fallback; OK keeps its literal caption.
        dialog.Buttons.Add(new FATaskDialogButton(LocalizationService.Current.GetString("License", "ButtonCancel", "Cancel"), FATaskDialogStandardResult.Cancel));
    }

    private FATaskDialog CreateDialog(string header, string message)
    {
        // The header serves as both the title and the header, and the message as the subheader,
        // which leaves Content free for a prompt's text box.
        return new FATaskDialog
        {
            XamlRoot = topLevel,
            Title = header,
            Header = header,
            SubHeader = message,
            ShowProgressBar = false
        };
    }

    /// <summary>
    /// The name is resolved on each use, and the cast throws if the ApplicationName constant holds
    /// a non-string value.
    /// </summary>
    private string ApplicationName => (string)container.Resolve<IApplicationConstants>()["ApplicationName"];
}
