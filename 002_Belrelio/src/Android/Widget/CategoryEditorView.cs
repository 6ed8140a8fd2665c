/*
 * Android panel for editing toolbox categories: it makes itself the binding model, exposes the
 * designer's ToolboxModel and re-announces it when the designer model changes. It also supplies
 * converters to the layout bindings. The group converter wraps a list of toolbox categories in a
 * ToolboxSingleCategoryAdapter, and the element converter passes values through unchanged.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Diagrams.UI;

namespace Android.Widget
{
	public class CategoryEditorView : PanelBase
	{
		public CategoryEditorView(Context context, PanelControl panel, IAttributeSet attrs = null) : base(context, panel, attrs)
		{
			InitBindings();
		}

		private void InitBindings()
		{
			// Makes this view the binding source, so layout bindings resolve against its own
			// properties such as ToolboxModel.
			DataContext.Model = this;
		}


		public ToolboxModel ToolboxModel
		{
			// Null when the panel or its designer model is absent, because the null-conditional
			// chain stops at the first null.
			get { return Panel?.DesignerModel?.GetChildModel<ToolboxModel>(); }
		}

		protected override void OnDesignerModelChanged()
		{
			base.OnDesignerModelChanged();
			// ToolboxModel is computed rather than stored, so bindings refresh only when this
			// notification follows a designer model change.
			RaisePropertyChanged(nameof(ToolboxModel));
		}

		public CategoryEditorView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			InitBindings();
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.CategoryEditorView;
		}

		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		public IBindingConverter GetElementConverter()
		{
			return new ElementConverter();
		}

		public class ElementConverter : IBindingConverter
		{
			public object FromModel(object value, string action)
			{
				return value;
			}

			public object ToModel(object value, string action)
			{
				return value;
			}
		}

		public IBindingConverter GetGroupAdapter()
		{
			return new GroupConverter(DesignerModel);
		}

		public class GroupConverter : IBindingConverter
		{
			public GroupConverter(DesignerModel designerModel)
			{
				DesignerModel = designerModel;
			}

			public DesignerModel DesignerModel { get; }

			public object FromModel(object value, string action)
			{
				// The bound value must be an IList of ToolboxCategory; any other type makes the
				// cast throw InvalidCastException.
				return new ToolboxSingleCategoryAdapter((IList<Belrelio.Drawing.ToolboxCategory>) value);
			}

			public object ToModel(object value, string action)
			{
				throw new NotImplementedException();
			}
		}
	}
}
