/*
 * Keeps a tree of Canvases in step with a drawing element tree by redrawing only elements marked
 * as changed. With IsInvalidationEnabled, root invalidation events add the elements whose visuals
 * changed to updatedElements. Update runs at once, or is posted to the dispatcher when AsyncUpdate
 * is set, and walks the canvases from RootCanvas. The XamlDrawingContext rebuilds each marked
 * element's canvas, and then the marks are cleared. AutoUpdate runs an update on each invalidation
 * and when it is switched on.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Belrelio.Drawing
{
	public class XamlSceneBuilder
	{
		private bool isInvalidationEnabled;
		private bool autoUpdate;
		private readonly XamlDrawingContext context;

		public XamlSceneBuilder(IDrawingElement rootElement)
		{
			RootCanvas = new Canvas();
			RootCanvas.Tag = rootElement;
			RootElement = rootElement;
			context = new XamlDrawingContext();
			// The root starts marked so the first update draws it.
			updatedElements.Add(rootElement, true);
		}

		public bool IsInvalidationEnabled
		{
			get
			{
				return isInvalidationEnabled;
			}
			set
			{
				if (isInvalidationEnabled != value)
				{
					isInvalidationEnabled = value;
					if (isInvalidationEnabled)
					{
						RootElement.Invalidated += RootElement_Invalidated;
					}
					else
					{
						RootElement.Invalidated -= RootElement_Invalidated;
					}
				}
			}
		}

		public bool AutoUpdate
		{
			get { return autoUpdate; }
			set
			{
				if (autoUpdate != value)
				{
					autoUpdate = value;
					if (autoUpdate)
					{
						Update();
					}
				}
			}
		}

		private void RootElement_Invalidated(object sender, InvalidateNotification e)
		{
			// Only visual invalidations are recorded, and the ContainsKey check keeps Add from
			// throwing on a repeat.
			if (e.VisualsInvalidated && !updatedElements.ContainsKey(e.Element))
			{
				updatedElements.Add(e.Element, true);
			}
			if (autoUpdate)
			{
				Update();
			}
		}

		public Canvas RootCanvas { get; private set; }

		public IDrawingElement RootElement { get; private set; }

		/// <summary>
		/// With AsyncUpdate the update is posted to the root canvas's dispatcher instead of running
		/// at once.
		/// </summary>
		public bool AsyncUpdate { get; set; }

		public void Update()
		{
			// In async mode marks build up until the posted call runs, and a later posted call
			// finds the set empty and does nothing.
			if (AsyncUpdate)
				RootCanvas.Dispatcher.BeginInvoke(new System.Action(InternalUpdate));
			else
				InternalUpdate();
		}

		private void InternalUpdate()
		{
			if (updatedElements.Count > 0)
			{
				UpdateVisuals();
				updatedElements.Clear();
			}
		}

		private void UpdateVisuals()
		{
			UpdateVisuals(RootCanvas);
		}

		/// <summary>
		/// Used as a set: every value is true and only the keys are read.
		/// </summary>
		private Dictionary<IDrawingElement, bool> updatedElements = new Dictionary<IDrawingElement, bool>();

		private void UpdateVisuals(Canvas canvas)
		{
			// Each canvas's Tag must hold its drawing element. The walk enters children only for
			// composite elements, and every child must be a Canvas or the foreach cast throws.
			var element = canvas.Tag as IDrawingElement;
			if(updatedElements.ContainsKey(element))
			{
				context.CreateElement(canvas, element, false);
			}
			if (element is ICompositeDrawingElement)
			{
				foreach (Canvas child in canvas.Children)
				{
					UpdateVisuals(child);
				}
			}
		}
	}
}
