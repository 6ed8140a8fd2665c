/*
 * One icon from a search result: its id, size and image address.
 */
namespace Belrelio.Drawing.UI
{
    public class IconInfo
    {
        public string Id { get; set; }
        
        public int Size { get; set; }

        public string ImageUrl { get; set; }
    }
}
