/*
 * Double dispatch over port kinds: one overload for each concrete port class, and VisitUnknown for
 * any other ConnectionPort.
 */
namespace Belrelio.Drawing.Connections
{
    public interface IPortVisitor
    {
        void Visit(PointPort port);
        void Visit(CirclePort port);
        void Visit(LinePort port);
        void Visit(EllipsePort port);
        void Visit(RectangleFigurePort port);
        void Visit(EllipseFigurePort port);
        void VisitUnknown(ConnectionPort port);
    }
}
