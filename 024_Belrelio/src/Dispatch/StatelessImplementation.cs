namespace Belrelio.Dispatch
{
	/// <summary>
	/// An implementation shared by all keys; it gets the container once, when it is created.
	/// </summary>
	[ExcludeDocumentation]
	public abstract class StatelessImplementation : IStatelessImplementation
	{
		public IContainer Container { get; private set; }

		public virtual void Init(IContainer container)
		{
			this.Container = container;
		}
	}

	/// <summary>
	/// A stateless implementation that can hand a call on to the implementation registered for
	/// a less specific key.
	/// </summary>
	[ExcludeDocumentation]
	public abstract class InheritableStatelessImplementation<TInterface> : StatelessImplementation, IInheritableImplementation
	{
		/// <summary>
		/// Implementation called prior to this one in the inheritance chain.
		/// </summary>
		protected TInterface Base { get; private set; }

		/// <summary>
		/// The most specific implementation of the chain.
		/// </summary>
		protected TInterface Top { get; private set; }

		protected bool IsBaseDefined { get { return Base != null; } }

		void IInheritableImplementation.SetBase(object baseImplementation)
		{
			Base = (TInterface)baseImplementation;
		}

		void IInheritableImplementation.SetTop(object topImplementation)
		{
			Top = (TInterface)topImplementation;
		}
	}

	/// <summary>
	/// Binds a shared implementation to the key it was resolved for; derived classes implement
	/// the dispatch interface by passing Key to Implementation.
	/// </summary>
	[ExcludeDocumentation]
	public abstract class DispatchApplicator<TKey, TImplementation>
	{
		public TKey Key { get; private set; }

		public TImplementation Implementation { get; private set; }

		internal void Init(TKey key, TImplementation implementation)
		{
			Key = key;
			Implementation = implementation;
		}
	}
}
