/*
 * Startup activity that registers the main form once under the main action, then starts the
 * application's activity type. When it was launched with another action, it passes its intent to
 * the application afterwards.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Belrelio.Core
{
	public abstract class SplashActivity : Activity
	{
		public abstract Form CreateMainForm();
		public SplashActivity() {
		}

		public SplashActivity(IntPtr r, JniHandleOwnership t) : base(r, t)
		{

		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The model registry is static and keyed by action, so launching this activity again
			// reuses the existing main form instead of creating another.
			if (!ActivityBase.models.ContainsKey(Intent.ActionMain))
			{
				var mainForm = CreateMainForm();
				ActivityBase.AddModel(Intent.ActionMain, mainForm);
			}
			var intent = new Intent(Intent.ActionMain, null, this, BelrelioApplication.App.GetAppActivityType());
			StartActivity(intent);
			if (Intent.Action != Intent.ActionMain)
			{
				BelrelioApplication.App.RaiseExecuteAction(Intent);
			}
		}
	}
}
