using System.Collections.Generic;
using Belrelio;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	///<summary>Объект панели</summary>
	public abstract class ToolboxObject : Observable
	{
		public ToolboxObject()
		{
		}

		///<summary>Создает объект</summary>
		///<param name="name">Имя</param>
		///<param name="caption">Подпись</param>
		public ToolboxObject(string name, string caption)
		{
			// Name and caption are fixed after construction; only the theme can change later.
			this.Name = name;
			this.Caption = caption;
		}

		private string caption;
		///<summary>Атрибут подписи</summary>
		[StoredProperty]
		public string Caption
		{
			get { return caption; }
			set
			{
				if (caption != value)
				{
					caption = value;
					RaisePropertyChanged("Caption");
				}
			}
		}

		private string name;
		///<summary>Атрибут имени</summary>
		[StoredProperty]
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					RaisePropertyChanged("Name");
				}
			}
		}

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
		public ToolboxItem()
		{
		}

		///<summary>Создает панель</summary>
		///<param name="name">Имя</param>
		///<param name="caption">Подпись</param>
		public ToolboxItem(string name, string caption) : base(name, caption) { }

		///<summary>Создает экземпляры содержимого</summary>
		public abstract IList<object> Create(IContainer container);

		/// <summary>
		/// Called before the user first uses this item.
		/// </summary>
		public virtual void EnsureInit(IContainer container)
		{
		}

	}

}
