/*
 * A stored recent-file entry holding a path, an access token and a display name, persisted under
 * the Helpers.RecentFileInfo key.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams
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
