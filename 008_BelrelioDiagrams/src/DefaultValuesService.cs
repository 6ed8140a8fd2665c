/*
 * Holds one ElementStyle of default values and copies its defaults onto any target that is a
 * StyledAutomated; other targets are left as they are.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class DefaultValuesService : IDefaultValuesService
    {
        private ElementStyle values = new ElementStyle();
        /// <summary>
        /// Typed as object, but it is the same instance SetDefaultValuesTo copies from, so changes
        /// to it alter later defaults.
        /// </summary>
        public object Values => this.values;

        public void SetDefaultValuesTo(object target)
        {
            StyledAutomated styledAutomated = target as StyledAutomated;
            if (styledAutomated != null)
            {
                StyleHelper.CopyDefaults(this.values, styledAutomated);
            }
        }
    }
}
