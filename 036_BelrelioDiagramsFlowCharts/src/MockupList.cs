using System;
using System.Collections.Generic;
using System.Linq;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Mockup;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a command or list.
    /// </summary>
    [StoredClass("Mockup.List")]
    public class MockupList : MockupGroupBase
    {
        private int columnCount;
        private int realColumCount;
        private double[] columnSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="MockupList"/> class.
        /// </summary>
        public MockupList()
        {
            // A list stacks its rows vertically, and CanChangeOrientation is false so this
            // orientation is kept.
            Orientation = Direction.Up;
            TextAlignment = TextAlign.Center;
        }

        #region Properties

        /// <summary>
        /// Automated property definition for <see cref="ShowBackground"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey ShowBackgroundPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets the delimiters.
        /// </summary>
        /// <returns>An array of chars defining delimiters.</returns>
        protected override char[] GetDelimiters()
        {
            // Each line is a row; the '|' character then splits a row into columns.
            return new[] { '\n', '\r' };
        }

        /// <summary>
        /// Gets or sets a value indicating whether show background.
        /// </summary>
        /// <value><c>true</c> if show background; otherwise, <c>false</c>.</value>
        [UpdatesVisuals, AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool ShowBackground
        {
            get => (bool)GetValue(ShowBackgroundPropertyKey);
            set => SetValue(ShowBackgroundPropertyKey, value);
        }

        /// <summary>
        /// Automated property definition for <see cref="ShowSeparators"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey ShowSeparatorsPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets a value indicating whether show separators between columns.
        /// </summary>
        /// <value><c>true</c> if show separators; otherwise, <c>false</c>.</value>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
        public bool ShowSeparators
        {
            get => (bool)GetValue(ShowSeparatorsPropertyKey);
            set => SetValue(ShowSeparatorsPropertyKey, value);
        }

        /// <summary>
        /// Gets a value indicating whether show element backgrounds.
        /// </summary>
        /// <value>
        /// <c>true</c> if show element backgrounds; otherwise, <c>false</c>.
        /// </value>
        protected override bool ShowGroupBackground => ShowBackground;

        /// <summary>
        /// Gets a value indicating whether this instance can change its orientation to perpendicular.
        /// </summary>
        /// <value><c>true</c> if this instance can change its orientation; otherwise, <c>false</c>.</value>
        public override bool CanChangeOrientation => false;

        /// <summary>
        /// Gets actual margins to be applied to the text.
        /// </summary>
        /// <value>The text margins.</value>
        public override Margins TextMargins => new Margins(2, 7, 0, 0);

        /// <summary>
        /// Gets the min width for column.
        /// </summary>
        /// <value>The width of the column.</value>
        protected double MinColumnWidth => 15;

        /// <summary>
        /// Gets column width displacement.
        /// </summary>
        /// <returns>
        /// Column width.
        /// </returns>
        protected double ColumnWidthBonus => 20;

        #endregion Properties

        /// <summary>
        /// Draws all elements.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="labels">The labels.</param>
        protected override void DrawAllElements(IDrawingContext context, List<string> labels)
        {
            var font = this.GetFont();
            var analyzer = new FontAnalyzerProvider();
            // The column count is the largest number of '|' separators in any row, plus one.
            // realColumCount keeps that full count after columnCount is reduced to what fits. An
            // empty labels list makes Max throw.
            realColumCount = columnCount = 1 + labels.Max(label => label.Count(c => c == '|'));
            var parts = new List<List<string>>();

            foreach (var label in labels)
            {
                var blockNames = label.Split('|');
                var block = blockNames.Select(name => name.Trim()).ToList();

                // Shorter rows are padded with empty cells so parts[l][i] is valid for every
                // column.
                while (block.Count < columnCount)
                {
                    block.Add(string.Empty);
                }

                parts.Add(block);
            }

            columnSize = new double[columnCount];
            var totalWidth = Size.X;

            for (var i = 0; i < columnCount; i++)
            {
                columnSize[i] = 0;
                // This loop goes by layerCount, not labels.Count, and so relies on layerCount
                // being no larger than the number of rows.
                for (var l = 0; l < layerCount; l++)
                {
                    // A column's width is its widest cell plus a fixed 20 of padding.
                    columnSize[i] = Math.Max(columnSize[i], analyzer.GetMultilineBlockSize(parts[l][i], font).X + ColumnWidthBonus);
                }

                // The width is kept between MinColumnWidth and the full shape width.
                columnSize[i] = Math.Min(Math.Max(MinColumnWidth, columnSize[i]), Size.X);

                // The first column that does not fit ends the layout. It and all later columns are
                // dropped, and columnCount shrinks. If the width runs out at i = 0, columnCount
                // becomes 0.
                if (totalWidth - columnSize[i] < -1e-9)
                {
                    columnCount = i;
                    break;
                }

                totalWidth -= columnSize[i];
            }

            // Leftover width is shared equally among the columns that were kept; for example, 30
            // left over with 3 columns adds 10 to each.
            if (totalWidth > 0)
            {
                for (var i = 0; i < columnCount; i++)
                {
                    columnSize[i] += totalWidth / columnCount;
                }
            }

            // columnSize and columnCount must be set before this call, because DrawElement reads
            // both.
            base.DrawAllElements(context, labels);

            if (ShowSeparators)
            {
                var actualPosition = 0.0;
                for (var i = 0; i < columnCount - 1; i++)
                {
                    actualPosition += columnSize[i];
                    context.DrawLine(new Vector2D(actualPosition, 0), new Vector2D(actualPosition, Size.Y), this.GetPen());
                }

                actualPosition = 0;
                for (var i = 0; i < layerCount - 1; i++)
                {
                    actualPosition += layerSize[i];
                    context.DrawLine(new Vector2D(0, actualPosition), new Vector2D(Size.X, actualPosition), this.GetPen());
                }
            }

            // An arrow pointing right shows that some columns were cut off for lack of width.
            if (ShowArrows && columnCount < realColumCount)
            {
                DrawArrow(context, Direction.Right);
            }
        }

        /// <summary>
        /// Draws the element.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="number">The number.</param>
        /// <param name="text">The text.</param>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        protected override void DrawElement(IDrawingContext context, int number, string text, Vector2D location, Vector2D size)
        {
            var split = text.Split('|');
            var block = split.Select(name => name.Trim()).ToArray();
            var curSize = 0.0;
            // Only the columns that fit are drawn, and rows with fewer cells draw fewer columns.
            for (var i = 0; i < Math.Min(block.Length, columnCount); i++)
            {
                // The cells of a row are laid across the orientation, one after another, each
                // offset by the widths before it.
                var blockLocation = location + new Vector2D(Orientation, 0, curSize);
                var blockSize = new Vector2D(Orientation, size[Orientation], columnSize[i]);
                curSize += columnSize[i];

                MockupItemPresenter.DrawComplex(context, this, ShowGroupBackground ? BackFill1 : ForeFill, block[i], blockLocation, blockSize);
            }
        }
    }
}
