namespace Belrelio.Drawing
{
	using System;

	using Belrelio.Dispatch;

	/// <summary>
	/// Атрибут, используемый для связки элемента чертежа и провайдера, предоставляющего операции для создания или модификации одного пли того же элемента чертежа.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class InplaceEditorProviderAttribute : TypeDispatchAttribute
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса.
		/// </summary>
		/// <param name="dispatchType">Тип, для которого выполняется регистрация.</param>
		public InplaceEditorProviderAttribute(Type dispatchType) : base(dispatchType)
		{
		}

		/// <summary>
		/// Выполняет переопределенный метод <see cref="TypeDispatchAttribute.InterfaceType"/>.
		/// </summary>
		public override Type InterfaceType
		{
			// Ties the marked type to IInplaceEditorProvider, which is what InplaceEditorService
			// resolves for an element.
			get { return typeof(IInplaceEditorProvider); }
		}
	}
}
