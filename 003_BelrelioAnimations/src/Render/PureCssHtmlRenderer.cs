/*
 * Writes a complete HTML page for a document: a head with metadata, a title and a scene style
 * rule, and a body holding the SVG markup of the first scene only. Render first asks the context
 * for a fill manager and a stroke manager per scene and fills them, so their collected gradient
 * data exists before any markup is rendered. The SvgSceneRenderer then writes the scene into the
 * same ScriptBuilder. Every IncreaseIndent is paired with a DecreaseIndent around the tag it
 * wraps.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations.Render
{
    public class PureCssHtmlRenderer
    {
        protected SvgSceneRenderer SvgRenderer { get; private set; } = new SvgSceneRenderer();

        public bool InsertWatermark { get; set; }

        /// <summary>
        /// name is written into the title as given.
        /// </summary>
        public void Render(Document document, string name, HtmlRenderContext context, ScriptBuilder script)
        {
            // Must run before RenderBody, so that managers fetched from the context already hold
            // collected data.
            PrepareFillManagers(context, document);
            script.AppendLine($@"<!DOCTYPE html>");
            script.OpenTag("html");
            script.IncreaseIndent();
            {
                script.OpenTag("head");
                script.IncreaseIndent();
                {
                    script.AppendLine("<meta name=\"authoring-tool\" content=\"Belrelio\">");
                    script.AppendLine("<title>" + name + "</title>");

                    RenderCss(document, context, script);
                }
                script.DecreaseIndent();
                script.CloseTag("head");

                {
                    // StartTag and EndTag are the same pair RenderSvg uses to add attributes
                    // between them; the body has none.
                    script.StartTag("body");
                    script.EndTag();
                    script.IncreaseIndent();

                    RenderBody(document, context, script);
                    
                    script.DecreaseIndent();
                    script.CloseTag("body");
                }
            }
            script.DecreaseIndent();
            script.CloseTag("html");
        }

        private void PrepareFillManagers(HtmlRenderContext context, Document document)
        {
            foreach (var scene in document.Scenes)
            {
                // One manager per property name per scene, and each one scans all of the scene's
                // timelines.
                var fManager = context.GetFillManager(scene, "Fill");
                var sManager = context.GetFillManager(scene, "Stroke");
                fManager.CollectAnimatedFills(scene);
                sManager.CollectAnimatedFills(scene);
            }
        }

        public bool AutoScale { get; set; }

        protected void RenderBody(Document document, HtmlRenderContext context, ScriptBuilder script)
        {
            RenderSvg(document, context, script);            
        }


        protected void RenderCss(Document document, HtmlRenderContext context, ScriptBuilder script)
        {
            script.OpenTag("style");
            script.IncreaseIndent();

            // Positions every scene container at the page's top-left corner.
            script += ".scene { position: absolute;  left: 0px; top: 0px; }";

            script.DecreaseIndent();
            script.CloseTag("style");
        }

        protected void RenderSvg(Document document, HtmlRenderContext context, ScriptBuilder script)
        {
            // An empty document gets an empty body, and scenes after the first are not rendered.
            if (document.Scenes.Count > 0)
            {
                var scene = document.Scenes[0];

                script.StartTag("div");
                // The div id comes from the global generator with an empty name.
                script.WriteStringAttribute("id", context.IDGenerator.GetId(scene, ""));
                script.WriteStringAttribute("class", "scene");

                script.EndTag();
                script.IncreaseIndent();
                // The new ScriptContext shares this builder and uses the global ID generator for
                // both of its generators, so ids inside the SVG come from the same generator as
                // the div id.
                SvgRenderer.Render(scene, new ScriptContext(context, script, context.IDGenerator), new Vector2D(scene.Width, scene.Height), true, this.AutoScale);
                script.DecreaseIndent();

                script.CloseTag("div");
            }
        }
    }
}
