/*
 * Supplies the names of the available font families.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.UI
{
    public interface IFontListProvider
    {
        IEnumerable<string> GetFontFamilies();
    }
}
