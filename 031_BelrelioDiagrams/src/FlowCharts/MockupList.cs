/*
 * Draws a table-like list: each line of the text is a row, and '|' splits a row into cells.
 * DrawAllElements measures every column, keeps as many as fit the width, spreads leftover width
 * over them, then runs the base row layout; DrawElement, which that pass calls per row, reads the
 * columnCount and columnSize set just before. Each cell goes through
 * MockupItemPresenter.DrawComplex, so cells accept the check box, radio and bullet markers. When
 * columns are dropped and ShowArrows is on, an arrow is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts {
    [StoredClass("Mockup.List")]
    public class MockupList : MockupGroupBase {

        public MockupList() {
            Orientation = Direction.Down;
            TextAlignment = TextAlign.Left;
        }

        protected override char[] GetDelimiters() {
            return new char[] { '\n', '\r' };
        }

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool ShowBackground {
            get { return (bool)GetValue(ShowBackgroundPropertyKey); }
            set { SetValue(ShowBackgroundPropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool ShowSeparators {
            get { return (bool)GetValue(ShowSeparatorsPropertyKey); }
            set { SetValue(ShowSeparatorsPropertyKey, value); }
        }

        protected override bool ShowGroupBackground => ShowBackground;

        public override bool CanChangeOrientation => false;

        public override Margins DefaultTextMargins => new Margins(2, 7, 0, 0);

        protected double MinColumnWidth => 15;

        protected double ColumnWidthBonus => 20;

        /// <summary>
        /// Columns that fit the width; lowered below realColumCount, the count found in the text,
        /// when space runs out.
        /// </summary>
        int columnCount;
        int realColumCount;
        /// <summary>
        /// Width of each column, indexed like the '|' cells and read by DrawElement.
        /// </summary>
        double[] columnSize;

        private int CalcSymbols(string str, char sym) {
            int result = 0;
            foreach (char ch in str) {
                if (ch == sym) {
                    result++;
                }
            }
            return result;
        }
        protected override void DrawAllElements(IDrawingContext context, List<string> labels) {
            var font = this.GetFont();
            // One more column than the most '|' in any row; an empty list gives one column.
            realColumCount = columnCount = 1 + (labels.Count > 0 ? labels.Max(label => CalcSymbols(label, '|')) : 0);
            var newLabels = new List<List<string>>();
            foreach (string label in labels) {
                var list = label.Split('|').Select(name => name.Trim()).ToList();
                // Shorter rows are padded with empty cells so every row can be indexed up to
                // columnCount.
                while (list.Count < columnCount) {
                    list.Add("");
                }
                newLabels.Add(list);
            }
            columnSize = new double[columnCount];
            double remained = Size.X;
            for (int i = 0; i < columnCount; i++) {
                columnSize[i] = 0;
                for (int j = 0; j < layerCount; j++) {
                    // A column is as wide as its widest cell plus ColumnWidthBonus, measured over
                    // the first layerCount rows.
                    columnSize[i] = Math.Max(columnSize[i], context.MeasureText(newLabels[j][i], font).X + ColumnWidthBonus);
                }
                // Clamped to at least MinColumnWidth and at most the full width, so the first
                // column always fits. Example: width 100 and measured columns 60 and 50: after 60,
                // 40 remains, the second would go below zero, so columnCount becomes 1 and the
                // first column later gets all 100.
                columnSize[i] = Math.Min(Math.Max(MinColumnWidth, columnSize[i]), Size.X);
                if (remained - columnSize[i] < -1E-09) {
                    columnCount = i;
                    break;
                }
                remained -= columnSize[i];
            }
            // Leftover width is shared equally among the kept columns, so together they fill the
            // row.
            if (remained > 0) {
                for (int i = 0; i < columnCount; i++) {
                    columnSize[i] += remained / columnCount;
                }
            }

            // Must run after columnSize is filled, since the rows are drawn through DrawElement.
            base.DrawAllElements(context, labels);
            if (ShowSeparators) {
                double curX = 0;
                // Separators go only between kept columns and between rows, using layerSize for
                // row heights.
                for (int i = 0; i < columnCount - 1; i++) {
                    curX += columnSize[i];
                    context.DrawLine(new Vector2D(curX, 0), new Vector2D(curX, Size.Y), GetPen());
                }
                double curY = 0;
                for (int i = 0; i < layerCount - 1; i++) {
                    curY += layerSize[i];
                    context.DrawLine(new Vector2D(0, curY), new Vector2D(Size.X, curY), GetPen());
                }
            }
            if (ShowArrows && columnCount < realColumCount) {
                DrawArrow(context, Direction.Left);
            }
        }

        protected override void DrawElement(IDrawingContext context, int number, string text, Vector2D location, Vector2D size) {
            string[] texts = text.Split('|').Select(name => name.Trim()).ToArray();
            double curSize = 0;
            // Cells beyond columnCount are skipped, matching the dropped columns; each cell is
            // placed across Orientation at the sum of the widths before it.
            for (int i = 0; i < Math.Min(texts.Length, columnCount); i++) {
                Vector2D curLocation = location + new Vector2D(Orientation, 0, curSize);
                Vector2D curSize2 = new Vector2D(Orientation, size[Orientation], columnSize[i]);
                curSize += columnSize[i];
                // Cells are filled with BackFill1 when the group background is shown and with
                // ForeFill otherwise.
                MockupItemPresenter.DrawComplex(context, this, ShowGroupBackground ? BackFill1 : ForeFill,
                    texts[i], curLocation, curSize2);
            }
        }

        public static readonly AutomatedPropertyKey ShowBackgroundPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey ShowSeparatorsPropertyKey = new AutomatedPropertyKey();
    }
}
