/*
 * Base behaviour for pointer-driven drawing tools. Each left press picks one active Handle: an
 * adorner under the pointer comes first, and otherwise the subclass's GetOperationHandle supplies
 * it. Move, up and cancel events go to that handle, and it is cleared when the press ends. The
 * mouse wheel pans or zooms the view only while no handle is active, and touch gestures do the
 * same through a GestureOperation created in StartGesture and dropped in EndGesture. DrawOverlay
 * layers the gesture overlay, the adorners and the active handle's overlay.
 */
using System;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Drawing
{
	public abstract class BasicTool: Tool
	{
		public BasicTool(IContainer container):base(container)
		{
		}

		/// <summary>
		/// One dashed dark-gray pen of width 1.0, shared by every tool instance because it is
		/// static.
		/// </summary>
		protected static Pen selectFramePen = new Pen(new SolidFill(Color.DarkGray), 1.0,
			LinePattern.Dash);

		/// <summary>
		/// The operation receiving pointer events, null between presses; most handlers test it to
		/// know whether an operation is in progress.
		/// </summary>
		protected Handle Handle{get;set;}

		/// <summary>
		/// The base returns no adorners, so adorner hit-testing, moving and drawing are skipped
		/// unless a subclass overrides this.
		/// </summary>
		protected virtual Adorner AdornerGroup {get{return null;}}

		/// <summary>
		/// Set by Holding and reset on each press and release; MouseUp reads it to decide whether
		/// to open the context menu.
		/// </summary>
		private bool holding;
		private Vector2D position;

		public override void MouseDown(MouseData data)
		{
			holding=false;
			// A press arriving while a handle is still active does not replace it; the running
			// operation continues.
			if(Handle==null)
			{
				if(AdornerGroup!=null&&AdornerGroup.HitTest(data.Position))
				{
					Handle=AdornerGroup;
				}
				else
				{
					Handle=GetOperationHandle(data);
				}
				if(Handle!=null)
				{
					Handle.PointerDown(data);
				}
			}
			position=data.Position;
		}

		protected virtual Handle GetOperationHandle(MouseData data)
		{
			return null;
		}

		public override void MouseUp(MouseData data)
		{
			// Computed before the handle is released and cleared, since IsMoved cannot be read
			// afterwards; only a hold that did not become a drag opens the context menu.
			bool holdingFlag=holding&&(Handle==null||!Handle.IsMoved);

			if(Handle!=null)
			{
				// PointerUp runs before OnEndOperation so the subclass sees the finished
				// operation, and Handle is still set while OnEndOperation runs.
				Handle.PointerUp(data);
				OnEndOperation(data);
				Handle=null;
			}
			holding=false;
			if(holdingFlag)
			{
				ShowContextMenu(data);
			}
		}

		protected virtual void OnEndOperation(MouseData data)
		{

		}

		private GestureOperation gestureBehaviour;

		public override void MouseCancel(MouseData data)
		{
			if(Handle!=null)
			{	
				Handle.PointerCancel(data);
				Handle=null;
			}
		}

		public override void MouseMove(MouseData data)
		{
			if(Handle!=null)
			{	
				Handle.PointerMove(data);
			}
			else
			{
				if(AdornerGroup!=null)
					AdornerGroup.PointerMove(data);
			}
		}

		public override void MouseRightButtonDown(MouseData data)
		{
		}

		public override void MouseRightButtonUp(MouseData data)
		{
			// A right click counts only if no drag moved the active handle.
			if(Handle==null||!Handle.IsMoved)
			{
				OnRightClick(data);
			}
			if(Handle!=null)
			{
				Handle.PointerUp(data);
				Handle=null;
			}
		}

		protected virtual void OnRightClick(MouseData data)
		{

		}

		public override void Holding(MouseData data)
		{
			holding=true;
		}

		public override void KeyUp(KeyboardData data)
		{

		}

		public override void KeyDown(KeyboardData data)
		{
	
		}

		public override void TextInput(string text)
		{

		}

		public override void ShowEditor()
		{

		}

		protected void DrawSelectionFrame(IDrawingContext context)
		{
			var selector=Container.Resolve<SelectionBehaviourService>();

			if(selector.SelectionElement!=null&&Handle==null)
			{
				var bounds=selector.SelectionMoveBehaviour.GetLogicalBounds();
				AdornerPainter.DrawBorder(context,ViewModel,bounds.GetPositiveLogicalBounds());
			}
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			if(gestureBehaviour!=null)
			{
				gestureBehaviour.DrawOverlay(context);
			}

			// Adorners are hidden while the active handle is being dragged and reappear after
			// release.
			if(AdornerGroup!=null&&(Handle==null||!Handle.IsMoved))
			{
				AdornerGroup.Draw(context);
			}

			if(Handle!=null)
			{
				Handle.DrawOverlay(context);
			}
		}

		public override void MouseWheel(MouseData data)
		{
			// Wheel input is ignored during a handle operation.
			if(Handle==null)
			{
				ViewModel.StartViewManipulation(true);
				if(data.CtrlPressed)
				{
					double max=ViewModel.MaxZoom;
					double min=ViewModel.MinZoom;
					// Zoom scales proportionally per wheel step: scale 1.0 with WheelDelta 120
					// gives 1.0*(1+0.36)=1.36, then clamped to MinZoom..MaxZoom.
					double zoom=ViewModel.Zoom.Scale*(1.0+data.WheelDelta*0.003);

					ViewModel.ChangeZoom(data.Position,Math.Min(max,Math.Max(min,zoom)));
				}
				else if(data.ShiftPressed)
				{
					// With Shift the two wheel deltas swap axes, so the vertical wheel pans
					// horizontally.
					ViewModel.PanView(new Vector2D(data.WheelDelta,data.WheelDeltaX));
				}
				else
				{
					ViewModel.PanView(new Vector2D(data.WheelDeltaX,data.WheelDelta));
				}
				ViewModel.EndViewManipulation();
			}
		}


		public override void StartGesture(GestureType type)
		{
			// Any gesture type other than Pan gets a zoom operation.
			if(type==GestureType.Pan)
				gestureBehaviour=new PanGestureOperation(Container);
			else
				gestureBehaviour=new ZoomGestureOperation(Container);
			
			gestureBehaviour.StartGesture(type);
		}

		public override void GestureDelta(GestureData data)
		{
			gestureBehaviour.GestureDelta(data);
		}

		public override void EndGesture()
		{
			gestureBehaviour.EndGesture();
			gestureBehaviour=null;
		}

		protected virtual void ShowContextMenu(MouseData data)
		{
			var executor=Container.Resolve<ISmartTagExecutor>();

			// The base offers an empty tag list; subclasses override to supply items.
			var tags=new System.Collections.Generic.List<SmartTagItem>();

			executor.ShowSmartTagsPopup(tags,data.Position);
		}

		public override void DoubleClick (MouseData data)
		{
		}

		protected bool IsSpacePressed()
		{
			// Without a registered keyboard state provider, space is reported as released.
			var keyboardService = Container.ResolveOptional<IKeyboardStateProvider>();
			if(keyboardService==null)
				return false;
			else
				return keyboardService.IsPressed(Key.Space);
		}
	}
	
	/// <summary>
	/// Resolves the view service once; ViewModel reads the service's current view model on each
	/// access.
	/// </summary>
	public abstract class GestureOperation
	{
		public GestureOperation(IContainer container)
		{
			Container=container;
			ViewService=container.Resolve<IViewService>();
		}

		public abstract void StartGesture(GestureType gestureType);
		public abstract void GestureDelta(GestureData data);
		public abstract void EndGesture();

		public IContainer Container{ get;}
		public IViewService ViewService{get;}
		public DrawingViewModel ViewModel{get{return ViewService.ViewModel;}}

		public virtual void DrawOverlay(IDrawingContext context)
		{
		}
	}

	public class PanGestureOperation:GestureOperation
	{
		public PanGestureOperation(IContainer container):base(container)
		{

		}

		public override void StartGesture(GestureType type)
		{
			ViewModel.StartViewManipulation(false);
		}

		public override void GestureDelta(GestureData data)
		{
			// Each translation delta is applied as it arrives, between the manipulation start and
			// end calls made at gesture start and end.
			ViewModel.PanView(data.TranslationDelta);
		}

		public override void EndGesture()
		{
			ViewModel.EndViewManipulation();
		}
	}
}
