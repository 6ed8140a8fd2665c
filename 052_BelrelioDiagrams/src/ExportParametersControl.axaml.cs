/*
 * Code-behind for a user control whose layout comes from AXAML markup.
 */
using Avalonia.Controls;
using ValueConverters = Avalonia.Data.Converters;
using Avalonia.Data;

namespace Belrelio.Diagrams;

public partial class ExportParametersControl : UserControl
{

    public ExportParametersControl()
    {
        // Loads the markup; named child controls exist only after this call.
        InitializeComponent();
    }

}
