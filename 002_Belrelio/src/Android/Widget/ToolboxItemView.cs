using System;
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Text;
using Belrelio.Diagrams.Icons;

namespace Android.Widget
{
	/// <summary>
	/// Represents a single view for the Toolbox element
	/// </summary>
	public class ToolboxItemView : CustomView, IItemView<ToolboxItem>
	{
		private ToolboxItem item = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context">Android context</param>
		/// <param name="attrs">Android attributes</param>
		public ToolboxItemView (Context context, IAttributeSet attrs=null)
			: base(context, attrs)
		{
		}
			
		/// <summary>
		/// Gets the resource identifier for the view
		/// </summary>
		/// <returns></returns>
		public override int GetLayoutResourceId()
		{
			// The layout id is returned for the base class, but InflateLayout builds the same
			// views in code and gives them the ids the lookups below rely on.
			return Belrelio.Diagrams.UI.Resource.Layout.ToolboxItemView;
		}
			
		/// <summary>
		/// Inflates the layout
		/// </summary>
		protected override void InflateLayout()
		{
			LinearLayout  itemLayout = new LinearLayout(Context);
			// A 5 dp padding on every side keeps the image and caption clear of neighbouring cells
			// in the toolbox grid.
			itemLayout.SetPadding(AndroidConvert.Dp(5),AndroidConvert.Dp(5),AndroidConvert.Dp(5),AndroidConvert.Dp(5));
			itemLayout.Orientation = Orientation.Vertical;

			// ---Image-View--- //
			ImageView toolboxItemImageView = new ImageView(Context);
			// The id must match the one toolboxItemImageView looks up, because the view is found
			// again by id rather than kept in a field.
			toolboxItemImageView.Id = Belrelio.Diagrams.UI.Resource.Id.ToolboxItemImageView;
			toolboxItemImageView.SetScaleType (ImageView.ScaleType.CenterInside);
			// The image row has a fixed height of 60 dp, so every item lines up whatever the
			// bitmap size is.
			LinearLayout.LayoutParams ipar = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent,AndroidConvert.Dp(60));
			ipar.Gravity = GravityFlags.Center;
			itemLayout.AddView(toolboxItemImageView,ipar);

			// ---Text-View--- //
			TextView toolboxItemTextView = new TextView(Context);
			toolboxItemTextView.Text = "";
			// The id must match the one toolboxItemTextView looks up.
			toolboxItemTextView.Id = Belrelio.Diagrams.UI.Resource.Id.ToolboxItemTextView;
			toolboxItemTextView.Gravity = GravityFlags.Center;
			// The caption is kept to one line and cut off with an ellipsis, so a long caption
			// cannot push past the fixed 20 dp row height.
			toolboxItemTextView.SetSingleLine(true);
			toolboxItemTextView.Ellipsize = TextUtils.TruncateAt.End;
			toolboxItemTextView.SetTextColor(Android.Graphics.Color.Black);
			LinearLayout.LayoutParams lpar = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,AndroidConvert.Dp(20));
			itemLayout.AddView(toolboxItemTextView,lpar);

			AddView(itemLayout);
		}

		/// <summary>
		/// Gets and sets Value
		/// </summary>
		/// <value>The value.</value>
		public ToolboxItem Value
		{
			get { return item; }
			// The bitmap is reloaded only when a different item is assigned, so rebinding the same
			// item does no decoding or drawing.
			set { if (item!=value) {item = value; LoadBitmap();} }
		}

		/// <summary>
		/// Loads Value
		/// </summary>
		private void LoadBitmap()
		{
			Bitmap bitmap = null;
			// Value must not be null here, because Caption is read before the type is checked.
			toolboxItemTextView.Text = Value.Caption;
			if (Value is ImageToolboxItem)
			{
				// The image name is mapped to an embedded resource name by turning "/" into ".";
				// for example "Office/Chair" becomes
				// "Belrelio.Diagrams.Icons.Images.Office.Chair.png".
				var resourceName = "Belrelio.Diagrams.Icons.Images." + ((ImageToolboxItem)Value).ImageName.Replace("/",".") + ".png";
				
				var s = typeof(BusinessIconsToolboxBuilder).Assembly.GetManifestResourceStream(resourceName);

				Rect outPadding = new Rect();
				// The sample size is the integer ratio of 256 to 48 dp. At a density of 2, 48 dp
				// is 96 px and 256/96 truncates to 2, so the image is decoded at half size. On
				// dense screens the ratio drops below 1, which decodes the image at full size.
				BitmapFactory.Options options = new BitmapFactory.Options() {
					InSampleSize = (int)(256.0/AndroidConvert.Dp(48))
				};
				bitmap = BitmapFactory.DecodeStream(s, outPadding, options);
				toolboxItemImageView.SetImageBitmap (bitmap);
				// The managed wrapper is disposed once the bitmap has been handed to the
				// ImageView.
				bitmap.Dispose ();
			} else
			{
				bitmap = DrawToolboxItem();
				toolboxItemImageView.SetImageBitmap (bitmap);
				bitmap.Dispose();
			}
		}

		/// <summary>
		/// Draws toolbox item
		/// </summary>
		/// <returns></returns>
		private Bitmap DrawToolboxItem()
		{
			// Only a PrototypeToolboxItem can reach this point. Any other non-image item gives a
			// null here, which fails when Prototype is read.
			var prototype = (Value as PrototypeToolboxItem).Prototype as IDrawingElement;

			if (prototype!=null)
			{
				// The bitmap is 80 dp square. The prototype is scaled so that 48 units fill 60 dp
				// and shifted by 10, leaving a margin around it.
				var bitmap = Bitmap.CreateBitmap(AndroidConvert.Dp(80),AndroidConvert.Dp(80),Bitmap.Config.Argb8888);

				using (Canvas c = new Canvas(bitmap))
				using (DrawingContext context = new DrawingContext(c))
				{
					// At a density of 2 the scale is 120/48 = 2.5. Both axes use the same factor,
					// so the element keeps its proportions.
					double scaleX = AndroidConvert.Dp(60)/48.0;
					double scaleY = AndroidConvert.Dp(60)/48.0;
					if (scaleX > scaleY)
					{
						scaleX = scaleY;
					}

					// The scale is pushed first and the translate second, and the two EndTransform
					// calls below pop them again before the context is disposed.
					context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(scaleX,scaleX)));
					context.StartTransform(AffineTransform.CreateTranslateTransform(new Vector2D(10,10)));

					DiagramProjector.Instance.Draw(prototype,context);

					context.EndTransform();
					context.EndTransform();
				}

				return bitmap;
			}

			// Reached when the prototype is not an IDrawingElement.
			throw new NotImplementedException();
		}

		/// <summary>
		/// Gets the toolbox item image view.
		/// </summary>
		/// <value>The toolbox item image view.</value>
		private ImageView toolboxItemImageView
		{
			get { return FindViewById<ImageView>(Belrelio.Diagrams.UI.Resource.Id.ToolboxItemImageView); }
		}

		/// <summary>
		/// Gets the toolbox item text view.
		/// </summary>
		/// <value>The toolbox item text view.</value>
		private TextView toolboxItemTextView
		{
			get { return FindViewById<TextView>(Belrelio.Diagrams.UI.Resource.Id.ToolboxItemTextView); }
		}

	}
}
