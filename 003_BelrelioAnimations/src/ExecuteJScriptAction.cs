/*
 * Stored action that holds script text, which starts as an empty string. Visit calls the visitor
 * overload for this type.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.ExecuteJScriptAction")]
    public class ExecuteJScriptAction : ElementAction
    {
        string script = string.Empty;

        [StoredProperty]
        public string Script
        {
            get { return script; }
            // Writes through SetProperty with InvalidateMode.None and the property name, like the
            // other action setters.
            set { this.SetProperty(ref this.script, value, InvalidateMode.None, nameof(Script)); }
        }

        public override string DisplayName => "Execute JScript";

        public override void Visit(IElementActionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
