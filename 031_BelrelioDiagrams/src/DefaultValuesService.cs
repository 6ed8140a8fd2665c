/*
 * Holds one ElementStyle of default values and copies its defaults onto any StyledAutomated
 * target. Targets of any other type are left untouched.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

public class DefaultValuesService : IDefaultValuesService
{
    public object Values => values;

    public void SetDefaultValuesTo(object target)
    {
        if (target is StyledAutomated styled)
            StyleHelper.CopyDefaults(values, styled);
    }

    private ElementStyle values = new ElementStyle();
}
