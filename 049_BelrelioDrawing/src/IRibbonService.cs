/*
 * Manages ribbon tabs and editing contexts: checks and adds named tabs, registers contexts by
 * reference with text and an optional level, and activates or deactivates them.
 */
using System.Windows.Controls;

namespace Belrelio.Drawing
{
	public interface IRibbonService
	{
        bool IsTabRegistered(string tabName);
        void AddTab(string tabName, Control tabControl);
        void AddEditingContext(string contextReference, string text);
        void AddEditingContext(string contextReference, string text, int level);
        void ActivateContext(string contextReference);
        void DeactivateContext(string contextReference);
	}
}
