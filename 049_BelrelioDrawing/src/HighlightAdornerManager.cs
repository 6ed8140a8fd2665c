/*
 * Highlighting is delayed: SetElement records a pending element and (re)starts a 700 ms
 * DispatcherTimer, created on first use. On the tick the pending element becomes CurrentElement,
 * and its highlight adorner replaces the previous one. ResetElement clears both the current and
 * pending elements immediately, while TimerStop drops the timer so the next SetElement creates a
 * new one.
 */
using System;
using System.Windows.Threading;
using Belrelio;

namespace Belrelio.Drawing
{
	///<summary>Контроллер рамок выделения</summary>
	public class HighlightAdornerManager
	{
		public IContainer Container { get; private set; }
		public AdornersService AdornersService { get; private set; }
		public IDrawingElement CurrentElement { get; private set; }

		public HighlightAdornerManager(IContainer container)
		{
			Container = container;
			AdornersService = container.Resolve<AdornersService>();
		}

		const int TimeInterval = 700;

		private IDrawingElement waitElement;
		private DispatcherTimer timer;

		public void SetElement(IDrawingElement element)
		{
			// Repeating the pending element is ignored, so continuous calls for the same element
			// do not keep pushing the delay back.
			if (element != waitElement)
			{
				if (timer != null)
				{
					if (timer.IsEnabled)
					{
						timer.Stop();
					}
				}
				else
				{
					timer = new DispatcherTimer();
					timer.Tick += TimerTick;
					timer.Interval = TimeSpan.FromMilliseconds(TimeInterval);
				}
				waitElement = element;
				timer.Start();
			}
		}

		public void ResetElement()
		{
			CurrentElement = null;
			waitElement = null;
			if (timer != null && timer.IsEnabled)
			{
				timer.Stop();
			}
			AdornersService.HideHighlightAdorners();
		}

		void TimerTick(object sender, EventArgs e)
		{
			// Returning here leaves the timer running, so the check is repeated every interval
			// until the adorner no longer belongs to CurrentElement.
			if (AdornersService.CurrentAdorner != null && 
				AdornersService.CurrentAdorner.Element == CurrentElement)
			{
				return;
			}
			timer.Stop();
			if (null != CurrentElement)
			{
				AdornersService.HideHighlightAdorners();
			}
			CurrentElement = waitElement;
			if (null !=CurrentElement)
			{
				AdornersService.ShowHighlightElementsAdorners(new[] { CurrentElement });
			}
		}

		public void TimerStop()
		{
			if (timer != null)
			{
				timer.Stop();
				timer = null;
			}
			AdornersService.HideHighlightAdorners();
		}
	}
}
