/*
 * Inflates a subclass-supplied layout plus a shared progress overlay into this frame and keeps the
 * overlay's progress bar visible while ShowProgress calls outnumber HideProgress calls.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Java.Lang;
using System.Threading;

namespace Android.Widget
{
	public abstract class CustomView : BFrameLayout
	{
		/// <summary>
		/// Count of ShowProgress calls not yet matched by HideProgress.
		/// </summary>
		int progressCount = 0;

		public CustomView(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			InflateLayout();
		}

		public CustomView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			InflateLayout();
		}

		protected virtual void InflateLayout()
		{
			View.Inflate(Context, GetLayoutResourceId(), this);
			// Inflated second, so the progress overlay is drawn above the subclass content.
			View.Inflate(Context, Belrelio.Core.Resource.Layout.Progress, this);
		}

		public abstract int GetLayoutResourceId();

		public void ShowProgress()
		{
			// Only the first of nested calls changes visibility: show, show, hide leaves the bar
			// visible.
			if (progressCount == 0)
			{
				FindViewById<ProgressBar>(Belrelio.Core.Resource.Id.ProgressBar).Visibility = ViewStates.Visible;
			}
			progressCount++;
		}

		public void HideProgress()
		{
			progressCount--;
			if (progressCount == 0)
			{
				if (Java.Lang.Thread.CurrentThread() == Looper.MainLooper.Thread)
					FindViewById<ProgressBar>(Belrelio.Core.Resource.Id.ProgressBar).Visibility = ViewStates.Gone;
				else
				{
					// Off the main thread, the hide is posted to the main looper, and the handler
					// disposes itself after running.
					Handler h = new Handler(Looper.MainLooper);
					h.Post(() =>
						{
							FindViewById<ProgressBar>(Belrelio.Core.Resource.Id.ProgressBar).Visibility = ViewStates.Gone;
							h.Dispose();
						});
				}
			}
		}
	}
}
