/*
 * Common base for the path-point operations: it resolves PathShapeService from the container once,
 * at construction, and exposes it to every subclass.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public abstract class PathShapeOperationBase : OperationHandle
    {
        //======================================================
        //Constructors

        public PathShapeOperationBase(IContainer container): base(container) {
            PathShapeService = container.Resolve<PathShapeService>();
        }

        //======================================================
        //Properties

        public PathShapeService PathShapeService { get; }
    }
}
