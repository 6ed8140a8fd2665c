/*
 * Builds indented markup or script text line by line, through a fluent API and operator shortcuts.
 * Lines are separated rather than terminated, and each is prefixed by two spaces per indent level.
 * Raw appends, attributes and tag endings continue the current line. Other builders, readers and
 * embedded resources can be merged in, being split into lines and reindented at the current level.
 */
using System.IO;
using System.Reflection;
using Belrelio.Drawing;
using Belrelio.Animations.Render;
using System.Text;

namespace Belrelio.Animations
{
    public class ScriptBuilder
    {
        public StringBuilder Builder { get; } = new StringBuilder();

        public int Indent { get; private set; }

        public ScriptBuilder IncreaseIndent()
        {
            Indent++;
            return this;
        }

        public ScriptBuilder DecreaseIndent()
        {
            Indent--;
            return this;
        }

        public ScriptBuilder AppendLine(string str)
        {
            // A line break is written before every line except the first, so AppendLine("a") then
            // AppendLine("b") gives "a", a newline, then "b", with no trailing break.
            if (Builder.Length > 0)
            {
                Builder.AppendLine();
            }

            AppendIndent();
            Builder.Append(str);
            return this;
        }

        public ScriptBuilder Append(string str)
        {
            Builder.Append(str);
            return this;
        }

        public ScriptBuilder Append(ScriptBuilder scriptBuilder)
        {
            // The other builder's text is split into lines and each is re-added with this
            // builder's indent. With Indent 1, its lines "x" and "  y" become "  x" and "    y".
            return Append(new StringReader(scriptBuilder.Builder.ToString()));
        }

        public ScriptBuilder Append(TextReader stringReader)
        {
            string line;
            while ((line = stringReader.ReadLine()) != null)
            {
                AppendLine(line);
            }

            return this;
        }

        public ScriptBuilder AppendFromResource(string resource)
        {
            // The resource is looked up in the assembly of the runtime type. An unknown name
            // yields a null stream, and StreamReader then throws.
            using (var r = GetType().GetTypeInfo().Assembly.GetManifestResourceStream(resource))
            {
                Append(new StreamReader(r));
            }

            return this;
        }

        private void AppendIndent()
        {
            // A zero or negative indent writes nothing.
            if (Indent > 0)
            {
                Builder.Append(' ', Indent * 2);
            }
        }

        public ScriptBuilder OpenTag(string tag)
        {
            AppendLine("<" + tag + ">");
            return this;
        }

        public ScriptBuilder CloseTag(string tag)
        {
            AppendLine("</" + tag + ">");
            return this;
        }

        public ScriptBuilder StartTag(string tag)
        {
            // Leaves the tag open on its line so that attributes can follow until EndTag closes
            // it. StartTag("g"), WriteStringAttribute("id", "a"), EndTag() gives <g id="a">.
            AppendLine("<" + tag);
            return this;
        }

        public ScriptBuilder EndTag(bool close = false)
        {
            if (close)
            {
                Builder.Append("/>");
            }
            else
            {
                Builder.Append(">");
            }

            return this;
        }

        public ScriptBuilder WriteStringAttribute(string name, string value)
        {
            // Writes a leading space, then the value as given between double quotes.
            Builder.Append(" " + name + "=\"" + value + "\"");
            return this;
        }

        public ScriptBuilder WriteDoubleAttribute(string name, double value)
        {
            // Numbers are formatted with RenderUtilities.ToJS.
            Builder.Append(" " + name + "=\"" + RenderUtilities.ToJS(value) + "\"");
            return this;
        }

        public static ScriptBuilder operator ++(ScriptBuilder scriptBuilder)
        {
            return scriptBuilder.IncreaseIndent();
        }

        public static ScriptBuilder operator --(ScriptBuilder scriptBuilder)
        {
            return scriptBuilder.DecreaseIndent();
        }

        /// <summary>
        /// The + operator starts a new indented line, whereas * continues the current one.
        /// </summary>
        public static ScriptBuilder operator +(ScriptBuilder scriptBuilder, string str)
        {
            return scriptBuilder.AppendLine(str);
        }

        public static ScriptBuilder operator *(ScriptBuilder scriptBuilder, string str)
        {
            return scriptBuilder.Append(str);
        }
    }
}
