/*
 * Binds IInitializer to one element: each call forwards to Implementation with Key as the element
 * and the caller's points unchanged.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	public class InitializerApplicator : DispatchApplicator<object, IInitializerImplementation>, IInitializer
	{
		public void InitProperties()
		{
			Implementation.InitProperties(Key);
		}

		public void InitPosition(Vector2D startPoint, Vector2D endPoint)
		{
			Implementation.InitPosition(Key, startPoint, endPoint);
		}

		public void Drop(Vector2D point)
		{
			Implementation.Drop(Key, point);
		}
	}
}
