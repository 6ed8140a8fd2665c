/*
 * Panel that holds the selected FillPattern for its layout bindings and exposes the current
 * LocalizationService as LS. Setting SelectedFill to a different value raises a change
 * notification, and equal values are ignored.
 */
using Android.Content;
using Android.Util;
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;

namespace Android.Widget
{
	public class FillPickerView : PanelBase
	{
		FillPattern selectedFill;

		public FillPickerView(Context context, PanelControl panel, IAttributeSet attrs = null) : base(context, panel, attrs)
		{
		}

		/// <summary>
		/// Reads LocalizationService.Current on every access instead of caching it.
		/// </summary>
		public LocalizationService LS => LocalizationService.Current;

		public FillPickerView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.FillPickerView;
		}

		public FillPattern SelectedFill
		{
			get { return selectedFill; }
			set
			{
				if (selectedFill != value)
				{
					selectedFill = value;
					RaisePropertyChanged(nameof(SelectedFill));
				}
			}
		}
	}
}
