/*
 * Declares the organisational chart document type: a hierarchical document type whose port
 * connections use the org-chart strategy, with a new strategy object returned on every request.
 */
using System.Windows;

using Belrelio.Framework;
using Belrelio.Framework.Controls;
using Belrelio.Serialization;
using Belrelio.Services;
using Belrelio.Drawing.Innovations;
using Belrelio.Drawing;
using Belrelio.Windows.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.OrgChartDocumentType")]
	public class OrganizationalChartDocumentType : HierarchicalDocumentTypeBase
	{
		public override IPortConnectionStrategy GetPortConnectionStrategy()
		{
			return new OrgChartPortConnectionStrategy();
		}
	}
}
