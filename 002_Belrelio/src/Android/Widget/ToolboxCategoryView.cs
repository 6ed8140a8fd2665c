/*
 * Shows a toolbox category as a header that opens and closes a grid of its items, built from a
 * layout resource. Setting Value fills the header and, when Openned, binds an item adapter. It
 * also creates the click, item-click and long-click handlers, which are removed on detach and
 * dispose and re-added on attach. Item clicks, long-press drags and open/close changes are
 * reported through ElementSelected, DragItem and GroupOpen.
 */
namespace Android.Widget
{
	using System;

	using Android.Content;
	using Android.Util;
	using Android.Views;
	using Android.Widget;

	using Belrelio.Diagrams.UI;

	public class ToolboxCategoryView : CustomView, Belrelio.Core.IItemView<Belrelio.Drawing.ToolboxCategory>
	{
		public ToolboxCategoryView(Context context, DesignerModel designerModel)
			: base(context, null)
		{
			this.DesignerModel = designerModel;
		}

		public DesignerModel DesignerModel { get; private set; }

		/// <summary>
		/// Read only when Value is set, so set it and Openned before assigning Value.
		/// </summary>
		public bool ShowHeader { get; set; } = true;


		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.ToolboxCategoryView;
		}

		/// <summary>
		/// Keeps the open state across Value changes; the header click updates it.
		/// </summary>
		public bool Openned { get; set; }

		Belrelio.Drawing.ToolboxCategory category;
		public Belrelio.Drawing.ToolboxCategory Value
		{
			get
			{
				return category;
			}
			set
			{
				if (category != value)
				{
					// Handlers from the previous category are removed from the current child views
					// before new ones are made.
					if (category != null)
					{
						this.categoryLayout.Click -= textClick;
						this.gridView.ItemClick -= itemClick;
						this.gridView.ItemLongClick -= longClick;
					}

					category = value;
					if (category != null)
					{
						this.textView.Text = Value.Caption;
						this.textView.Visibility = ShowHeader ? ViewStates.Visible : ViewStates.Gone;
						if (Openned)
						{

							// The adapter exists only while the grid is open; closing the grid
							// drops it.
							this.gridView.Adapter = new Belrelio.Diagrams.UI.StyleListAdapter<Belrelio.Drawing.ToolboxItem, ToolboxItemView>(Value.Items, DesignerModel);
							this.gridView.Visibility = Android.Views.ViewStates.Visible;
							HideProgress();
						}
						else
						{
							this.gridView.Visibility = ViewStates.Gone;
							this.gridView.Adapter = null;

						}
						textClick = delegate
						{
							// inClick ignores a click that arrives while one is being handled, and
							// a hidden header does not toggle the grid.
							if (!inClick && ShowHeader)
							{
								inClick = true;
								if (this.gridView.Visibility == ViewStates.Gone)
								{
									this.gridView.Adapter = new Belrelio.Diagrams.UI.StyleListAdapter<Belrelio.Drawing.ToolboxItem, ToolboxItemView>(Value.Items, DesignerModel);
									this.gridView.Visibility = Android.Views.ViewStates.Visible;
									Openned = true;
								}
								else
								{
									Openned = false;
									this.gridView.Visibility = ViewStates.Gone;
									this.gridView.Adapter = null;
								}
								// Reports true when the grid was opened and false when it was
								// closed.
								GroupOpen?.Invoke(this.gridView.Visibility == ViewStates.Visible);

								inClick = false;
							}
						};
						this.categoryLayout.Click += textClick;

						itemClick = delegate (object s, AdapterView.ItemClickEventArgs a)
						{
							// a.Position indexes the category's item list directly.
							ElementSelected?.Invoke(Value.Items[a.Position], a.View);
						};
						this.gridView.ItemClick += itemClick;
						longClick = delegate (object s, AdapterView.ItemLongClickEventArgs a)
						{
							// Without a DragItem listener, the long click is left unhandled and
							// gets the default behaviour.
							if (DragItem != null)
							{
								a.Handled = true;
								DragItem((ToolboxItemView)a.View, Value.Items[a.Position]);
							}
						};
						this.gridView.ItemLongClick += longClick;
					}

					RaisePropertyChanged("Value");
				}
			}
		}

		/// <summary>
		/// Kept in fields so the same delegate instances can be removed on detach, dispose and
		/// category change.
		/// </summary>
		private EventHandler textClick;
		private EventHandler<Widget.AdapterView.ItemClickEventArgs> itemClick;
		private EventHandler<Widget.AdapterView.ItemLongClickEventArgs> longClick;

		bool inClick = false;

		public Action<Belrelio.Drawing.ToolboxItem, Android.Views.View> ElementSelected;
		public Action<bool> GroupOpen;

		public Action<ToolboxItemView, Belrelio.Drawing.ToolboxItem> DragItem;

		DesignerModel detachedDesignerModel;

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();

			// The model saved on detach comes back only if no other model was set meanwhile; the
			// saved copy is then dropped.
			if (DesignerModel == null)
				DesignerModel = detachedDesignerModel;
			detachedDesignerModel = null;
			if (textClick != null)
			{
				this.categoryLayout.Click -= textClick;
				this.categoryLayout.Click += textClick;
			}
			if (itemClick != null)
			{
				this.gridView.ItemClick -= itemClick;
				this.gridView.ItemClick += itemClick;
			}
			if (longClick != null)
			{
				this.gridView.ItemLongClick -= longClick;
				this.gridView.ItemLongClick += longClick;
			}
		}

		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();

			this.categoryLayout.Click -= textClick;
			this.gridView.ItemClick -= itemClick;
			this.gridView.ItemLongClick -= longClick;
			// The designer model is released on detach and restored when the view is attached again.
			detachedDesignerModel = DesignerModel;
			DesignerModel = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.categoryLayout.Click -= textClick;
				this.gridView.ItemClick -= itemClick;
				this.gridView.ItemLongClick -= longClick;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Child views are looked up on every access rather than cached.
		/// </summary>
		LinearLayout categoryLayout
		{
			get
			{
				return this.FindViewById<LinearLayout>(Belrelio.Diagrams.UI.Resource.Id.CategoryLayout);
			}
		}
		TextView textView
		{
			get
			{
				return this.FindViewById<TextView>(Belrelio.Diagrams.UI.Resource.Id.TextView);
			}
		}
		BGridView gridView
		{
			get
			{
				return this.FindViewById<BGridView>(Belrelio.Diagrams.UI.Resource.Id.GridView);
			}
		}
	}

}
