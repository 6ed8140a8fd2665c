/*
 * Routes in-place text editing of an org chart image group to the editor provider registered for
 * its TextBlock child. Each call resolves that provider again and forwards the support check,
 * editor creation and hide handling to it. The group therefore edits exactly like its text block.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;
using System.Windows;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Represents a text inplace editor provider for OrgChartImageGroup.
	/// </summary>
	[InplaceEditorProvider(typeof(OrgChartImageGroup))]
	public class OrgChartImageGroupEditorProvider : InplaceEditorProvider<OrgChartImageGroup>
	{		
		InplaceEditorApplicator GetTextApplicator(OrgChartImageGroup element)
		{
			// The as cast returns null when the resolved provider is not an
			// InplaceEditorApplicator.
			return Container.Resolve<IInplaceEditorProvider>(element.TextBlock) as InplaceEditorApplicator;
		}

        public override bool GetSupportEditor(OrgChartImageGroup element)
		{
			return GetTextApplicator(element).SupportEditor;
		}
		
		public override FrameworkElement CreateEditor(OrgChartImageGroup element, string text)
		{
			return GetTextApplicator(element).CreateEditor(text);
		}

        public override void OnHideEditor(OrgChartImageGroup element, FrameworkElement editor)
		{
			GetTextApplicator(element).OnHideEditor(editor);
		}
	}
}
