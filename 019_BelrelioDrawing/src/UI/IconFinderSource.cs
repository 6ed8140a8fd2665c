/*
 * Three clipart providers query web APIs over HTTP and map their JSON replies to
 * ClipartSearchResults. Each Search skips the request for a blank query, escapes the text, builds
 * a provider-specific URL, fetches the reply as a string and passes it to a private ParseSearch.
 * Icon Finder adds a bearer header and picks one raster size and PNG format per icon, while the
 * other two read fixed fields per item. In every parser, JSON that does not fit yields an empty
 * result.
 */
namespace Belrelio.Drawing.UI
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Newtonsoft.Json.Linq;

    public sealed class IconFinderSource : ClipartSource
    {
        private const string baseUrl = "https://api.iconfinder.com/v4/icons/search";

        public const string ApiKey = "YOUR_ICONFINDER_API_KEY";

        public override string DisplayName => "Icon Finder (iconfinder.com)";

        public override bool SupportsSvg => true;

        public async override Task<ClipartSearchResults> Search(string searchString, int pageSize, int pageNumber)
        {
            // Null, empty or whitespace-only queries return zero icons with Total zero and make no
            // network call.
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return new ClipartSearchResults()
                {
                    Icons = new List<ClipartInfo>(),
                    Total = 0
                };
            }

            // Percent-encodes the query for the URL, e.g. "red car" becomes "red%20car".
            searchString = System.Uri.EscapeDataString(searchString);

            // pageNumber goes through unchanged as the offset parameter and pageSize as count.
            var requestString = $"{baseUrl}?query={searchString}&count={pageSize}&offset={pageNumber}&premium=false";

            var client = new HttpClient();

            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {ApiKey}");

            // GetStringAsync throws on a non-success status, and this call sits outside
            // ParseSearch's try block, so request failures reach the caller instead of becoming an
            // empty result.
            var searchResult = await client.GetStringAsync(requestString);

            return ParseSearch(searchResult);
        }
        
        /// <summary>
        /// Sends the same bearer header as Search and hands the response stream to the caller.
        /// </summary>
        public static Task<Stream> GetImageStream(string imageUrl)
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {ApiKey}");

            return client.GetStreamAsync(imageUrl);
        }
        
        /// <summary>
        /// Preferences are tried in order, and the first raster entry whose size equals the current
        /// preference wins; otherwise the first entry is returned, or null for an empty array.
        /// Example: sizes 16, 64 and 512 with preferences 256, 512, … skip 256 and return the 512
        /// entry.
        /// </summary>
        private static JToken GetBestSize(JToken rasterSizes, int[] prefferedSize)
        {
            var sizes = rasterSizes.Children();

            foreach(var size in prefferedSize)
            {
                foreach(var currentSize in sizes)
                {
                    var value = currentSize["size"].Value<int>();

                    if (value == size)
                    {
                        return currentSize;
                    }
                }
            }

            return sizes.FirstOrDefault();
        }

        /// <summary>
        /// Returns null when no child has the requested format; the later preview_url lookup on
        /// that null then throws, and ParseSearch's catch turns it into an empty page.
        /// </summary>
        private static JToken GetFormat(JToken formats, string format = "png")
        {
            return formats.Children().Where(f => f["format"].Value<string>() == format).FirstOrDefault();
        }

        private static ClipartSearchResults ParseSearch(string searchResult)
        {
            try
            {
                var json = JObject.Parse(searchResult);

                // The query is lazy and runs only at ToList, which is still inside the try, so a
                // missing field on any single icon discards the whole page. Titles join the tags
                // with spaces, e.g. tags cat and pet give "cat pet".
                var icons = json["icons"]
                            .Children()
                            .Select(item => new
                            {
                                item = item,
                                format = GetFormat(GetBestSize(
                                    item["raster_sizes"], new int[] { 256, 512, 128, 64, 32, 16 })["formats"], "png")
                            })
                            .Select(a => new ClipartInfo
                            {
                                Title = string.Join(" ", a.item["tags"].Children().Select(e => e.ToString())),
                                PreviewUrl = a.format["preview_url"].Value<string>(),
                                ImageUrl = a.format["download_url"].Value<string>()
                            });

                // The explicit int conversion throws if total_count is absent, which also ends in
                // the catch.
                var total = (int) json["total_count"];

                return new ClipartSearchResults()
                {
                    Icons = icons.ToList(),
                    Total = total
                };
            }
            catch
            {
                // A parse failure gives the same empty list and zero Total as a search with no
                // hits.
                return new ClipartSearchResults()
                {
                    Icons = new List<ClipartInfo>(),
                    Total = 0
                };
            }
        }
    }

    public sealed class FreeSvgClipartSource : ClipartSource
    {
        public override string DisplayName => "Free Svg Clipart (freesvgclipart.com)";

        public override bool SupportsSvg => true;

        public async override Task<ClipartSearchResults> Search(string searchString, int pageSize, int pageNumber)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return new ClipartSearchResults()
                {
                    Icons = new List<ClipartInfo>(),
                    Total = 0
                };
            }

            searchString = System.Uri.EscapeDataString(searchString);

            // The page parameter is pageNumber plus one, e.g. 0 requests page=1.
            var requestString = RequestString(searchString, pageSize, pageNumber + 1);

            var searchResult = await new HttpClient().GetStringAsync(requestString);

            return ParseSearch(searchResult);
        }

        private ClipartSearchResults ParseSearch(string searchResult)
        {
            try
            {
                var json = JObject.Parse(searchResult);

                // pngurl is read by position: element 0 is the preview and element 2 the full
                // image. An item with fewer than three entries therefore throws and empties the
                // page.
                var icons = json["items"]
                            .Children()
                            .Select(item => new ClipartInfo()
                            {
                                Title = (string)item["title"],
                                PreviewUrl = (string)item["pngurl"][0],
                                ImageUrl = (string)item["pngurl"][2],
                                SvgUrl = (string)item["svgurl"],
                            });

                // Total comes from the top-level count field, not from the number of items
                // returned.
                var total = (int)json["count"];

                return new ClipartSearchResults()
                {
                    Icons = icons.ToList(),
                    Total = total
                };
            }
            catch
            {
                return new ClipartSearchResults()
                {
                    Icons = new List<ClipartInfo>(),
                    Total = 0
                };
            }
        }

        private string RequestString(string searchString, int pageSize, int pageNumber)
        {
            return $"https://freesvgclipart.com/wp-json/clipart/api?page={pageNumber}&num={pageSize}&query={searchString}";
        }
    }

    public sealed class OpenClipartSource : ClipartSource
    {
        public override string DisplayName => "Open Clipart (openclipart.org)";

        public override bool SupportsSvg => true;

        public async override Task<ClipartSearchResults> Search(string searchString, int pageSize, int pageNumber)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return new ClipartSearchResults()
                {
                    Icons = new List<ClipartInfo>(),
                    Total = 0
                };
            }

            searchString = System.Uri.EscapeDataString(searchString);
            
            // Same shift as the free SVG source: pageNumber 0 is sent as page=1.
            var requestString = RequestString(searchString, pageSize, pageNumber+1);

            var searchResult = await new HttpClient().GetStringAsync(requestString);

            return ParseSearch(searchResult);
        }

        private ClipartSearchResults ParseSearch(string searchResult)
        {
            try
            {
                var json = JObject.Parse(searchResult);

                // An item without an svg object throws during ToList, and the catch returns an
                // empty page.
                var icons = json["payload"]
                            .Children()
                            .Select(item => new ClipartInfo()
                            {
                                Title = (string)item["title"],
                                PreviewUrl = (string)item["svg"]["png_thumb"],
                                ImageUrl = (string)item["svg"]["png_full_lossy"],
                                SvgUrl = (string)item["svg"]["url"],
                            });

                // The total is nested under info.results.
                var total = (int)json["info"]["results"];

                return new ClipartSearchResults()
                {
                    Icons = icons.ToList(),
                    Total = total
                };
            }
            catch
            {
                return new ClipartSearchResults()
                {
                    Icons = new List<ClipartInfo>(),
                    Total = 0
                };
            }
        }
        
        private string RequestString(string searchString, int pageSize, int pageNumber)
        {
            return $"https://openclipart.org/search/json/?query={searchString}&amount={pageSize}&page={pageNumber}";
        }
    }
}
