/*
 * Common behaviour for selection tools. A left press hit-tests the point and picks a candidate
 * element, then decides from the modifiers and the current selection how a click would change the
 * selection. It then chooses an operation: eraser, pan, path or lasso selection, or a subclass
 * move. When that operation ends without movement, OnEndOperation applies the pending selection
 * change, while a long hold swaps in a lasso and suppresses the change. Keys move the selection,
 * select the parent or next sibling, delete, or open the editor, and subclasses supply the moving.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Drawing
{
	public abstract class SelectToolCore:BasicTool
	{
		public SelectToolCore(IContainer container):base(container)
		{
			this.SelectionService = container.Resolve<SelectionService>();
			this.ClipboardService = container.Resolve<ClipboardService>();
			this.ChangeTracker = container.Resolve<ChangeTracker>();
		}

		public SelectionService SelectionService{get;}

		public ClipboardService ClipboardService{get;}

		public ChangeTracker ChangeTracker{get;}

		private bool selectMany=false;
		public bool SelectMany
		{
			get { return selectMany; }
			set { 
				if(selectMany!=value)
				{
					selectMany=value;
					RaisePropertyChanged("SelectMany");
				}
			}
		}

		private bool selectByLasso=false;
		public bool SelectByLasso
		{
			get { return selectByLasso; }
			set { 
				if(selectByLasso!=value)
				{
					selectByLasso=value;
					RaisePropertyChanged("SelectByLasso");
					// The two modes exclude each other; clearing the other one does not recurse
					// back, because its setter only acts on true.
					if(value)
					{
						SelectByPath=false;
					}
				}
			}
		}

		private bool selectByPath=false;
		public bool SelectByPath
		{
			get { return selectByPath; }
			set { 
				if(selectByPath!=value)
				{
					selectByPath=value;
					RaisePropertyChanged("SelectByPath");
					if(value)
					{
						SelectByLasso=false;
					}
				}
			}
		}

		protected override Handle GetOperationHandle(MouseData data)
		{
			Handle operation=null;
			List<IDrawingElement> toSelectCandidates=ViewModel.HitTest(ViewModel.ToModel(data.Position)).OutwardAll().ToList();

			// Kept for OnEndOperation, which applies the selection only after release.
			this.toSelect = FindElementToSelect(toSelectCandidates,false);			

			// The else-if condition parses as (Ctrl and candidate unselected) or no candidate
			// selected; for example, a plain click on an unselected element gives Select, and a
			// plain click where a hit element is already selected gives AlreadySelected.
			if(data.ShiftPressed||SelectMany)
			{
				toSelectAction=SelectAction.SelectByXor;
			}
			else if(data.CtrlPressed&&(!this.SelectionService.Selection.Contains(toSelect))
				||!ContainsInSelectionAny(toSelectCandidates))
			{
				toSelectAction=SelectAction.Select;
			}
			else
			{
				toSelectAction=SelectAction.AlreadySelected;
			}

			// A plain click on an unselected shape gives Select, so regularAction is false and
			// moveSelection true, which lets a special handle take precedence before the move; a
			// click on empty space makes both false and ends in a lasso.
			bool moveSelection=toSelect!=null&&(toSelectAction==SelectAction.Select
				||(toSelectAction==SelectAction.SelectByXor&&!this.SelectionService.Selection.Contains(toSelect)));
			bool regularAction=toSelect!=null&&toSelectAction!=SelectAction.Select;

			// Tested in order: eraser input, held space, path mode, Alt or lasso mode, then the
			// move, special or lasso choices.
			if(data.IsEraser)
			{
				operation=new EraserOperation(Container);
			}
			else if(IsSpacePressed())
			{
				operation=new PanOperation(Container);
			}
			else if(SelectByPath)
			{
				operation=new SelectPathOperation(Container,this.SelectMany);
			}
			else if(data.AltPressed||SelectByLasso)
			{
				operation=new SelectLassoOperation(Container,SelectMany,false,false,false);
			}
			else if(regularAction)
			{
				// Shift constrains the move axes and Ctrl is passed as createCopy.
				operation=GetMoveSelectionOperationHandle(data.CtrlPressed,toSelectAction,toSelect,data.ShiftPressed?MoveAsix.VerticalHorizontal:MoveAsix.Free);
			}
			else
			{
				var special=GetSpecialOperationHandle(data);
				
				if(special!=null)
				{
					operation=special;
				}
				else if(moveSelection)
				{	
					operation=GetMoveSelectionOperationHandle(data.CtrlPressed,toSelectAction,toSelect,data.ShiftPressed? MoveAsix.VerticalHorizontal:MoveAsix.Free);
				}				
				else
				{
					operation=new SelectLassoOperation(Container,SelectMany,false,false,false);			
				}				
			}
			return operation;
		}

		private IDrawingElement FindElementToSelect(List<IDrawingElement> elements, bool selectInternal)
		{
			if(elements.Count==0)
				return null;

			if(elements.Count==1)
				return elements[0];

			// With nothing selected, or a selection that is not of drawing elements, the last
			// candidate is used, or the first when selectInternal is true.
			if(this.SelectionService.IsEmpty||!this.SelectionService.IsAssignable(typeof(IDrawingElement)))
				return elements[selectInternal? 0: elements.Count-1];
			
			var selectedElements=this.SelectionService.Selection.OfType<IDrawingElement>().ToList();
			
			// Prefers the first candidate that shares a parent with any selected element, so a
			// click stays at the nesting level of the current selection.
			for(int i=0;i<elements.Count;i++)
			{
				var element=elements[i];

				foreach(var selEl in selectedElements)
				{
					if(selEl.Parent==element.Parent)
						return element;
				}
			}

			return elements[selectInternal? 0: elements.Count-1];
		}

		protected virtual Handle GetSpecialOperationHandle(MouseData data)
		{
			return null;
		}

		protected override void OnRightClick(MouseData data)
		{
			var hits=ViewModel.HitTest(ViewModel.ToModel(data.Position)).OutwardAll().ToList();

			// The context menu opens in every case: an unselected hit replaces the selection with
			// the last hit, an already selected hit keeps the selection, and empty space clears
			// it.
			if(hits.Count>0)
			{
				if(!ContainsInSelectionAny(hits))
				{
					this.SelectionService.Select(hits[hits.Count-1],SelectionMode.Replace);
				}
			}
			else
			{
				this.SelectionService.Clear();
			}
			ShowContextMenu(data);
		}

		private bool ContainsInSelectionAny(IEnumerable<IDrawingElement> elements)
		{
			return elements.Any(el=>this.SelectionService.Selection.Contains(el));
		}

		protected override void OnEndOperation(MouseData data)
		{
			// Only a click that did not move, did not hit an adorner and did not come from a hold
			// changes the selection; Handle is non-null here because base MouseUp calls this
			// before clearing it.
			if(!this.Handle.IsMoved&&!(this.Handle is Adorner)&&!showHolding)
			{
				if(toSelect==null)
				{
					this.SelectionService.Clear();
				}				
				else
				{
					switch(toSelectAction)
					{					
						case SelectAction.Select:
							this.SelectionService.Select(toSelect,SelectionMode.Replace);
							break;
						case SelectAction.SelectByXor:
							this.SelectionService.Select(toSelect,SelectionMode.Xor);
							break;
						case SelectAction.AlreadySelected:

							// Clicking one member of a multi-selection narrows the selection to
							// it, while clicking the sole selected element runs DefaultAction.
							if(this.SelectionService.Selection.Count>1)
							{
								this.SelectionService.Select(toSelect,SelectionMode.Replace);									
							}
							else
							{					
								DefaultAction(data);
							}
							break;						
					}
				}
			}
		}

		private IDrawingElement toSelect;
		private SelectAction toSelectAction;

		private bool holdingExecuted;
		/// <summary>
		/// Set when a hold swaps in a lasso; it blocks the selection change in OnEndOperation until
		/// MouseUp clears it after the base handling.
		/// </summary>
		private bool showHolding;

		public override void Holding(MouseData data)
		{
			// Adorner drags are left alone. This override does not call the base, so the base
			// holding flag stays false and base MouseUp never opens a context menu here.
			if(this.Handle!=null&&!(this.Handle is Adorner))
			{
				if(this.Handle!=null)
				{
					this.Handle.PointerCancel(data);							
				}
				
				this.Handle=new SelectLassoOperation(Container,SelectMany,true,false,false);
				this.Handle.PointerDown(data);
				showHolding=true;
			}
		}

		public override void MouseUp(MouseData data)
		{
			base.MouseUp(data);
			showHolding=false;						
		}

		public override void KeyDown(KeyboardData data)
		{
			// Arrow-key step is 10 by default, 1 with Shift and 20 with Ctrl; Shift wins when both
			// are held.
			double offset=10;
	
			if(data.ShiftPressed)
				offset=1;
			else if(data.CtrlPressed)
				offset=20;
			
			double xD=0,yD=0;
					
			switch(data.Key)
			{
				case Key.Up:
					yD=-offset;
					data.Handled=true;
					break;
				case Key.Down:
					yD=offset;
					data.Handled=true;
					break;
				case Key.Left:
					xD=-offset;
					data.Handled=true;
					break;
				case Key.Right:
					xD=offset;
					data.Handled=true;
					break;
				case Key.Escape:
					SelectParent();
					data.Handled=true;
					break;
				case Key.F2:
					this.ShowEditor(null);
					data.Handled=true;
					break;
				case Key.Delete:
					Delete();
					data.Handled=true;
					break;
				case Key.Tab:
					SelectNextShape();
					data.Handled=true;
					break;
			}
			
			// Arrow keys mark the event handled even when the selection is empty and nothing
			// moves.
			if(xD!=0||yD!=0)
			{
				if(!this.SelectionService.IsEmpty)
				{
					MoveSelection(new Vector2D(xD,yD));
				}
			}
		}

		private void Delete()
		{
			if(ClipboardService.CanDelete())
			{
				ClipboardService.Delete();
			}
		}

		protected abstract Handle GetMoveSelectionOperationHandle(bool createCopy, SelectAction toSelectAction, IDrawingElement toSelect, MoveAsix moveAsix);
		protected abstract void MoveSelection(Vector2D delta);

		public override void TextInput(string text)
		{
			// Only text starting with a letter or digit opens the editor, seeded with that text;
			// empty input is ignored.
			if(text.Length>0&&char.IsLetterOrDigit(text[0]))
			{
				ShowEditor(text);
			}
		}

		private void SelectParent()
		{
			if(!SelectionService.IsEmpty)
			{
				var el=SelectionService.PrimarySelection as IDrawingElement;
				// A selected child of a group selects the group; anything else clears the
				// selection.
				if(el!=null&&el.Parent is IGroup)
				{
					SelectionService.Select(el.Parent,SelectionMode.Replace);
				}
				else
				{
					SelectionService.Clear();
				}
			}
		}

		public override void ShowEditor()
		{
			var el=SelectionService.PrimarySelection as IDrawingElement;
			if(el!=null)
			{
				ShowEditor(el,null);
			}
		}

		private void ShowEditor(string startText)
		{
			var el=SelectionService.PrimarySelection as IDrawingElement;
			if(el!=null)
			{
				ShowEditor(el,startText);
			}
		}

		protected void ShowEditor(IDrawingElement element, string startText)
		{
			Container.Resolve<IDesignTimeBehaviour>(element).ShowEditor(startText);
		}

		protected virtual void DefaultAction(MouseData data)
		{
			// Cycles through the stack under the pointer by taking the entry after toSelect in the
			// reversed hits, clamped to the last. With reversed hits [A,B,C], toSelect B gives C,
			// toSelect C stays C, and a toSelect not in the list gives A.
			var hits=ViewModel.HitTest(ViewModel.ToModel(data.Position)).OutwardAll().Reverse().ToList();

			if(hits.Count==0)
				return;

			int index=toSelect==null? 0: hits.IndexOf(toSelect)+1;

			var sel=hits[Math.Min(index,hits.Count-1)];
			if(sel!=null)
			{
				// A new target becomes the only selection; clicking again on the sole selected
				// element opens its editor.
				if(!SelectionService.Selection.Contains(sel)||SelectionService.Selection.Count!=1)
				{
					this.SelectionService.Select(sel,SelectionMode.Replace);
				}
				else
				{
					this.ShowEditor(sel,null);
				}
			}
		}

		private void SelectNextShape()
		{
			var element=SelectionService.PrimarySelection as IDrawingElement;
			if(element!=null)
			{
				var parent=element.Parent;
				// Tab wraps around: with three siblings and the element at index 2, (2+1)%3
				// selects index 0. An element without siblings is left alone.
				if(parent.Elements.Count>1)
				{
					var index=parent.Elements.IndexOf(element)+1;
					var newSel=parent.Elements[index%parent.Elements.Count];
					SelectionService.Select(newSel,SelectionMode.Replace);
				}
			}
		}

		public override void DrawOverlay(IDrawingContext context)
		{
			base.DrawOverlay(context);
		}
	}
}
