/*
 * One recent-file entry, whose type and three properties are marked for storage by the Belrelio
 * serialization attributes.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing.UI
{
    [StoredClass("Helpers.RecentFileInfo")]
    public class RecentFileInfo
    {
        [StoredProperty]
        public string Path { get; set; }

        [StoredProperty]
        public string Token { get; set; }

        [StoredProperty]
        public string DisplayName { get; set; }
    }
}
