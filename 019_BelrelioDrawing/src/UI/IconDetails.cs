/*
 * Plain data holder for an icon set's metadata: author, license and attribution text with their
 * URLs, plus the icons the set contains.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.UI
{
    public class IconDetails
    {
        
      public string Author { get; set; }
      public string AuthorUrl { get; set; }
      public string License { get; set; }
      public string LicenseUrl { get; set; }
      public string IconSetUrl { get; set; }
      public string IconSetTitle { get; set; }
      public string IconSetId { get; set; }
      public string Attribution { get; set; }
      public IList<IconInfo> Icons { get; set; }
    }
}
