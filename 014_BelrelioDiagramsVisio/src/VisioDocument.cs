/*
 * Holds the top of a parsed Visio document and resolves the references its shapes and style sheets
 * make: masters are merged into shapes, style sheets are applied in dependency order, and color
 * indices are looked up in a palette. Colors and StyleSheets rebuild fresh objects on every read
 * until RefreshColors or RefreshStyles stores a cached list, which later reads then keep
 * returning. Values merged from masters are appended, so a shape's own values stay first and win
 * in GetString lookups.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio {
    public class VisioDocument : VisioElement {
        /// <summary>
        /// Null until RefreshColors inserts the default entries; then the palette that Colors
        /// returns.
        /// </summary>
        private List<VisioColorEntry> colors;
        /// <summary>
        /// Set once by RefreshStyles so later lookups reuse the same style sheet objects.
        /// </summary>
        private List<VisioStyleSheet> styleSheets;
        public VisioDocument() {
            Media = new VisioMedia();
        }

        public List<VisioPage> Pages {
            get { return GetList<VisioPage>("Pages"); }
        }

        public List<VisioMaster> Masters {
            get { return GetList<VisioMaster>("Masters"); }
        }

        public List<VisioColorEntry> Colors {
            get { return colors ?? GetList<VisioColorEntry>("Colors"); }
        }

        public List<VisioStyleSheet> StyleSheets {
            get { return styleSheets ?? GetList<VisioStyleSheet>("StyleSheets"); }
        }

        public VisioMedia Media { get; set; }

        public void ApplyMasterToShape(VisioShape shape, VisioShape parentShape = null){
            // The shape's own master: the master with a matching Id has its properties appended to
            // the shape, and its first shape is soft-applied, so the shape's own values still come
            // first.
            if (shape.MasterId != null){
                var master = Masters.FirstOrDefault(m => m.Id == shape.MasterId);
                if (master != null){
                    shape.Properties.AddRange(master.Properties);
                    if (master.MasterShape != null){
                        master.MasterShape.SoftApplyTo(shape);
                    }
                }
            }

            // A shape inside a group: the sub-shape whose Id equals MasterShapeId, taken from the
            // parent's master shape, is soft-applied; both blocks can run for one shape.
            if (shape.MasterShapeId != null && parentShape != null && parentShape.MasterId != null){
                var master = Masters.FirstOrDefault(m => m.Id == parentShape.MasterId);
                if (master != null){
                    var ms = master.MasterShape;
                    if (ms != null){
                        var subShape = ms.SubShapes.FirstOrDefault(s => s.Id == shape.MasterShapeId);
                        if (subShape != null){
                            subShape.SoftApplyTo(shape);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the element's fill, text and line style ids and hands the element to each found
        /// sheet's ApplyFill, ApplyText and ApplyLine in that order; a null or unknown id skips
        /// that step.
        /// </summary>
        public void ApplyStylesTo<T>(T element) where T : VisioElement, IStyleSheetAcceptable {
            var fillSheet = GetStyleSheet(element.FillStyle);
            if (fillSheet != null){
                fillSheet.ApplyFill(element);
            }

            var textSheet = GetStyleSheet(element.TextStyle);
            if (textSheet != null){
                textSheet.ApplyText(element);
            }

            var lineSheet = GetStyleSheet(element.LineStyle);
            if (lineSheet != null){
                lineSheet.ApplyLine(element);
            }
        }

        public void Refresh(){
            RefreshColors();
            RefreshStyles();
        }

        private bool isRefreshedStyles;

        public void RefreshColors(){
            // Entries without IX count as 1000. A palette whose lowest IX is 24 gets the 24
            // defaults with indices 0 to 23 in front; one that already has index 0 is left alone,
            // and an empty palette gives 0, so nothing is added.
            var minIx = Colors.Count > 0 ? Colors.Min(c => c.Ix ?? 1000) : 0;
            if (minIx >= 24){
                // The list must be cached because Colors otherwise rebuilds it and the inserted
                // defaults would be lost; afterwards the minimum is 0, so a second call adds
                // nothing.
                colors = Colors;
                colors.InsertRange(0, new[]
                {
                    CreateColorEntry(0, "#000000"),
                    CreateColorEntry(1, "#FFFFFF"),
                    CreateColorEntry(2, "#FF0000"),
                    CreateColorEntry(3, "#00FF00"),
                    CreateColorEntry(4, "#0000FF"),
                    CreateColorEntry(5, "#FFFF00"),
                    CreateColorEntry(6, "#FF00FF"),
                    CreateColorEntry(7, "#00FFFF"),
                    CreateColorEntry(8, "#800000"),
                    CreateColorEntry(9, "#008000"),
                    CreateColorEntry(10, "#000080"),
                    CreateColorEntry(11, "#808000"),
                    CreateColorEntry(12, "#800080"),
                    CreateColorEntry(13, "#008080"),
                    CreateColorEntry(14, "#C0C0C0"),
                    CreateColorEntry(15, "#E6E6E6"),
                    CreateColorEntry(16, "#CDCDCD"),
                    CreateColorEntry(17, "#B3B3B3"),
                    CreateColorEntry(18, "#9A9A9A"),
                    CreateColorEntry(19, "#808080"),
                    CreateColorEntry(20, "#666666"),
                    CreateColorEntry(21, "#4D4D4D"),
                    CreateColorEntry(22, "#333333"),
                    CreateColorEntry(23, "#1A1A1A")
                });
            }
        }

        /// <summary>
        /// Builds an entry carrying IX and RGB as properties, the same way parsed entries are read.
        /// </summary>
        private static VisioColorEntry CreateColorEntry(int ix, string rgb){
            return new VisioColorEntry
            {
                Properties =
                {
                    new VisioProperty("IX", ix.ToString()),
                    new VisioProperty("RGB", rgb)
                }
            };
        }

        public void RefreshStyles(){
            // The flag makes the sort and style application run once per document.
            if (isRefreshedStyles)
                return;
            isRefreshedStyles = true;
            // Caching makes GetStyleSheet return these very objects, so TopSort and ApplyStylesTo
            // work on one set rather than on fresh copies.
            styleSheets = StyleSheets;
            var topSort = new List<VisioStyleSheet>();
            var was = new HashSet<int>();
            // Sheets without an Id are never visited, and each Id is visited once.
            foreach (var styleSheet in styleSheets){
                if (styleSheet.Id != null){
                    if (!was.Contains(styleSheet.Id.Value)){
                        TopSort(topSort, was, styleSheet.Id.Value);
                    }
                }
            }
            // Each sheet comes after the sheets it references, so those are processed first.
            foreach (var styleSheet in topSort){
                ApplyStylesTo(styleSheet);
            }
        }

        /// <summary>
        /// Depth-first post-order: u is marked before recursing, which ends cycles, then its fill,
        /// text and line sheets are visited, then u is added. For example, sheet 3 with FillStyle 1
        /// and LineStyle 2 yields 1, 2, 3. An Id with no matching sheet is marked but not added.
        /// </summary>
        private void TopSort(List<VisioStyleSheet> topSort, HashSet<int> was, int u){
            was.Add(u);
            var s = GetStyleSheet(u);
            if (s != null){
                if (s.FillStyle != null){
                    if (!was.Contains(s.FillStyle.Value)){
                        TopSort(topSort, was, s.FillStyle.Value);
                    }
                }
                if (s.TextStyle != null){
                    if (!was.Contains(s.TextStyle.Value)){
                        TopSort(topSort, was, s.TextStyle.Value);
                    }
                }
                if (s.LineStyle != null){
                    if (!was.Contains(s.LineStyle.Value)){
                        TopSort(topSort, was, s.LineStyle.Value);
                    }
                }
                topSort.Add(s);
            }
        }

        private VisioStyleSheet GetStyleSheet(int? styleId){
            if (styleId == null)
                return null;
            // First sheet with a matching Id, or null when there is none.
            return StyleSheets.FirstOrDefault(s => s.Id == styleId);
        }

        /// <summary>
        /// Text starting with '#' is parsed by ColorUtils; integer text indexes the palette, as "2"
        /// gives the entry with IX 2, falling back to Black when nothing matches; null or other
        /// text yields null.
        /// </summary>
        public Color? GetColor(string color){
            if (color == null)
                return null;
            if (color.StartsWith("#")){
                return ColorUtils.GetColorFromName(color);
            }
            int colorIx;
            if (int.TryParse(color, out colorIx)){
                var col = Colors.FirstOrDefault(c => c.Ix == colorIx);
                return col == null ? Color.Black : col.Color;
            }
            return null;
        }
    }
}
