/*
 * Captures a camera photo and returns its bytes to async callers through a chain of two
 * activities. CaptureImage puts a fresh TaskCompletionSource in a static field, starts the outer
 * activity as a new task from the application context, and awaits that task. The outer activity
 * starts the inner one with request code 111. The inner one asks the camera to write a JPEG to a
 * fixed temp.jpg under the public Pictures folder, using request code 1. Both fields are static,
 * so they hold the state of the one capture in flight.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Object = Java.Lang.Object;
using Android;
using Android.Content.PM;
using System.Threading.Tasks;
using System.IO;
using Android.Hardware;
using Android.Media;

namespace Belrelio.Diagrams.UI
{
	[Activity (Label = "CaptureImage")]			
	public class CaptureImageActivity1 : Activity
	{
		static string fName;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			fName = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath,"temp.jpg");
			Intent intent = new Intent("android.media.action.IMAGE_CAPTURE");
			intent.PutExtra(Android.Provider.MediaStore.ExtraOutput,Android.Net.Uri.FromFile(new Java.IO.File(fName)));
			StartActivityForResult(intent,1);
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			if (requestCode == 1)
			{
				Intent resultIntent = new Intent();
				if (resultCode == Result.Ok)
				{
					// Bytes are attached only on Ok; after a cancel the result has no "Image"
					// extra, so the outer activity completes the task with null.
					resultIntent.PutExtra("Image", File.ReadAllBytes(fName)); 
				}
				SetResult (resultCode,resultIntent);
			}
			// Finish runs whatever the request code, so the inner activity always closes once the
			// camera returns.
			Finish ();
		}
	}
	[Activity (Label = "CaptureImage")]			
	public class CaptureImageActivity : Activity
	{
		static TaskCompletionSource<byte[]> resultImage;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			StartActivityForResult (typeof(CaptureImageActivity1),111);
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			if (requestCode == 111) {
				resultImage.SetResult (data?.Extras?.GetByteArray ("Image"));
			}
			Finish ();
		}

		public async static Task<byte[]> CaptureImage()
		{
			resultImage = new TaskCompletionSource<byte[]> ();
			Intent intent = new Intent(Android.App.Application.Context, typeof(CaptureImageActivity));
			intent.AddFlags (ActivityFlags.NewTask);
			Android.App.Application.Context.ApplicationContext.StartActivity (intent);

			return await resultImage.Task;
		}
	}
}
