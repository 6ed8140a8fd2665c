using System.Linq;
using Avalonia.Collections;

namespace Belrelio.Drawing;

/// <summary>
/// One-way binding from a LinePattern to a shape's stroke dash array; a solid pattern has none.
/// </summary>
public class LinePatternToStrokeConverter : ValueConverter<AvaloniaList<double>, LinePattern>
{
    public override AvaloniaList<double> Convert(LinePattern value)
    {
        if (value == null || value.IsSolid)
        {
            return null;
        }
        return new AvaloniaList<double>(value.DashWidths);
    }
}
