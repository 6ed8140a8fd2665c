/*
 * Renders a document to a temporary HTML file and opens it with the system's default handler. The
 * services come from the container. The renderer writes its output into a ScriptBuilder, and that
 * text is then written to a local file named export.html. A progress dialog is shown while the
 * file is written. Failures inside the try block are shown to the user as a message rather than
 * thrown.
 */
using Belrelio.Animations.Render;
using Belrelio.Animations.UI;
using Belrelio.Drawing;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Belrelio.Animations.UI
{
    public static class RenderPreviewUtilities
    {
        public static async Task PreviewRender(IContainer container, Document document, string documentName)
        {
            // Uses an SvgAndGSAPRenderer when no renderer is supplied.
            await PreviewRender(container, document, documentName, new SvgAndGSAPRenderer());
        }

        public static async Task PreviewRender(IContainer container, Document document, string documentName, HtmlRendererBase renderer)
        {
            IFileSystemProvider fs = container.Resolve<IFileSystemProvider>();
            IMessageDialog messageDialog = container.Resolve<IMessageDialog>();
            IProgressDialog progressDialog = container.Resolve<IProgressDialog>();
            IFile file = await fs.CreateLocalFile("export.html", "temp");
            try
            {
                // A null file ends the call silently, with no dialog or message.
                if (file != null)
                {
                    progressDialog.Show("");
                    await Task.Delay(20);
                    try
                    {
                        using (Stream s = await file.OpenStreamForWriteAsync())
                        {
                            HtmlRenderContext ctx = new HtmlRenderContext(container.Resolve<IDrawingProcessor>());
                            ScriptBuilder script = new ScriptBuilder();
                            // The renderer is given only this copy, never the document that was
                            // passed in.
                            Document documentCopy = Render.RenderUtilities.CreateCopyForRender(document, container.Resolve<SerializationService>(), container.Resolve<IDrawingProcessor>());
                            renderer.Render(documentCopy, documentName, ctx, script);
                            // Disposing the StreamWriter flushes the text before the outer using
                            // disposes the stream.
                            using (StreamWriter sr = new StreamWriter(s))
                            {
                                sr.Write(script.Builder.ToString());
                            }
                        }
                    }
                    finally
                    {
                        // Runs even when rendering or writing throws, so the dialog is hidden
                        // before the catch shows its message.
                        progressDialog.Hide();
                    }
                    // Runs only after the stream has been closed, so the full file is written
                    // before it is opened.
                    Process.Start(new ProcessStartInfo(file.Path));//Open it in default browser
                }
            }
            catch (Exception ex)
            {
                await messageDialog.ShowMessageAsync(string.Format(LocalizationService.Current.GetString("File", "CantSave", "Can't save file")), ex.Message);
            }
        }
    }
}
