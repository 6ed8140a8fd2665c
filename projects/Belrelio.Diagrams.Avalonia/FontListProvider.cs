using System.Collections.Generic;
using System.Linq;
using Avalonia.Media;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// The font families installed on the machine, by name.
    /// </summary>
    public class FontListProvider : IFontListProvider
    {
        public IEnumerable<string> GetFontFamilies()
        {
            return FontManager.Current.SystemFonts.Select(f => f.Name).OrderBy(n => n).ToList();
        }
    }
}
