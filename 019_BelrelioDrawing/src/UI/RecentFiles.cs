/*
 * Keeps a list of recent files, newest first and capped in length, that is marked for storage
 * through the serialization attributes.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio.Drawing.UI
{
    [StoredClass("Helpers.RecentFiles")]
    public class RecentFiles
    {
        private List<RecentFileInfo> files = new List<RecentFileInfo>();

        [StoredProperty]
        public List<RecentFileInfo> Files { get { return files; } }

        public void AddFile(string token, string path, string displayName, int maxCount = 6)
        {
            // Entries match on path only, so reopening a file moves its entry to the front with a
            // refreshed token and name instead of adding a duplicate.
            var existing = (from f in Files where f.Path == path select f).FirstOrDefault();
            if (existing != null)
                Files.Remove(existing);
            else
                existing = new RecentFileInfo();

            existing.Path = path;
            existing.Token = token;
            existing.DisplayName = displayName;

            // The newest entry always goes to index 0.
            Files.Insert(0, existing);

            // Only one entry is trimmed per call: with maxCount 6 and seven entries, the entry at
            // index 6, the oldest, is dropped.
            if (Files.Count > maxCount)
                Files.RemoveAt(maxCount);
        }
    }
}
