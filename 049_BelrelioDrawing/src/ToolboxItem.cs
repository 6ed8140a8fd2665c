using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing
{
	///<summary>Объект панели</summary>
	public abstract class ToolboxObject : Observable
	{
		///<summary>Создает объект</summary>
		///<param name="name">Имя</param>
		///<param name="caption">Подпись</param>
		public ToolboxObject(string name, string caption)
		{
			// Name and caption are fixed after construction; only the theme can change later.
			this.Name = name;
			this.Caption = caption;
		}

		///<summary>Атрибут подписи</summary>
		public string Caption { get; private set; }

		///<summary>Атрибут имени</summary>
		public string Name { get; private set; }

		private IStyleProvider theme;
		///<summary>Оформление</summary>
		public IStyleProvider Theme
		{
			get
			{
				return theme;
			}

			set
			{
				// Assigning the same theme again does not call OnThemeChanged.
				if (theme != value)
				{
					theme = value;
					OnThemeChanged();
				}
			}
		}

		///<summary>Вызывается при изменении оформления</summary>
		protected virtual void OnThemeChanged()
		{
		}
	}

	/// <summary>
	/// A toolbox entry that yields a fresh list of content objects on each Create call.
	/// </summary>
	public abstract class ToolboxItem : ToolboxObject
	{
		///<summary>Создает панель</summary>
		///<param name="name">Имя</param>
		///<param name="caption">Подпись</param>
		public ToolboxItem(string name, string caption) : base(name, caption) { }

		///<summary>Создает экземпляры содержимого</summary>
		public abstract IList<object> Create(IContainer container);

	}

}
