
namespace Belrelio.Dispatch
{
	/// <exclude />
	[ExcludeDocumentation]
	public abstract class InheritableStatefulImplementation<TKey, TInterface>: StatefulImplementation<TKey>, IInheritableImplementation
	{
		/// <summary>
		/// Implementation method called prior to current implementation in inheritance chain.
		/// </summary>
		protected TInterface Base { get; private set; }

		/// <summary>
		/// Implementation method available to all implementations in current methods inheritance chain.
		/// </summary>
		protected TInterface Top { get; private set; }

		#region IInheritableImplementation Members

		void  IInheritableImplementation.SetBase(object baseImplementation)
		{
			// Throws InvalidCastException unless the object is a TInterface; null passes when
			// TInterface is a reference type.
			Base = (TInterface)baseImplementation;
		}

		void IInheritableImplementation.SetTop(object topImplementation)
		{
			Top = (TInterface)topImplementation;
		}
		#endregion

		/// <summary>
		/// Gets indicator showing whether base method is defined.
		/// </summary>
		protected bool IsBaseDefined { get { return Base != null; } }

		/// <summary>
		/// Initializes service implementation method.
		/// </summary>
		/// <param name="container">Service container.</param>
		/// <param name="key">Service key.</param>
		public override void Init(IContainer container, object key)
		{
			// This implementation initializes before its predecessor.
			base.Init(container, key);
			// A predecessor that is unset or not stateful gets no Init call; a stateful one
			// receives the same container and key.
			var baseStateful = Base as IStatefulImplementation;
			if (baseStateful != null)
				baseStateful.Init(container, key);
		}
	}
}
