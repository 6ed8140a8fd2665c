/*
 * Adds a toggle button on an org chart node that shows or hides its subordinates. The constructor
 * reads the current state from OrgChartHelper. A click flips IsExpanded inside one change-tracker
 * transaction and operation. The setter passes the new state to OrgChartExpandManager before
 * raising the change notification. UpdateProperties places the button from the element's logical
 * bounds, converted to view coordinates.
 */
using System.Windows;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a expand adorner for org chart elements.
    /// </summary>
    public class ExpandAdorner : PointAdornerBase
    {
        public ExpandAdorner(IContainer container, IDrawingElement element)
			: base(container, element, "", InvalidateMode.Logical)
		{
            // This goes through the setter while the field is still false. An already expanded
            // node therefore triggers ChangeExpand with true during construction, and a collapsed
            // node triggers nothing.
            IsExpanded = OrgChartHelper.IsExpanded(container, element);
		}

        bool isExpanded;
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    OrgChartExpandManager.ChangeExpand(Container, Element as INode, value);
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }

		public override void MouseDown(MouseData data)
        {
			base.MouseDown(data);

            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();

            IsExpanded = !IsExpanded;

            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
		}

        protected override void UpdateProperties()
        {
			var transformer = Container.Resolve<ITransformer>(Element);
			Point = View.ToView(GetPoint(transformer.GetLogicalBounds(), Vector2D.Empty, new Vector2D(20, 20)));
        }
		
		public override Style GetControlStyle()
        {
			return AdornerStyles.ExpandButton;
		}
        
        protected override Style GetCursorStyle()
        {
			return CursorStyles.Select;
		}
    }
}
