/*
 * Lets a hitch snap its centre onto line ports while it is dragged. StartTransform must run first
 * to create the connect-target manager and to resolve the view service. Each Move then tries a
 * connection at the new centre, DrawOverlay shows candidates only while a manager exists, and
 * EndTransform drops the manager.
 */
namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;
  using Belrelio.Drawing.Connections;

  [MoveBehaviour(typeof(FloorPlanHitch))]
  public class FloorPlanHitchMoveBehaviour : MoveBehaviour<FloorPlanHitch>
  {
    private ConnectTargetsManager manager;

    private IViewService viewService;

    private Vector2D drawingPoint;

    public override void StartTransform()
    {
      base.StartTransform();
      this.manager = new ConnectTargetsManager(this.Container, this.Element);
      this.viewService = this.Container.Resolve<IViewService>();
    }

    public override void Move(Vector2D delta)
    {
      base.Move(delta);
      // The centre after the base move is kept so that DrawOverlay can use the same point.
      this.drawingPoint = this.Element.Center;
      this.viewService.ViewModel.ToView(this.drawingPoint);
      this.manager.TryConnect(this.Element.CenterPort, this.drawingPoint, port => port is LinePort);
    }

    public override void EndTransform()
    {
      base.EndTransform();
      // Clearing the manager stops DrawOverlay from drawing targets once the drag has ended.
      this.manager = null;
    }

    public override void DrawOverlay(IDrawingContext context)
    {
      if (this.manager != null)
      {
        this.manager.DrawOverlay(context, this.drawingPoint, port => port is LinePort);
      }
    }
  }
}
