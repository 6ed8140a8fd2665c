/*
 * One page of search results: the total hit count, a start index and the returned icons.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.UI
{
    public class IconSearchRequest
    {
        public int Total { get; set; }
        public int StartIndex { get; set; }
        public IList<IconInfo> Icons { get; set; }
    }
}
