/*
 * Flow document type whose default toolbox group is named SiteMap.
 */
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.SteMapDocumentType")]
	public class SiteMapDocumentType : FlowDocumentTypeBase
	{
		public override string DefaultToolboxGroupName => "SiteMap";
	}
}
