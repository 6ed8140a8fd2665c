/*
 * Base for path-editing operations; resolves the shared PathShapeService from the container.
 */
namespace Belrelio.Drawing
{
	public abstract class PathShapeOperationBase : OperationHandle
	{
		public PathShapeOperationBase(IContainer container) : base(container)
		{
			PathShapeService = container.Resolve<PathShapeService>();
		}

		public PathShapeService PathShapeService { get; }
	}
}
