/*
 * Keeps reservation data for each table under a string key and tracks the selected plan element.
 * ChangeSelection, called by the selection tool, restyles elements and raises a change
 * notification. SelectedTable then uses the selected element's hyperlink URL as the dictionary
 * key, so element hyperlinks must match keys such as "table-001".
 */
using System;
using Belrelio;
using Belrelio.Diagrams;
using System.ComponentModel;
using System.Collections.Generic;

namespace RestaurantManagersConsole
{
    public class RestaurantPlanViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Selection is shown only by switching an element's style name between these two values.
        /// </summary>
        private const string UNSELECTED_STYLE_NAME = "Solid shape";
        private const string SELECTED_STYLE_NAME = "Node 1";

        private Dictionary<string, TableInfo> TableInfoData;
        private Element _selectedElement;

        public event PropertyChangedEventHandler PropertyChanged;

        public TableInfo SelectedTable
        {
            get
            {
                if (_selectedElement == null || _selectedElement.Hyperlink == null)
                    return null;
                // For example, an element whose hyperlink URL is "table-003" returns that key's
                // occupied entry.
                return TableInfoData[_selectedElement.Hyperlink.Url];
            }
        }
            
        public void ChangeSelection(Element element)
        {
            // Elements without a hyperlink or with an empty hyperlink URL are ignored, so clicking
            // them keeps the current selection and style.
            if (element.Hyperlink == null || element.Hyperlink.Url == "")
                return;

            // The first selection has no previous element to reset. Later selections restore the
            // old element's style before marking the new one, so at most one element looks
            // selected. Clicking the same element again resets its style and then marks it
            // selected again.
            if (_selectedElement != null)
            {
                _selectedElement.StyleName = UNSELECTED_STYLE_NAME;
            }

            _selectedElement = element;
            _selectedElement.StyleName = SELECTED_STYLE_NAME;
            // Bindings re-read SelectedTable, which is recomputed from _selectedElement on each
            // read.
            PropertyChanged(this, new PropertyChangedEventArgs("SelectedTable"));
        }

        public RestaurantPlanViewModel()
        {
            // Entries built with new DateTime() have zero ticks, so these occupied tables show an
            // empty reservation time.
            TableInfoData = new Dictionary<string,TableInfo>()
            {
                {"table-001", new TableInfo()},
                {"table-002", new TableInfo(TableInfo.RESERVED, new DateTime(2012, 02, 20, 18, 00, 00), "Steven Spielberg")},
                {"table-003", new TableInfo(TableInfo.OCCUPED, new DateTime(), "Peter Jackson")},
                {"table-004", new TableInfo(TableInfo.RESERVED, new DateTime(2012, 02, 20, 19, 00, 00), "James Cameron")},
                {"table-005", new TableInfo()},
                {"table-006", new TableInfo(TableInfo.OCCUPED, new DateTime(), "Martin Scorsese")},
                {"table-007", new TableInfo(TableInfo.RESERVED, new DateTime(2012, 02, 20, 18, 30, 00), "Quentin Tarantino")}
            };
        }
    }
}
