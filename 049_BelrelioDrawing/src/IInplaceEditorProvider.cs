/*
 * Dispatch interface for in-place editing: whether an element supports an editor, creating the
 * editor control from starting text, and a callback when that editor is hidden. SupportInheritance
 * is not set here; the implementation interface takes the element first.
 */
using System.Windows;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(Key = typeof(object), ImplementationInterface = typeof(IInplaceEditorProviderImplementation),
					   Applicator = typeof(InplaceEditorApplicator))]	 	                                      
	public interface IInplaceEditorProvider
	{
		bool SupportEditor { get; }
		FrameworkElement CreateEditor(string text);
		void OnHideEditor(FrameworkElement editor);
	}

	[ExcludeDocumentation]
	public interface IInplaceEditorProviderImplementation
	{
		bool GetSupportEditor(object element);
		FrameworkElement CreateEditor(object element, string text);
		void OnHideEditor(object element, FrameworkElement editor);
	}
}
