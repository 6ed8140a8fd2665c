/*
 * Panel for the flow-chart structure of the current document. A binding keeps its DocumentModel
 * equal to DesignerModel.DocumentModel. Each change also announces FlowChartModel, which is looked
 * up from the document rather than stored. The panel hands the layout converters that turn lists
 * of BindItem values into text list adapters, plus visibility converters. ProcessLayout runs
 * automatic layout on the flow chart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Android.Widget
{
	public class StructureView : PanelBase
	{
		DocumentModel documentModel;

		public StructureView(Context context, PanelControl panel, IAttributeSet attrs = null) : base(context, panel, attrs)
		{
			// Binds this view's DocumentModel to the path DesignerModel.DocumentModel, so the
			// setter below follows document changes.
			DataContext.AddBinding(this, "DocumentModel", "DesignerModel.DocumentModel");
		}

		public FlowChartModel FlowChartModel
		{
			get
			{
				if (DesignerModel != null && DesignerModel.DocumentModel != null)
				{
					// Null when there is no designer or no document; otherwise this is the
					// document's child FlowChartModel.
					return DesignerModel.DocumentModel.GetChildModel<FlowChartModel>();
				}
				return null;
			}
		}

		public StructureView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.StructureView;
		}

		public void ProcessLayout()
		{
			// Requires a designer model and a document, because FlowChartModel is null without
			// them.
			FlowChartModel.AutoLayout();
		}

		public IBindingConverter GetListAdapter()
		{
			return new BindItemListConverter();
		}

		public IBindingConverter GetDirectionListAdapter()
		{
			return new BindItemListConverter<FlowLayoutDirection>();
		}
		public IBindingConverter GetApplyModeListAdapter()
		{
			return new BindItemListConverter<bool>();
		}

		public class BindItemListConverter : IBindingConverter
		{
			public object FromModel(object value, string action)
			{
				// Shows each item by its DisplayName at 15 dp text size; the bound value must be
				// an IList of BindItem<int>.
				return new ListAdapter<BindItem<int>>((IList<BindItem<int>>)value, (o) => o.DisplayName) { TextSize = AndroidConvert.Dp(15) };
			}

			public object ToModel(object value, string action)
			{
				throw new NotImplementedException();
			}
		}

		public class BindItemListConverter<T> : IBindingConverter
		{
			public object FromModel(object value, string action)
			{
				// Generic form used for the FlowLayoutDirection and bool option lists.
				return new ListAdapter<BindItem<T>>((IList<BindItem<T>>)value, (o) => o.DisplayName) { TextSize = AndroidConvert.Dp(15) };
			}

			public object ToModel(object value, string action)
			{
				throw new NotImplementedException();
			}
		}

		BButton layoutButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.LayoutButton); }
		}

		public DocumentModel DocumentModel
		{
			get { return documentModel; }
			set
			{
				if (documentModel != value)
				{
					documentModel = value;
					RaisePropertyChanged(nameof(DocumentModel));
					// FlowChartModel is derived from the document, so it is announced together
					// with it.
					RaisePropertyChanged(nameof(FlowChartModel));
				}
			}
		}

		public IBindingConverter GetVisibleConverter()
		{
			return new VisibleConverter(false);
		}

		public IBindingConverter GetNotVisibleConverter()
		{
			return new VisibleConverter(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Clearing the document raises both notifications, so bindings drop the flow chart
				// as well.
				DocumentModel = null;
			}
			base.Dispose(disposing);
		}
	}
}
