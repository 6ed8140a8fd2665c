/*
 * Dispatch interface for setting up an element: initial properties, a position from a start and an
 * end point, and placement at a dropped point. The implementation interface takes the element as
 * first argument, and InitializerApplicator is named as the applicator.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(SupportInheritance = true, Key = typeof(object), ImplementationInterface = typeof(IInitializerImplementation),
					   Applicator = typeof(InitializerApplicator))]
	public interface IInitializer
	{
		void InitProperties();
		void InitPosition(Vector2D startPoint, Vector2D endPoint);
		void Drop(Vector2D point);
	}

	[ExcludeDocumentation]
	public interface IInitializerImplementation
	{
		void InitProperties(object element);
		void InitPosition(object element, Vector2D startPoint, Vector2D endPoint);
		void Drop(object element, Vector2D point);
	}
}
