/*
 * Carries the output builder and two ID generators: the page-wide one on GlobalContext and the one
 * given at construction, which may be the same object. GetId and GetGlobalId pass an INamed
 * element's Name as the name hint, or null otherwise. GetPath prefixes GetId with "scene.", giving
 * script paths such as scene.<id>.
 */
namespace Belrelio.Animations.Render
{
    public class ScriptContext
    {
        IDGenerator iDGenerator;

        public ScriptContext(HtmlRenderContext globalContext, ScriptBuilder script, IDGenerator iDGenerator)
        {
            GlobalContext = globalContext;
            Script = script;
            this.iDGenerator = iDGenerator;
        }

        public HtmlRenderContext GlobalContext { get; }

        public ScriptBuilder Script { get; }

        public string GetPath(object element)
        {
            return "scene." + this.GetId(element);
        }

        public string GetGlobalId(object element)
        {
            return $"{GlobalContext.IDGenerator.GetId(element, (element as Belrelio.Drawing.INamed)?.Name)}";
        }

        public string GetId(object element)
        {
            return $"{iDGenerator.GetId(element, (element as Belrelio.Drawing.INamed)?.Name)}";
        }
    }
}
