/*
 * Queries the Iconfinder XML search service over HTTP and turns the response into an
 * IconSearchRequest with the parsed icons and the total hit count. Search builds the query URL and
 * fetches the text. ParseSearch does the XML work and returns an empty result with Total 0 if
 * anything in parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using System.Threading.Tasks;

namespace Belrelio.Drawing.UI
{
    public class IconFinderProvider
    {
        private const string ApiKey = "YOUR_ICONFINDER_API_KEY";

        public static async Task<IconSearchRequest> Search(string searchString, int pageSize, int pageNumber, int minSize, int maxSize)
        {
            // Escapes the query so spaces and reserved characters keep the URL intact, e.g. "red
            // car" becomes "red%20car".
            searchString = Uri.EscapeDataString(searchString);
            string url = String.Format("http://www.iconfinder.com/xml/search/?q={0}&c={1}&p={2}&min={3}&max={4}&api_key={5}&price=nonpremium", searchString, pageSize, pageNumber, minSize, maxSize, ApiKey);
            var client = new HttpClient();
            string result = await client.GetStringAsync(url);
            return ParseSearch(result);
        }

        private static IconSearchRequest ParseSearch(string resultString)
        {
            try
            {
                // Escapes ampersands before parsing, since XDocument.Parse rejects unescaped ones.
                resultString = resultString.Replace("&", "&amp;");
                var doc = XDocument.Parse(resultString);
                var iconInfo =
                    from item in doc.Descendants(XName.Get("icon"))
                    select new IconInfo
                    {

                        Id = item.Element(XName.Get("id")).Value,
                        Size = int.Parse(item.Element(XName.Get("size")).Value),
                        ImageUrl = item.Element(XName.Get("image")).Value.Replace("&amp;", "&"),
                    };
                // Reads totalresults in the OpenSearch namespace. Single throws unless exactly one
                // such element exists, and the catch below then returns the empty result.
                int total = int.Parse(doc.Descendants(XName.Get("{http://a9.com/-/spec/opensearch/1.1/}totalresults")).Single().Value);
                return new IconSearchRequest
                {
                    Icons = iconInfo.ToList(),
                    Total = total,
                };
            }
            catch
            {
                return new IconSearchRequest
                {
                    Icons = new List<IconInfo>(),
                    Total = 0,
                };
            }
        }
    }
}
