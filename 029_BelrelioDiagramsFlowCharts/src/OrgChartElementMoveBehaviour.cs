/*
 * Moves an org chart element together with its subtree. In figure auto-connect mode it also keeps
 * a connection-target manager across the drag: StartTransform creates it, each Move passes it the
 * new bounding box, and EndTransform connects and clears it.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
  using Belrelio.Drawing.Connections;

  public class OrgChartElementMoveBehaviour : MoveBehaviour<Element>
  {
    /// <summary>
    /// Non-null only between StartTransform and EndTransform, and only when auto-connect mode was
    /// on when the drag started.
    /// </summary>
    private OrgChartConnectionTargetsManager manager;

    public override void Move(Vector2D delta)
    {
      base.Move(delta);
      if (manager != null)
      {
        manager.UpdateAdorner(Element.GetBoundingBox());
      }
    }

    public override void StartTransform()
    {
      base.StartTransform();
      if (OrgChartHelper.IsFigureAutoConnectMode)
      {
        manager = new OrgChartConnectionTargetsManager(Container, (Element as INode));
      }
      return;
    }

    public override void EndTransform()
    {
      base.EndTransform();
      if (manager !=  null)
      {
        // Connection is tried before the adorner is removed and the field cleared, so the next
        // drag starts without a manager.
        manager.TryConnectToHitElement();
        manager.RemoveAdorner();
        manager = null;
      }
      return;
    }

    public override IEnumerable<IDrawingElement> GetRelatedElements()
    {
      var related = OrgChartHelper.GetSubtree(Element as INode);
      foreach (var element in related)
      {
        // For an element inside an org chart image group, the parent group is yielded instead, so
        // the whole group is related rather than only the element.
        if (element.Parent  is IOrgChartImageGroup)
        {
          yield return element.Parent;
        }
        else
        {
          yield return element;
        }
      }
      yield break;
    }
  }
}
