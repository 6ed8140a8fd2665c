/*
 * Forwards in-place editor calls to the dispatched implementation with this applicator's Key. The
 * calls are the support check, creating an editor for given text, and hiding an editor.
 */
using System.Windows;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[ExcludeDocumentation]
	public class InplaceEditorApplicator : DispatchApplicator<object, IInplaceEditorProviderImplementation>, IInplaceEditorProvider
	{
		public bool SupportEditor
		{
			get { return Implementation.GetSupportEditor(Key); }
		}

		public FrameworkElement CreateEditor(string text)
		{
			return Implementation.CreateEditor(Key, text);
		}

		public void OnHideEditor(FrameworkElement editor)
		{
			Implementation.OnHideEditor(Key, editor);
		}
	}
}
