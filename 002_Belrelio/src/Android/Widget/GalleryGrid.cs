/*
 * Shows one gallery group as a grid of preview tiles, each inflated from a layout, filled with an
 * embedded PNG and a colored title, and wired to raise OpenFile or OpenDocument when tapped.
 * Setting Group rebuilds the children, and UpdateSizes then places each child with absolute
 * margins inside the frame, using FreeCells to pack items of different column and row spans into
 * RowCount rows. OnMeasure recomputes the available height in dp and reruns that placement.
 * Children and Group.Items are matched by position, so UpdateSizes relies on the order in which
 * BuildGridLayout adds views, and both run under the same lock.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belrelio;
using Belrelio.Drawing.UI;
using Belrelio.Diagrams.UI;

namespace Android.Widget
{
    public class GalleryGrid : BFrameLayout
    {
        /// <summary>
        /// Guards building and placement; BuildGridLayout and OnMeasure both call UpdateSizes while
        /// already holding it, which works because C# locks are reentrant on the same thread.
        /// </summary>
        object syncObject = new object();
        /// <summary>
        /// Height available to the grid, in dp; it starts at 400 and is replaced on each measure
        /// pass.
        /// </summary>
        private int maxHeight = 400;

        public GalleryGrid(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            WidthHeightRatio = 1.2285714285714286;
            RowCount = 3;
        }

        public int RowCount { get; set; }

        GalleryGroup group;
        public GalleryGroup Group
        {
            get
            {
                return group;
            }
            set
            {
                if (group != value)
                {
                    group = value;
                    RaisePropertyChanged("Group");
                    // Rebuilds only when a different reference is assigned, so reassigning the
                    // same group keeps the existing tiles.
                    BuildGridLayout();
                }
            }
        }

        public double WidthHeightRatio { get; set; }

        protected virtual void BuildGridLayout()
        {
            lock (syncObject)
            {
                // Clears every tile first so the child order matches Group.Items exactly, which
                // UpdateSizes needs for its index-based pairing.
                RemoveAllViews();

                foreach (var item in Group.Items)
                {
                    var view = View.Inflate(Context, Belrelio.Diagrams.UI.Resource.Layout.ChartImage, null);

                    ImageView imageView = view.FindViewById<ImageView>(Belrelio.Diagrams.UI.Resource.Id.ImageView);

                    // The resource name is built from the item's PreviewUrl; GetType() returns the
                    // runtime type, so a subclass would look in its own assembly.
                    string stream_name = "Belrelio.Diagrams.UI.GalleryImages." + item.PreviewUrl + ".scale-140.png";

                    var bitmap = Graphics.BitmapFactory.DecodeStream(GetType().Assembly.GetManifestResourceStream(stream_name));
                    imageView.SetImageBitmap(bitmap);
                    bitmap.Dispose();

                    TextView textView = view.FindViewById<TextView>(Belrelio.Diagrams.UI.Resource.Id.TextView);
                    textView.Text = item.Title;
                    textView.SetTextColor(Graphics.Color.ParseColor(item.Color));

                    AddView(view);

                    // The lambda captures the foreach variable item, and C# gives each iteration
                    // its own copy, so each tile opens its own item.
                    view.Click += (s, a) =>
                     {
                         // Any item that is not a FileGalleryItem is cast to CodeGalleryItem of
                         // Document and asked to create a new document on each tap.
                         if (item is FileGalleryItem)
                         {
                             OpenFile?.Invoke(item.Title, (item as FileGalleryItem).FileUrl);
                         }
                         else
                         {
                             OpenDocument?.Invoke(item.Title, (item as CodeGalleryItem<Belrelio.Diagrams.Document>).CreateDocument());
                         }
                     };
                }

                UpdateSizes();
            }
        }          

        public Action<string, string> OpenFile;
        public Action<string, Belrelio.Diagrams.Document> OpenDocument;

        /// <summary>
        /// Occupancy map used for packing, indexed [row, column], where true marks a taken cell.
        /// </summary>
        class FreeCells
        {
            bool[,] freeCells;

            public FreeCells(int maxWidth, int maxHeight)
            {
                MaxWidth = maxWidth;
                MaxHeight = maxHeight;
                freeCells = new bool[maxHeight, maxWidth];
            }

            public int MaxWidth { get; set; }
            public int MaxHeight { get; set; }

            /// <summary>
            /// Returns true only if the whole width by height block at (x, y) is free. Rows past
            /// MaxHeight stop the scan, so the counter falls short and a block overhanging the
            /// bottom is rejected; with MaxHeight 3, a 2-row block at y 2 counts one row and fails.
            /// </summary>
            private bool Check(int x, int y, int width, int height)
            {
                int counter = 0;

                for (int j = 0; j < height; j++)
                {

                    if (y + j >= MaxHeight)
                        break;

                    for (int i = 0; i < width; i++)
                    {
                        if (freeCells[y + j, x + i] == false)
                            counter++;
                        else
                            return false;
                    }

                }

                return width * height == counter;
            }

            /// <summary>
            /// Scans column by column, top to bottom within each column, so tiles fill the first
            /// column before moving right; the first fitting spot is marked taken and returned.
            /// With 3 rows, four 1x1 items land at (0,0), (0,1), (0,2), (1,0). An item taller than
            /// MaxHeight never fits and ends in the exception.
            /// </summary>
            public Vector2D GetFreeCell(int width, int height)
            {
                for (int x = 0; x < MaxWidth; x++)
                {
                    for (int y = 0; y < MaxHeight; y++)
                    {
                        if (Check(x, y, width, height))
                        {
                            for (int j = y; j < y + height; j++)
                            {
                                for (int i = x; i < x + width; i++)
                                    freeCells[j, i] = true;
                            }

                            return new Vector2D(x, y);
                        }
                    }
                }

                throw new Exception("Invalid Layout");
            }
        }

        protected virtual void UpdateSizes()
        {
            lock (syncObject)
            {
                if (ChildCount > 0)
                {
                    // A map 1000 columns wide and RowCount rows tall, so placement grows to the
                    // right.
                    FreeCells cells = new FreeCells(1000, RowCount);

                    int index = 0;

                    // Row height is the dp height split evenly over the rows; the 400 default over
                    // 3 rows gives 133 by integer division before Dp conversion. Column width is
                    // that height divided by WidthHeightRatio.
                    int height = AndroidConvert.Dp(maxHeight / RowCount);
                    double width = (height) / WidthHeightRatio;

                    int rowHeight = height;

                    // Walks Group.Items in the same order BuildGridLayout added children, so
                    // GetChildAt(index) is this item's tile.
                    foreach (var item in Group.Items)
                    {
                        var cell = cells.GetFreeCell(item.Columns, item.Rows);

                        var itemWidth = width * item.Columns;
                        int itemHeight = rowHeight * item.Rows;

                        FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams((int)itemWidth, itemHeight);

                        var view = GetChildAt(index);
                        // Converts grid cell coordinates to pixels and adds the padding, placing
                        // each tile absolutely within the frame.
                        layoutParams.LeftMargin = (int)(cell.X * width + PaddingLeft);
                        layoutParams.TopMargin = (int)(cell.Y * height + PaddingTop);

                        view.LayoutParameters = layoutParams;

                        index++;
                    }
                }
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            lock (syncObject)
            {
                // Converts the measured height from pixels to dp, less one, then caps it by the
                // screen height, the screen width and 400 dp, so rows are sized from the smallest
                // of these.
                maxHeight = (int)(MeasureSpec.GetSize(heightMeasureSpec) / AndroidConvert.DpSize) - 1;

                maxHeight = Math.Min(maxHeight, (int)(Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels / AndroidConvert.DpSize));
                maxHeight = Math.Min(maxHeight, (int)(Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels / AndroidConvert.DpSize));
                maxHeight = Math.Min(maxHeight, (int)(AndroidConvert.Dp(400) / AndroidConvert.DpSize));

                UpdateSizes();
            }
        }
    }
}
