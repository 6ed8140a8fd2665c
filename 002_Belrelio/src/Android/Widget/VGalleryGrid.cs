/*
 * Vertical gallery grid that lays out its group's items as square image tiles, each with a title
 * strip beneath. BuildGridLayout inflates one view per item, loads its preview image from embedded
 * resources and wires clicks to OpenFile or OpenDocument. UpdateSizes then positions the children
 * by index in the same item order. OnMeasure derives the column count from the measured width and
 * re-runs sizing. A shared lock keeps building, measuring and sizing from interleaving.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belrelio;

namespace Android.Widget
{
	public class VGalleryGrid : GalleryGrid
	{
		public VGalleryGrid(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			ColumnCount = 2;
			RowCount = 100;
		}

		public int ColumnCount { get; set; }

		int maxWidth;

		object syncObject = new object();

		protected override void BuildGridLayout()
		{
			lock (syncObject)
			{
				RemoveAllViews();
				var column = 0;
				var row = 0;
				foreach (var item in Group.Items)
				{
					View view = View.Inflate(Context, Belrelio.Diagrams.UI.Resource.Layout.ChartImage, null);

					ImageView image = view.FindViewById<ImageView>(Belrelio.Diagrams.UI.Resource.Id.ImageView);
					// Preview images are embedded resources whose names are built from the item's
					// PreviewUrl.
					String blobPath =
						"Belrelio.Diagrams.UI.GalleryImages.Phone." + item.PreviewUrl + ".png";
					Bitmap bitmap = BitmapFactory
										.DecodeStream(GetType().Assembly.GetManifestResourceStream(blobPath));
					image.SetImageBitmap(bitmap);
					bitmap.Dispose();
					TextView text = view.FindViewById<TextView>(Belrelio.Diagrams.UI.Resource.Id.TextView);
					text.Text = item.Title;
					text.SetTextColor(Android.Graphics.Color.ParseColor(item.Color));

					if (column == ColumnCount)
					{
						column = 0;
						row++;
					}
					column++;
					AddView(view);
					view.Click += (s, a) =>
				   {
					   // File items open by URL; any other item is cast to a code gallery item
					   // that builds a new Document, so other item types would fail the cast.
					   if (item is Belrelio.Drawing.UI.FileGalleryItem)
					   {
						   if (OpenFile != null)
						   {
							   OpenFile(item.Title, ((Belrelio.Drawing.UI.FileGalleryItem)item).FileUrl);
						   }
					   }
					   else
					   {
						   if (OpenDocument != null)
						   {
							   OpenDocument(item.Title, ((Belrelio.Drawing.UI.CodeGalleryItem<Belrelio.Diagrams.Document>)item).CreateDocument());
						   }
					   }
				   };
				}
			}
		}

		protected override void UpdateSizes()
		{
			lock (syncObject)
			{
				if (ChildCount > 0 && maxWidth > 0)
				{
					// Tiles are square; for example, at a density where Dp(30) is 30 px, a width
					// of 330 with 2 columns gives 150 px tiles that are 180 px tall including the
					// title.
					var childSize = (maxWidth - AndroidConvert.Dp(30)) / ColumnCount;
					var childIndex = 0;
					var column = 0;
					var row = 0;

					foreach (var item in Group.Items)
					{
						// Relies on BuildGridLayout having added exactly one child per item, in
						// Group.Items order.
						View view = GetChildAt(childIndex);
						FrameLayout.LayoutParams viewParams = new FrameLayout.LayoutParams(childSize, childSize + AndroidConvert.Dp(30));
						viewParams.LeftMargin = column * childSize;
						// Each row is a tile height plus the 30 dp title strip; in the example,
						// row 2 starts at 2*150 + 2*30 = 360 px.
						viewParams.TopMargin = row * childSize + row * AndroidConvert.Dp(30);
						view.LayoutParameters = viewParams;
						column++;
						if (column == ColumnCount)
						{
							column = 0;
							row++;
						}
						childIndex++;
					}
				}
			}
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			lock (syncObject)
			{
				maxWidth = View.MeasureSpec.GetSize(widthMeasureSpec);
				// Counts how many 150 dp columns fit after a 30 dp margin, with a minimum of 2;
				// for example, 700 px at density 1 gives 670/150 = 4.
				var count = (maxWidth - AndroidConvert.Dp(30)) / AndroidConvert.Dp(150);
				ColumnCount = count < 2 ? 2 : count;
				UpdateSizes();
			}
		}
	}
}
