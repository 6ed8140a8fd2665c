/*
 * Outer view of the side panel. Its layout, chosen by GetLayoutResourceId, holds the Panel frame,
 * FrameHolder, title and page buttons that PanelControl drives. As an Animator listener it acts
 * only when an animation ends.
 */
using Android.Animation;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belrelio;
using System;

namespace Android.Widget
{
	public class PanelView : ControlCustomView, Animator.IAnimatorListener
	{
		public PanelView(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
		}

		public PanelView(IntPtr j, JniHandleOwnership t) : base(j, t)
		{
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.PanelView;
		}

		public void OnAnimationCancel(Animator animation)
		{

		}

		/// <summary>
		/// Hides the view only if it is still Visible and then unregisters itself, so one
		/// registration hides it at most once.
		/// </summary>
		public void OnAnimationEnd(Animator animation)
		{
			if (Visibility == ViewStates.Visible)
			{
				Visibility = ViewStates.Gone;
				animation.RemoveListener(this);
			}
		}

		public void OnAnimationRepeat(Animator animation)
		{

		}

		public void OnAnimationStart(Animator animation)
		{

		}

		/// <summary>
		/// Reads and writes stylePickerButton's visibility directly, with no backing field or
		/// change notification; each access looks the button up again.
		/// </summary>
		public ViewStates ShowStyleButton
		{
			get { return stylePickerButton.Visibility; }
			set
			{
				if (stylePickerButton.Visibility != value)
				{
					stylePickerButton.Visibility = value;
				}
			}
		}

		#region Параметры лайота
		/// <summary>
		/// These accessors look up their view on every read and return null when the view tree
		/// lacks the id.
		/// </summary>
		private BFrameLayout panel
		{
			get { return FindViewById<BFrameLayout>(Belrelio.Diagrams.UI.Resource.Id.Panel); }
		}
		private BButton hidePanelButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.HidePanelButton); }
		}
		private BButton arrangeButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ArrangeButton); }
		}
		private BButton objectPropButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ObjectPropButton); }
		}
		private BButton pagePropButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.PagePropButton); }
		}
		private BButton stencilsButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.StencilsButton); }
		}
		private BButton stylePickerButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.StylePickerButton); }
		}
		private BButton documentTreeButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.DocumentTreeButton); }
		}
		private BButton structureButton
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.StructureButton); }
		}
		private BButton elementNotes
		{
			get { return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ElementNotes); }
		}
		private BTextView titleTextView
		{
			get { return FindViewById<BTextView>(Belrelio.Diagrams.UI.Resource.Id.TitleTextView); }
		}
		private FrameLayout frameHolder
		{
			get
			{
				return FindViewById<FrameLayout>(Belrelio.Diagrams.UI.Resource.Id.FrameHolder);
			}
		}
		#endregion
	}
}
