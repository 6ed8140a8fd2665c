/*
 * Abstract contract for an interactive drawing tool, with one method per mouse, keyboard, text,
 * wheel and gesture event plus overlay drawing, and shared access to the view service and
 * hit-testing helpers. Setting IsActive to true makes this the view service's current tool. The
 * stored flag and its change notification change only through SwitchOn and SwitchOff.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Drawing
{
	public abstract class Tool:ViewModel
	{
		public const double MinMove=7;

		public Tool(IContainer container):base(container)
		{
			ViewService=container.Resolve<IViewService>();
		}

		public abstract void MouseDown(MouseData data);
		public abstract void MouseUp(MouseData data);
		public abstract void MouseMove(MouseData data);
		public abstract void MouseCancel(MouseData data);
		public abstract void MouseRightButtonDown(MouseData data);
		public abstract void MouseRightButtonUp(MouseData data);
		public abstract void DoubleClick(MouseData data);
		public abstract void Holding(MouseData data);
		public abstract void KeyDown(KeyboardData data);
		public abstract void KeyUp(KeyboardData data);
		public abstract void TextInput(string text);
		public abstract void MouseWheel(MouseData data);
		public abstract void StartGesture(GestureType gestureType);
		public abstract void GestureDelta(GestureData data);
		public abstract void EndGesture();
		public abstract void ShowEditor();
		public abstract void DrawOverlay(IDrawingContext context);

		public IViewService ViewService{get;private set;}
		/// <summary>
		/// Read through the view service on every access rather than cached.
		/// </summary>
		public DrawingViewModel ViewModel{get{return ViewService.ViewModel;}}

		public virtual void SwitchOn()
		{
			SetIsActiveInternal(true);
		}

		public virtual void SwitchOff()
		{
			SetIsActiveInternal(false);
		}

		private bool isActive;

		public bool IsActive
		{
			get{return isActive;}
			set
			{
				// Assigning false has no effect; deactivation goes through SwitchOff.
				if(value)
				{
					ViewService.Tool=this;
				}
			}
		}

		private void SetIsActiveInternal(bool value)
		{
			if(isActive!=value)
			{
				isActive=value;
				RaisePropertyChanged("IsActive");
			}
		}

		public virtual CursorInfo Cursor{get{return CursorInfo.Arrow;}}		

		protected IDrawingElement HitTestInternal(Vector2D point, double radius=4)
		{
			IDrawingElement el=ViewModel.HitTest(point,radius);

			// Hitting the root counts as hitting nothing.
			if(el is IRootDrawingElement)
				return null;
			else
				return el;
		}	

		public IDrawingElement HitTest(Vector2D point, double radius=6)
		{
			IDrawingElement el=HitTestInternal(point,radius);

			if(el!=null)
			{
				// Climbs while the parent is inseparable, so a child of an inseparable group
				// nested in another inseparable group resolves to the outer group.
				while(true)
				{
					var current_parent=el.Parent;

					if(current_parent!=null&&current_parent.Inseparable)
					{
						el=el.Parent;					
					}
					else
						break;

				}
			}
			return el;
		}

		protected internal IEnumerable<IDrawingElement> GetElementsOnSurface(bool internalObjects)
		{
			ICompositeDrawingElement root=ViewModel.GetRootElement();

			// True returns the leaves of the whole tree; false returns only the root's direct
			// children.
			if(internalObjects)
				return DrawingTreeUtilities.GetLeafsInTree(root.Elements);
			else
				return root.Elements;
		}
	}
}
