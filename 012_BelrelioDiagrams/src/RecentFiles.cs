/*
 * Keeps a stored recent-files list with the newest entry first. Reopening a path moves it to the
 * front, and the list is trimmed to a maximum length.
 */
using Belrelio.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams
{
	[StoredClass("Helpers.RecentFiles")]
	public class RecentFiles
	{
		private List<RecentFileInfo> files = new List<RecentFileInfo>();

		[StoredProperty]
		public List<RecentFileInfo> Files
		{
			get { return files; }
		}

		public void AddFile(string token, string path, string displayName, int maxCount = 6)
		{
			// Entries are matched by path only, so reopening a path with a new token or name
			// updates the existing entry rather than adding a duplicate.
			RecentFileInfo file = Files.Where(f => f.Path == path).FirstOrDefault();

			if (file != null)
			{
				Files.Remove(file);
			}
			else
			{
				file = new RecentFileInfo();
			}

			file.Path = path;
			file.Token = token;
			file.DisplayName = displayName;
			Files.Insert(0, file);
			// Only one entry is removed, which covers the single insert. Example: maxCount 6 with
			// 6 entries gives 7 after the insert, and index 6 is dropped.
			if (Files.Count > maxCount)
			{
				Files.RemoveAt(maxCount);
			}
		}
	}
}
