/*
 * Menu view whose actions are supplied by its owner as delegates. InsertDrawing, InsertPicture and
 * CapturePicture each run CloseAction first and then their own action. The view also holds a
 * DesignerModel for bindings and clears it on dispose.
 */
using System;
using Android.Content;
using Android.Util;
using Belrelio;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;

namespace Android.Widget
{
	public class MenuView : BCustomView
	{
		private DesignerModel designerModel;

		public MenuView(Context context, DesignerModel designerModel) : base(context, null)
		{
			DesignerModel = designerModel;
		}

		public DesignerModel DesignerModel
		{
			get { return designerModel; }
			set
			{
				if (designerModel != value)
				{
					designerModel = value;
					RaisePropertyChanged(nameof(DesignerModel));
				}
			}
		}

		public void Close()
		{
			// The delegates are invoked without a null check, so CloseAction and the matching
			// action must be assigned before any menu method is called.
			CloseAction();
		}

		public void InsertDrawing()
		{
			Close();
			InsertDrawingAction();
		}

		public void InsertPicture()
		{
			Close();
			InsertPictureAction();
		}

		public void CapturePicture()
		{
			Close();
			CapturePictureAction();
		}

		public Action InsertDrawingAction { get; set; }

		public Action InsertPictureAction { get; set; }

		public Action CapturePictureAction { get; set; }

		public Action CloseAction { get; set; }

		public MenuView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.MenuView;
		}

		public LocalizationService LS => LocalizationService.Current;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Setting the model to null raises a DesignerModel change, so bindings let go of
				// it.
				DesignerModel = null;
			}
			base.Dispose(disposing);
		}
	}
}
