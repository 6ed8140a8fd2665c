using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Blazor
{
    // This class provides an example of how JavaScript functionality can be wrapped
    // in a .NET class for easy consumption.
    public class ExampleJsInterop 
    {
        /// <summary>
        /// Calls a JavaScript function by name. The function must be defined on the page, or the
        /// returned task faults.
        /// </summary>
        public static ValueTask<string> Prompt(IJSRuntime jsRuntime,string message)
        {
            return jsRuntime.InvokeAsync<string>("exampleJsFunctions.showPrompt", message);
        }
    }
}
