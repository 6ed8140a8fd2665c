/*
 * Forwards IInitializer calls to the dispatched implementation with this applicator's Key as the
 * first argument. The calls cover property setup, placement between two points, and a drop at a
 * point.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[ExcludeDocumentation]
	public class InitializerApplicator : DispatchApplicator<object, IInitializerImplementation>, IInitializer
	{
		public void InitProperties()
		{
			this.Implementation.InitProperties(Key);
		}

		public void InitPosition(Vector2D startPoint, Vector2D endPoint)
		{
			this.Implementation.InitPosition(Key, startPoint, endPoint);
		}

		public void Drop(Vector2D point)
		{
			this.Implementation.Drop(Key, point);
		}
	}
}
