using System;
using Avalonia;

namespace Belrelio.Diagrams;

/// <summary>
/// Starts the designer with the classic desktop lifetime; App opens the main window.
/// </summary>
public static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        return BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
    }

    public static AppBuilder BuildAvaloniaApp()
    {
        return AppBuilder.Configure<App>().UsePlatformDetect().LogToTrace();
    }
}
