/*
 * Window dimensions and device pixel ratio, as returned by getWindowSize and passed to
 * ReportWindowSizeChanged.
 */
namespace Belrelio.Drawing.Blazor
{
  public class WindowSize 
  {
    public int Width { get; set; }
    public int Height { get; set; }
    public double DevicePixelRatio { get; set; }
  }
}
