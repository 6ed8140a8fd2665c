using System.Collections.Generic;
using System.Linq;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Provides a move behaviour for OrgChartImageGroup.
	/// </summary>
	[MoveBehaviour(typeof(OrgChartImageGroup))]
	public class OrgChartImageGroupMoveBehaviour : MoveBehaviour<OrgChartImageGroup>
	{
        INode GetMainElement()
        {
            return Element.MainElement as INode;
        }

        /// <summary>
        /// Exists only between StartTransform and EndTransform, in figure auto-connect mode; Move
        /// checks for null because it can run outside that window.
        /// </summary>
        OrgChartConnectionTargetsManager manager;

        public override void Move(Vector2D delta)
        {
            base.Move(delta);

            if (manager != null)
            {
                manager.Update(Element.GetBoundingBox());
            }
        }

        public override void StartTransform()
        {
            base.StartTransform();

            if (OrgChartHelper.IsFigureAutoConnectMode)
            {
                manager = new OrgChartConnectionTargetsManager(Container, GetMainElement());
            }
        }

        public override void EndTransform()
        {
            base.EndTransform();

            // The connection is attempted before the manager is cleared; there is no manager
            // outside figure auto-connect mode.
            if (manager != null)
            {
                manager.TryConnectToHitElement();
            }

            manager = null;
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (manager != null)
            {
                manager.DrawOverlay(context);
            }
        }

        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            // The whole subtree under the main element moves with this group.
            return OrgChartHelper.GetSubtree(GetMainElement(), null).Cast<IDrawingElement>();
        }
	}
}
