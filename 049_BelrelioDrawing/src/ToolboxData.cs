/*
 * Stored toolbox data serialized under the name ToolboxData. The category list is created once and
 * has no setter, so callers change its contents rather than replace it.
 */
using System.Collections.Generic;


using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	[StoredClass("ToolboxData")]
	public class ToolboxData
	{
		List<ToolboxCategory> categories = new List<ToolboxCategory>();
		
		[StoredProperty]
		public List<ToolboxCategory> Categories { get { return categories; } }
	}
}
