/*
 * Static bridge to browser script functions under the belrelioUtils name. Pointer capture and
 * release are sent without awaiting. Window size is read synchronously. Script calls back into
 * ReportWindowSizeChanged, which raises the static WindowSizeChanged event.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Belrelio.Drawing.Blazor
{
  using ElementReference = Microsoft.AspNetCore.Components.ElementReference;

  public static class JsUtils
  {
    /// <summary>
    /// Fires and does not wait, so it runs under server rendering as under WebAssembly.
    /// </summary>
    public static void CaptureMouse(IJSRuntime jsRuntime, ElementReference element, long pointerId)
    {
      jsRuntime.InvokeVoidAsync("belrelioUtils.captureMouse", element, pointerId);
    }

    public static void ReleaseMouse(IJSRuntime jsRuntime, ElementReference element, long pointerId)
    {
      jsRuntime.InvokeVoidAsync("belrelioUtils.releaseMouse", element, pointerId);
    }

    public static WindowSize GetWindowSize(IJSRuntime jsRuntime)
    {
      // Needs the injected runtime to be a JSInProcessRuntime, as under WebAssembly; with any
      // other runtime the 'as' cast yields null and the call throws.
      return (jsRuntime as JSInProcessRuntime).Invoke<WindowSize>("belrelioUtils.getWindowSize");
    }

    [JSInvokable]
    public static void ReportWindowSizeChanged(WindowSize windowSize)
    {
      // The sender is null because the event is static and has no owning instance.
      WindowSizeChanged?.Invoke(null, windowSize);
    }



    public static event EventHandler<WindowSize> WindowSizeChanged;
  }
}
