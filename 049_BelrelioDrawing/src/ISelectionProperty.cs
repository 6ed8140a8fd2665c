/*
 * Hook that SelectionPropertyService calls to refresh a property when the selection changes.
 */
namespace Belrelio.Drawing
{
	internal interface ISelectionProperty
	{
		void Update();
	}
}
