using System;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Blazor
{
    /// <summary>
    /// Message dialog registered by the demo environment, which the designer model asks for. The demo
    /// page shows no dialogs: every call throws NotImplementedException.
    /// </summary>
    public class BlazorMessageDialog : IMessageDialog
    {
        public Task ShowMessageAsync(string message)
        {
            throw new NotImplementedException();
        }

        public Task ShowMessageAsync(string title, string message)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ConfirmAsync(string message)
        {
            throw new NotImplementedException();
        }

        public Task<string> PromtAsync(string header, string message, string value)
        {
            throw new NotImplementedException();
        }
    }
}
