/*
 * Writes the current scene as one SVG document. Export(Stream) renders Scene at its own width and
 * height into a script builder, then writes the builder's text to the stream. The file overload is
 * inherited from FrameExportFilterBase.
 */
using System.Threading.Tasks;
using System.IO;
using Belrelio.Drawing;
using Belrelio.Animations.Render;
namespace Belrelio.Animations.UI
{
    public class SvgFrameExportFilter : FrameExportFilterBase
        {
            public override string FileExtension
            {
                get { return "svg"; }
            }

            public override string DisplayName
            {
                get { return "Current frame as svg"; }
            }

            public override Task Export(Stream stream)
            {
                SvgSceneRenderer re = new SvgSceneRenderer();
                re.InsertWatermark = InsertWatermark;
                HtmlRenderContext context = new HtmlRenderContext(Container.Resolve<IDrawingProcessor>());
                ScriptBuilder sb = new ScriptBuilder();
                // The script context shares the render context's ID generator, so IDs made during
                // rendering come from one source.
                ScriptContext scriptContext = new ScriptContext(context, sb, context.IDGenerator);
                re.Render(Scene, scriptContext, new Vector2D(Scene.Width,Scene.Height),false,false);

                // Disposing the writer flushes it and closes the given stream.
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    sw.Write(sb.Builder.ToString());

                }
                return Task.FromResult(0);
            }
        }
    
}
