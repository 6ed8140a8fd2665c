using Avalonia.Controls;
using Avalonia.Input;

namespace Belrelio.Diagrams;

/// <summary>
/// The designer's progress indicator while a document opens or saves: the window shows the wait
/// cursor; the message is not shown.
/// </summary>
public class ProgressDialog : IProgressDialog
{
    private readonly Window window;

    public ProgressDialog(Window window)
    {
        this.window = window;
    }

    public void Show(string message = "")
    {
        window.Cursor = new Cursor(StandardCursorType.Wait);
    }

    public void Hide()
    {
        window.Cursor = null;
    }
}
