using System;
using System.Collections.Generic;

namespace Belrelio.Dispatch
{
	/// <summary>
	/// Creates the implementations that the metadata names for a key, most specific first. With
	/// inheritance each one is linked to the next less specific one as its base.
	/// </summary>
	[ExcludeDocumentation]
	internal abstract class DispatchProviderBase
	{
		protected DispatchProviderBase(Container container, DispatchMetadata metadata, bool supportInheritance)
		{
			Container = container;
			Metadata = metadata;
			SupportInheritance = supportInheritance;
		}

		protected Container Container { get; private set; }

		protected DispatchMetadata Metadata { get; private set; }

		public bool SupportInheritance { get; private set; }

		/// <summary>
		/// Null when no implementation is registered for the key.
		/// </summary>
		protected object CreateImplementation(object key, Action<object> init)
		{
			var chain = Metadata.GetImplementationTypeChain(key);
			if (chain.Count == 0)
				return null;
			if (!SupportInheritance)
				chain.RemoveRange(1, chain.Count - 1);

			var implementations = new List<object>();
			foreach (var type in chain)
			{
				var implementation = Activator.CreateInstance(type);
				init(implementation);
				implementations.Add(implementation);
			}

			var top = implementations[0];
			for (int i = 0; i < implementations.Count; i++)
			{
				var inheritable = implementations[i] as IInheritableImplementation;
				if (inheritable != null)
				{
					inheritable.SetTop(top);
					inheritable.SetBase(i + 1 < implementations.Count ? implementations[i + 1] : null);
				}
			}
			return top;
		}
	}

	/// <summary>
	/// Shared implementations, made once for each type of key.
	/// </summary>
	[ExcludeDocumentation]
	internal abstract class StatelessDispatchProviderBase<TKey, TInterface, TImplementation> : DispatchProviderBase, IDispatchProvider<TKey, TInterface>
	{
		Dictionary<Type, TImplementation> implementations = new Dictionary<Type, TImplementation>();

		protected StatelessDispatchProviderBase(Container container, DispatchMetadata metadata, Boolean supportInheritance)
			: base(container, metadata, supportInheritance)
		{
		}

		public Type InterfaceType
		{
			get { return typeof(TInterface); }
		}

		protected TImplementation GetImplementation(TKey key)
		{
			var keyType = (key as Type) ?? key.GetType();
			TImplementation implementation;
			if (!implementations.TryGetValue(keyType, out implementation))
			{
				implementation = (TImplementation)CreateImplementation(keyType, i =>
				{
					var stateless = i as IStatelessImplementation;
					if (stateless != null)
						stateless.Init(Container);
				});
				implementations.Add(keyType, implementation);
			}
			return implementation;
		}

		protected abstract TInterface ResolveInternal(TKey key);

		public TInterface Resolve(TKey key)
		{
			return ResolveInternal(key);
		}

		object IDispatchProvider.Resolve(object key)
		{
			return Resolve((TKey)key);
		}
	}

	/// <summary>
	/// Hands the shared implementation to a new TApplicator together with the key.
	/// </summary>
	[ExcludeDocumentation]
	internal class StatelessDispatchProvider<TKey, TInterface, TImplementation, TApplicator> : StatelessDispatchProviderBase<TKey, TInterface, TImplementation>
	{
		public StatelessDispatchProvider(Container container, DispatchMetadata metadata, Boolean supportInheritance)
			: base(container, metadata, supportInheritance)
		{
		}

		protected override TInterface ResolveInternal(TKey key)
		{
			var implementation = GetImplementation(key);
			if (implementation == null)
				return default(TInterface);
			var applicator = (DispatchApplicator<TKey, TImplementation>)Activator.CreateInstance(typeof(TApplicator));
			applicator.Init(key, implementation);
			return (TInterface)(object)applicator;
		}
	}

	/// <summary>
	/// A new implementation for each resolve; the most specific one is initialized with the key
	/// (an inheritable one initializes its base in turn).
	/// </summary>
	[ExcludeDocumentation]
	internal class StatefulDispatchProvider<TKey, TInterface> : DispatchProviderBase, IDispatchProvider<TKey, TInterface>
	{
		public StatefulDispatchProvider(Container container, DispatchMetadata metadata, Boolean supportInheritance)
			: base(container, metadata, supportInheritance)
		{
		}

		public Type InterfaceType
		{
			get { return typeof(TInterface); }
		}

		public TInterface Resolve(TKey key)
		{
			var implementation = CreateImplementation(key, i => { });
			var stateful = implementation as IStatefulImplementation;
			if (stateful != null)
				stateful.Init(Container, key);
			return (TInterface)implementation;
		}

		object IDispatchProvider.Resolve(object key)
		{
			return Resolve((TKey)key);
		}
	}
}
