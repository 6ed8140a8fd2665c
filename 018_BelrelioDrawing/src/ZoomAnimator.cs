/*
 * Keeps a bound element's render transform in step with a PageViewModel's origin and zoom. The
 * animator listens to the model's UpdateScrollBars event and gives the Target a
 * scale-then-translate transform group. Each event compares the model with the last applied
 * values. It then writes them directly or, with EnableAnimation set, runs a storyboard toward
 * them, queuing another run if they change mid-animation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Zoom animation for drawing views supplied through the property ViewModel.
	///
	/// Set the ViewModel with Binding.
	/// Set the Target with Binding.
	/// </summary>
	public class ZoomAnimator : DependencyObject
	{

		/// <summary>
		/// ViewModel accepts any object so it can be bound freely. Only a PageViewModel
		/// is actually followed.
		/// </summary>
		public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(object),
			typeof(ZoomAnimator), new PropertyMetadata(null, OnViewModelChanged));

		public object ViewModel
		{
			get { return GetValue(ViewModelProperty); }
			set { SetValue(ViewModelProperty, value); }
		}
		private static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as ZoomAnimator).OnViewModelChanged(e.NewValue, e.OldValue);
		}
		/// <summary>
		/// Any value that is not a PageViewModel, null included, clears DrawingViewModel and so
		/// detaches from the previous model's event.
		/// </summary>
		protected virtual void OnViewModelChanged(object newValue, object oldValue)
		{
			DrawingViewModel = newValue as PageViewModel;
		}

		PageViewModel drawingViewModel = null;
		public PageViewModel DrawingViewModel
		{
			get { return drawingViewModel; }
			// The old model is unhooked before the new one is hooked, so a replaced model no
			// longer drives this animator. The new model's values are applied at once without
			// animation.
			set
			{
				if (drawingViewModel != value)
				{
					if (drawingViewModel != null)
					{
						drawingViewModel.UpdateScrollBars -= view_UpdateScrollBars;
					}
					drawingViewModel = value;
					if (drawingViewModel != null)
					{
						drawingViewModel.UpdateScrollBars += view_UpdateScrollBars;
						UpdateTransform();
					}
				}
			}
		}

		public static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(FrameworkElement),
			typeof(ZoomAnimator), new PropertyMetadata(null, OnTargetChanged));

		public FrameworkElement Target
		{
			get { return (FrameworkElement)GetValue(TargetProperty); }
			set { SetValue(TargetProperty, value); }
		}
		private static void OnTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as ZoomAnimator).OnTargetChanged(e.NewValue as FrameworkElement, e.OldValue as FrameworkElement);
		}
		protected virtual void OnTargetChanged(FrameworkElement newValue, FrameworkElement oldValue)
		{
			// The transform starts from scale 1 at origin (0,0), so later changes are measured
			// from identity.
			ResetTransform();
			if (newValue != null)
			{
				this.transform = new TransformGroup();
				this.scaleTransform = new ScaleTransform();
				this.translateTransform = new TranslateTransform();
				// Scale comes before translate, so the origin offset is applied after scaling and
				// is not itself multiplied by the zoom.
				transform.Children.Add(scaleTransform);
				transform.Children.Add(translateTransform);
				newValue.RenderTransform = transform;
				UpdateTransform();
			}
			else
			{
				// With no transform group, UpdateScrollBars and UpdateTransform do nothing until a
				// new Target arrives.
				this.transform = null;
				return;
			}
		}

		public static readonly DependencyProperty IsAnimatedProperty = DependencyProperty.Register("IsAnimated", typeof(bool),
			typeof(ZoomAnimator), new PropertyMetadata(false));

		public bool IsAnimated
		{
			get { return (bool)GetValue(IsAnimatedProperty); }
			set { SetValue(IsAnimatedProperty, value); }
		}
		/// <summary>
		/// When this is false, which it is unless set, every change is written straight to the
		/// transforms.
		/// </summary>
		public bool EnableAnimation { get; set; }

		/// <summary>
		/// The last origin and scale applied or aimed at; these are compared with the model to skip
		/// updates that change nothing.
		/// </summary>
		Vector2D actualOrigin;
		double actualScale;
		private void ResetTransform()
		{
			actualScale = 1.0;
			actualOrigin = new Vector2D();
		}

		private void view_UpdateScrollBars(object sender, EventArgs e)
		{
			UpdateScrollBars(true);
		}
		private void UpdateScrollBars(bool useTransition)
		{
			if (DrawingViewModel != null && transform != null)
			{
				// Example: with EnableAnimation on, a zoom from 1 to 2 while idle starts a 200 ms
				// animation. A second change during it only sets invalid, and Completed then
				// animates on to the newest values.
				if (actualOrigin != DrawingViewModel.Origin || actualScale != DrawingViewModel.Zoom.Scale)
				{
					if (EnableAnimation)
					{
						if (animated)
						{
							invalid = true;
						}
						else
						{
							StartAnimation(true);
						}
					}
					else
					{
						UpdateTransform();
					}
				}
			}
		}

		Vector2D prevOrigin;
		double prevScale;
		bool animated = false;
		/// <summary>
		/// invalid records that the model changed while a storyboard was running.
		/// </summary>
		bool invalid = false;
		TransformGroup transform;
		ScaleTransform scaleTransform;
		TranslateTransform translateTransform;
		/// <summary>
		/// Snaps to the model's values: any running storyboard is stopped and dropped first, then
		/// the model's scale goes to both axes and its origin to the X and Y offsets.
		/// </summary>
		private void UpdateTransform()
		{
			if (DrawingViewModel != null && transform != null)
			{
				this.animated = false;
				this.IsAnimated = false;
                if (storyboard != null)
                {
                    this.storyboard.Stop();
                    storyboard = null;
                }
					prevOrigin = actualOrigin;
					prevScale = actualScale;
					actualScale = DrawingViewModel.Zoom.Scale;
					actualOrigin = drawingViewModel.Origin;

					translateTransform.X = actualOrigin.X;
					translateTransform.Y = actualOrigin.Y;
					scaleTransform.ScaleX = actualScale;
					scaleTransform.ScaleY = actualScale;
			}
		}

		Storyboard storyboard;

		/// <summary>
		/// Runs from the last aimed-at values, so a restart from Completed begins where the
		/// previous run ended.
		/// </summary>
		private void StartAnimation(bool useTransition)
		{
			prevOrigin = actualOrigin;
			prevScale = actualScale;
			actualScale = DrawingViewModel.Zoom.Scale;
			actualOrigin = drawingViewModel.Origin;

			storyboard = new Storyboard();

			// Without a transition, the 1 ms duration is nearly an immediate jump.
			var d = new Duration(TimeSpan.FromMilliseconds(1));
			if (useTransition)
			{
				var transitionDurationMilliseconds = 200;
				d = new Duration(TimeSpan.FromMilliseconds(transitionDurationMilliseconds));
			}
			CreateDoubleTimeline(d, translateTransform, storyboard, prevOrigin.X, actualOrigin.X, "X");
			CreateDoubleTimeline(d, translateTransform, storyboard, prevOrigin.Y, actualOrigin.Y, "Y");
			CreateDoubleTimeline(d, scaleTransform, storyboard, prevScale, actualScale, "ScaleY");
			CreateDoubleTimeline(d, scaleTransform, storyboard, prevScale, actualScale, "ScaleX");
			// A queued change starts another run; otherwise UpdateTransform writes the final
			// values directly and discards the storyboard.
			storyboard.Completed += (object sender, EventArgs e) =>
			{
				this.animated = false;
				this.IsAnimated = false;
				if (invalid)
				{
					StartAnimation(useTransition);
				}
				else
				{
					UpdateTransform();
				}
			};
			// The flags are set before Begin so that updates arriving during the run are queued
			// instead of starting a second storyboard.
			invalid = false;
			animated = true;
			IsAnimated = true;
			storyboard.Begin();
		}

		/// <summary>
		/// Adds one cubic ease-out animation of the named property to the storyboard; the callers
		/// share one duration so X, Y and both scales finish together.
		/// </summary>
		private static void CreateDoubleTimeline(Duration duration, DependencyObject transform, Storyboard storyboard, double from, double to, string property)
		{
			var animationX = new DoubleAnimation();
			animationX.From = from;
			animationX.To = to;
			animationX.Duration = duration;
			animationX.EasingFunction = new CubicEase() { EasingMode = EasingMode.EaseOut };
			Storyboard.SetTarget(animationX, transform);

			Storyboard.SetTargetProperty(animationX, new PropertyPath(property));
			storyboard.Children.Add(animationX);
		}

	}
}
