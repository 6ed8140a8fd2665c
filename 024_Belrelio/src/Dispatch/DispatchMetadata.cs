/*
 * Keeps dispatch rules, each paired with an implementation type, and can chain to parent metadata.
 * Register adds a rule for a dispatch type. GetImplementationTypeChain collects the implementation
 * types of the rules that match a key, from both this object and its parents, ordered by rule
 * precedence.
 */
namespace Belrelio.Dispatch
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	[ExcludeDocumentation]
	internal class DispatchMetadata
	{
		private List<DispatchKey> rules = new List<DispatchKey>();

		private DispatchMetadata parentMetadata;
		
		public DispatchMetadata(DispatchMetadata parentMetadata)
		{
			this.parentMetadata = parentMetadata;
		}

		internal IEnumerable<DispatchKey> GetRules()
		{
			// Parent rules are yielded before local ones; a null parent ends the chain.
			if (this.parentMetadata != null)
				foreach (var rule in parentMetadata.GetRules())
					yield return rule;

			foreach (var rule in rules)
				yield return rule;
		}

		public void Register(Type dispatchType, Type implementationType)
		{
			// A class type gets a class rule; every other type, interfaces included, gets an
			// interface rule.
			if (dispatchType.IsClass)
				this.rules.Add(new DispatchKey(new ClassDispatchRule(dispatchType), implementationType));
			else
				this.rules.Add(new DispatchKey(new InterfaceDispatchRule(dispatchType), implementationType));
		}

		public List<Type> GetImplementationTypeChain(object key)
		{
			var typeSequence = GetRules()
				.Where(rule => rule.Rule.Match(key))
				.OrderByDescending(rule => rule.Rule.GetPrecedence(key))
				.Select(rule => rule.Type);

			// Reversing puts the highest precedence last: precedences 1 and 3 sort to 3,1, and the
			// reverse gives 1,3. Equal precedences keep source order before the reverse, so local
			// rules end up ahead of parent rules.
			return typeSequence.Reverse().ToList();
		}

		internal struct DispatchKey : IEquatable<DispatchKey>
		{
			private DispatchRule rule;
			private Type type;

			public DispatchKey(DispatchRule rule, Type type)
			{
				this.rule = rule;
				this.type = type;
			}

			public DispatchRule Rule
			{
				get { return this.rule; }
			}

			public Type Type
			{
				get { return this.type; }
			}

			public override bool Equals(object obj)
			{
				return obj is DispatchKey && this.Equals((DispatchKey)obj);
			}

			public override int GetHashCode()
			{
				return this.rule.GetHashCode() ^ this.type.GetHashCode();
			}

			public bool Equals(DispatchKey other)
			{
				return other.rule == this.rule && other.type == this.type;
			}
		}
	}
}
