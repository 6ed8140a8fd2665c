using System;

namespace Belrelio.Dispatch
{
	/// <summary>
	/// Marks an interface whose implementation the container picks by the type of a key.
	/// Stateful implementations are created for each resolve and get the key in Init; stateless
	/// ones are shared. With ImplementationInterface set, the shared implementation takes the key
	/// as an argument and an instance of Applicator binds the two into the marked interface.
	/// </summary>
	[ExcludeDocumentation]
	[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
	public class DispatchInterfaceAttribute : Attribute
	{
		public DispatchInterfaceAttribute()
		{
			Key = typeof(object);
		}

		public Type Key { get; set; }
		public bool SupportInheritance { get; set; }
		public bool IsStateful { get; set; }
		public Type ImplementationInterface { get; set; }
		public Type Applicator { get; set; }
	}

	/// <summary>
	/// Registers the marked class as the implementation of InterfaceType for keys of DispatchType.
	/// </summary>
	[ExcludeDocumentation]
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public abstract class TypeDispatchAttribute : Attribute
	{
		protected TypeDispatchAttribute(Type dispatchType)
		{
			DispatchType = dispatchType;
		}

		public Type DispatchType { get; private set; }

		public abstract Type InterfaceType { get; }
	}

	/// <summary>
	/// A TypeDispatchAttribute that names its interface where it is used.
	/// </summary>
	[ExcludeDocumentation]
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class GenericTypeDispatchAttribute : TypeDispatchAttribute
	{
		Type interfaceType;

		public GenericTypeDispatchAttribute(Type dispatchType, Type interfaceType)
			: base(dispatchType)
		{
			this.interfaceType = interfaceType;
		}

		public override Type InterfaceType
		{
			get { return interfaceType; }
		}
	}
}
