/*
 * Defines the contract for clipart providers: each source has a display name and an SVG flag, and
 * answers an asynchronous paged search with a total count, a start index and a list of icon
 * records holding a title, URLs, an id and a size.
 */
namespace Belrelio.Drawing.UI
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Newtonsoft.Json.Linq;

    public class ClipartSearchResults
    {
        public int Total { get; set; }

        public int StartIndex { get; set; }

        public IList<ClipartInfo> Icons { get; set; }
    }

    public class ClipartInfo
    {
        public string Title { get; set; }

        public string PreviewUrl { get; set; }

        public string SvgUrl { get; set; }

        public string ImageUrl { get; set; }

        public string Id { get; set; }

        public int Size { get; set; }
    }

    public abstract class ClipartSource
    {
        public abstract string DisplayName { get; }

        public abstract bool SupportsSvg { get; }

        public abstract Task<ClipartSearchResults> Search(string searchString, int pageSize, int pageNumber);
    }
}
