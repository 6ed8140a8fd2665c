/*
 * Commands that open the designer, new-document, print and export screens; only printing can be
 * awaited.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing.UI
{
    public interface IDesignerUIService
    {
        void ShowDesignerUI();

        void ShowNewDocumentUI();

        Task ShowPrintUI();

        void ShowExportUI();
    }
}
