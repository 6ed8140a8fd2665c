/*
 * Resolves a key by returning the inherited GetImplementation result as is; the base class
 * receives TInterface for both implementation and result types.
 */
namespace Belrelio.Dispatch
{
	using System;

	[ExcludeDocumentation]
	internal class DirectStatelessDispatchProvider<TKey, TInterface> : StatelessDispatchProviderBase<TKey, TInterface, TInterface>
	{
		public DirectStatelessDispatchProvider(Container container, DispatchMetadata metadata, Boolean supportInheritance)
			: base(container, metadata, supportInheritance)
		{
		}

		protected override TInterface ResolveInternal(TKey key)
		{
			return this.GetImplementation(key);
		}
	}
}
