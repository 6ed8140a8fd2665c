/*
 * Turns the parent document model's Beziergon tool into commands, each paired with an IsEnabled
 * check: finishing, starting a new shape, deleting or breaking at selected points, and setting the
 * mode of selected points. Changes to the tool's IsActive property or its selected set call
 * UpdateCommands so that enabled states refresh. The point commands also re-check the tool state
 * themselves.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
	public class BeziergonModel : ChildViewModel<DocumentModel>
	{
		private readonly BeziergonTool mainTool;		

		public BeziergonModel(IContainer container, DocumentModel parentModel) : base(container, parentModel)
		{			
			mainTool = ParentModel.BeziergonTool;
			mainTool.PropertyChanged += mainTool_PropertyChanged;
			mainTool.SelectedSetChanged += mainTool_SelectedSetChanged;
		}

		private void mainTool_SelectedSetChanged(object sender, EventArgs e)
		{
			UpdateCommands();
		}

		void mainTool_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsActive")
			{
				UpdateCommands();
			}
		}

		public BeziergonTool Tool { get { return mainTool; } }

		[Command]
		public void Done()
		{
			// Hands the view back to the parent's default tool.
			ParentModel.ViewService.Tool = ParentModel.DefaultTool;
		}

		[Command]
		public void StartNewShape()
		{			
            // Selection is cleared before add-point mode starts, so no shape is selected when new
            // points begin.
            Tool.SelectionService.Clear();			
			Tool.ActivateAddPointMode();
		}

		public bool StartNewShapeIsEnabled()
		{
			Beziergon body = ParentModel.SelectionService.PrimarySelection as Beziergon;		
			// Requires an active tool and a primary selection that is a Beziergon with at least
			// one point.
			return Tool.IsActive && body != null && body.Points.Count > 0;
		}

		[Command]
		public void DeletePoints()
		{
			if (Tool.IsActive && Tool.SelectedPointsCount() > 0)
			{
				Tool.DeleteSelectedPoints();
			}
		}

		public bool DeletePointsIsEnabled()
		{
			Beziergon body = ParentModel.SelectionService.PrimarySelection as Beziergon;

			// At least two points must remain. Example: a shape with 5 points and 3 selected
			// leaves 2, so the command is enabled; with 4 selected only 1 would remain, so it is
			// disabled.
			return Tool.IsActive && body != null && body.Points.Count - Tool.SelectedPointsCount() >= 2 && Tool.SelectedPointsCount() > 0;
		}

		[Command]
		public void BreakAtPoints()
		{
			// Breaking needs exactly one selected point, matching BreakAtPointsIsEnabled.
			if (Tool.IsActive && Tool.SelectedPointsCount() == 1)
			{
				Tool.BreakAtSingleSelectedPoint();
			}
		}

		public bool BreakAtPointsIsEnabled()
		{
			return Tool.IsActive && Tool.SelectedPointsCount() == 1;
		}

		[Command]
		public void SetSymmetricMode()
		{
			if (Tool.IsActive)
			{
				Tool.SetSelectedPointMode(BeziergonPointMode.Symmetric);
			}

			// A mode change does not alter the selected set, so no event refreshes the enabled
			// states; they are refreshed here instead.
			UpdateCommands();
		}

		public bool SetSymmetricModeIsEnabled()
		{
			if (Tool.IsActive)
			{
				// Enabled when at least one selected point is not already symmetric; for example,
				// 3 selected of which 3 are symmetric gives 0, which disables it. The other three
				// mode checks follow the same pattern.
				return Tool.GetSelectedPointCount() - Tool.GetSelectedPointCount(BeziergonPointMode.Symmetric) > 0;
			}

			return false;
		}

		[Command]
		public void SetSegmentMode()
		{
			if (Tool.IsActive)
			{
				Tool.SetSelectedPointMode(BeziergonPointMode.Segment);
			}

			UpdateCommands();
		}

		public bool SetSegmentModeIsEnabled()
		{
			if (Tool.IsActive)
			{
				return Tool.GetSelectedPointCount() - Tool.GetSelectedPointCount(BeziergonPointMode.Segment) > 0;
			}

			return false;
		}

		[Command]
		public void SetSmoothMode()
		{
			if (Tool.IsActive)
			{
				Tool.SetSelectedPointMode(BeziergonPointMode.SmoothSymmetric);
			}

			UpdateCommands();
		}

		public bool SetSmoothModeIsEnabled()
		{
			if (Tool.IsActive)
			{
				return Tool.GetSelectedPointCount() - Tool.GetSelectedPointCount(BeziergonPointMode.SmoothSymmetric) > 0;
			}

			return false;
		}

		[Command]
		public void SetIndependentMode()
		{
			if (Tool.IsActive)
			{
				Tool.SetSelectedPointMode(BeziergonPointMode.Independent);
			}

			UpdateCommands();
		}

		public bool SetIndependentModeIsEnabled()
		{
			if (Tool.IsActive)
			{
				return Tool.GetSelectedPointCount() - Tool.GetSelectedPointCount(BeziergonPointMode.Independent) > 0;
			}

			return false;
		}

		public SelectionProperty<bool> IsClosedProperty 
		{
			// Reads and writes IsClosed across the Beziergon shapes in the current selection.
			get { return ParentModel.SelectionProperties.GetProperty<bool, Beziergon>(b => b.IsClosed); }
		}
	}
}
