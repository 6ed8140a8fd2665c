/*
 * Provides a clickable adorner that toggles a node's expanded state and passes every change to
 * OrgChartExpandManager.
 */
using System.Windows;
using System.Windows.Controls;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
	{
	public class ExpandAdorner : PointAdornerBase
		{
		bool isExpanded;

		public ExpandAdorner(IContainer container, IDrawingElement element)
			: base(container, element, "", InvalidateMode.InvalidateVisual)
			{
			// The field starts false, so a true initial state goes through the setter and calls
			// ChangeExpand during construction.
			IsExpanded = OrgChartHelper.IsExpanded(container, element);
			}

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
					RaisePropertyChanged(nameof(IsExpanded));
					}
				}
			}

		public override void MouseDown(MouseData data)
			{
			base.MouseDown(data);
			// The toggle runs inside one transaction and one operation, so it is recorded as a
			// single change.
			ChangeTracker.BeginTransaction();
			ChangeTracker.BeginOperation();
			IsExpanded = !IsExpanded;
			ChangeTracker.EndOperation();
			ChangeTracker.CommitTransaction();
			}

		protected override void UpdateProperties()
			{
			ITransformer transform = Container.Resolve<ITransformer>(Element);
			// The position comes from the logical bounds with a zero vector and a 20-by-20 vector,
			// then is converted to view coordinates.
			Point = View.ToView(GetPoint(transform.GetLogicalBounds(), Vector2D.Empty, new Vector2D(20, 20)));
			}

		public override System.Windows.Style GetControlStyle()
			{
			return AdornerStyles.ExpandButton;
			}

		protected override System.Windows.Style GetCursorStyle()
			{
			return CursorStyles.Select;
			}
		}
	}
