/*
 * A toolbox entry that stores one prototype object. Each Create hands out a serialization clone of
 * it, never the prototype itself. The prototype's serialized form is hashed for identification,
 * and the current theme is attached when the prototype is StyledAutomated.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	[StoredClass("Drawing.PrototypeToolboxItem")]
	public class PrototypeToolboxItem : ToolboxItem
	{
		public PrototypeToolboxItem()
		{
		}

		public PrototypeToolboxItem(string caption, object prototype)
			: base(caption, caption)
		{
			this.Prototype = prototype;
		}

		[StoredProperty]
		public object Prototype { get; set; }

		private object lastProptotype;
		private int lastPrototypeHash;

		/// <summary>
		/// The hash is cached by reference. It is recomputed only when Prototype is a different
		/// object, so changes made inside the same instance keep the earlier hash.
		/// </summary>
		public int GetPrototypeHash(IContainer container)
		{
			if (Prototype != lastProptotype)
			{
				lastProptotype = Prototype;
				lastPrototypeHash = container.Resolve<SerializationService>().WriteToString(Prototype).GetHashCode();
			}
			return lastPrototypeHash;
		}

		///<summary>
		///Создает экземпляры содержимого.
		///</summary>
		public override IList<object> Create(IContainer container)
		{
			// Every call yields a list with exactly one fresh clone, so changes to created items
			// do not reach Prototype.
			return new object[] { container.Resolve<SerializationService>().CreateClone(Prototype) };
		}

		///<summary>
		///Вызывается при изменении оформления.
		///</summary>
		protected override void OnThemeChanged()
		{
			base.OnThemeChanged();
			// The theme is applied to the prototype itself, so later clones carry the styles of
			// the current Theme.
			if (Prototype is StyledAutomated)
			{
				((StyledAutomated)Prototype).AttachStylesProvider(Theme);
			}
		}
	}
}
