/*
 * Code-behind for the arrange pane's link editor, which places connection endpoints around the
 * selected shape's edges and resizes that shape. A slider sets the spacing between endpoints, and
 * each change rebuilds the whole endpoint list. Connection styles already attached to a point are
 * kept when a new point lands on exactly the same coordinates. The width and height inputs resize
 * the shape, refresh the layout and then rebuild the endpoints at the current spacing. A combo box
 * picks which settings grid is visible.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using System.Collections.Generic;
using System.Drawing;
using static Belrelio.Diagrams.DiagramArrangeViewModel;
using System.Linq;
using Avalonia.Layout;
using Avalonia.Media;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using System.ComponentModel;
using Avalonia.Data;

#nullable enable

namespace Belrelio.Diagrams {
    public partial class ArrangePane : UserControl {
        public ArrangePane() {
            InitializeComponent2();
            LinkEditors.SelectionChanged += LinkEditors_SelectionChanged;
        }

        #region Link Editor

        /// <summary>
        /// Changes visibility of the properties
        /// </summary>
        private void LinkEditors_SelectionChanged(object? sender, SelectionChangedEventArgs e) {
            foreach (var grid in ExpandingSettings.Children.OfType<Grid>()) {
                // A grid is shown only when its Tag string equals the selected item's Tag, and
                // every other grid is hidden.
                if ((string)grid.Tag! == (string)(LinkEditors.SelectedItem as ComboBoxItem)!.Tag!) { grid.IsVisible = true; } else  { grid.IsVisible = false; }
                    
            }
        }
        /// <summary>
        /// Changes model
        /// </summary>
        private void ChangeLinkEditorModel(double ep) {
            if (this.DataContext is not DiagramArrangeViewModel dc) { return;  }
            // Existing endpoints and their style keys are recorded before the list is cleared, so
            // the new points can look up the styles they should keep.
            Dictionary<PointF, IEnumerable<string>> dictionary = new Dictionary<PointF, IEnumerable<string>>();
            foreach (ConnectionEndpointItem item in dc.EndpointViewModel.ConnectionEndpointItems) {
                dictionary[item.Endpoint] = item.ConnectionStyles.Select(x => x.Key);
            }
            // The lookup uses exact float equality, so a point keeps its styles only if the new
            // spacing hits the same coordinates. With width 100, spacing 20 gives x = 0, 20, 40,
            // 60, 80, and spacing 25 gives 0, 25, 50, 75, so only x = 0 keeps its styles.
            string[] StylesAt(PointF point) => dictionary.TryGetValue(point, out var styles) ? styles.ToArray() : new string[0];
            dc.EndpointViewModel.ConnectionEndpointItems.Clear();
            // This loop fills the top and bottom edges, with x running from 0 up to but not
            // including the width, for example 0, 30, 60, 90 for width 100 and spacing 30. The
            // spacing must be positive, because a value of zero never advances i.
            for (float i = 0; i < dc.DiagramViewModel!.SelectedShape!.BaseRect.Width; i += (float)ep) {
                dc.EndpointViewModel.ConnectionEndpointItems.Add(new ConnectionEndpointItem(new PointF(i, 0),StylesAt(new PointF(i,0)), dc.KeyDictionary));
                dc.EndpointViewModel.ConnectionEndpointItems.Add(new ConnectionEndpointItem(new PointF(i, dc.DiagramViewModel!.SelectedShape!.BaseRect.Height),StylesAt(new PointF(i, dc.DiagramViewModel!.SelectedShape!.BaseRect.Height)), dc.KeyDictionary));
            }
            // This loop does the same for the left and right edges, with y running from 0 up to
            // but not including the height.
            for (float i = 0; i < dc.DiagramViewModel!.SelectedShape!.BaseRect.Height; i += (float)ep) {
                dc.EndpointViewModel.ConnectionEndpointItems.Add(new ConnectionEndpointItem(new PointF(0, i),StylesAt(new PointF(0,i)), dc.KeyDictionary));
                dc.EndpointViewModel.ConnectionEndpointItems.Add(new ConnectionEndpointItem(new PointF(dc.DiagramViewModel!.SelectedShape!.BaseRect.Width, i),StylesAt(new PointF(dc.DiagramViewModel!.SelectedShape!.BaseRect.Width, i)), dc.KeyDictionary));
            }
            ConnectionStylePane.CanAdd = false;
            // The style pane lists each distinct style key that was on the old endpoints, and
            // adding new styles is turned off.
            ConnectionStylePane.ConnectionStyles = dictionary.Values.SelectMany(x => x).Distinct().ToList();
            dc.DiagramViewModel!.Diagram!.UpdateLayout();
        }
        /// <summary>
        /// Event for LinkEditor point slider
        /// </summary>
        private void LinkEditorPointSlider_ValueChanged(object sender, RangeBaseValueChangedEventArgs e)
            => ChangeLinkEditorModel(e.NewValue);
        /// <summary>
        /// Event for LinkEditor sizes
        /// </summary>
        private void LinkEditorSize_ValueChanged(object sender, NumericUpDownValueChangedEventArgs e) {
            // The handler does nothing unless the selection is a DirectCompoundShape and the
            // diagram is a DiagramEditor.
            if (this.DataContext is not DiagramArrangeViewModel dc || dc.DiagramViewModel?.SelectedShape is not DirectCompoundShape sp || dc.DiagramViewModel?.Diagram is not DiagramEditor de) { return;  }
            double width, height;
            if(LinkEditorHeight.Value is null || LinkEditorWidth.Value is null) { return; }
            width = (double)LinkEditorWidth.Value.Value;
            height = (double)LinkEditorHeight.Value.Value;
            // Each side has a minimum of 10, and the clamped value is written back to its input.
            if(width < 10) {
                width = 10;
                LinkEditorWidth.Value = 10;
            }
            if(height < 10) {
                height = 10;
                LinkEditorHeight.Value = 10;
            }
            // The shape keeps its X and Y position, and only its size changes.
            sp.ChangeBaseRect(new RectangleF(sp.BaseRect.X, sp.BaseRect.Y, (float)width, (float)height));
            de.UpdateLayout();
            // The endpoints are rebuilt after the resize because the loops read the new BaseRect.
            ChangeLinkEditorModel(LinkEditorPointSlider.Value);
        }
        #endregion
    }
}
