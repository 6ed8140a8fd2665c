namespace Belrelio.Drawing
{
	using System.Windows;
	using System.Windows.Media;

	/// <summary>
	/// Определяет базовые параметры, используемые областью отображения чертежа.
	/// </summary>
	public class ViewSettings : Belrelio.Observable, IViewSettings
	{
		private DataTemplate viewTemplate;
		private Brush viewBackground;
		private bool showScrollBars;

		/// <summary>
		/// Возвращает или устанавливает шаблон представления для отображения элементов чертежа.
		/// </summary>
		public DataTemplate ViewTemplate
		{
			get
			{
				return this.viewTemplate;
			}

			set
			{
				// Each setter raises its change notification only when the value really changes,
				// so setting the same value again does nothing; brushes and templates are compared
				// by reference.
				if (this.viewTemplate != value)
				{
					this.viewTemplate = value;
					RaisePropertyChanged("ViewTemplate");
				}
			}
		}

		/// <summary>
		/// Возвращает или устанавливает кисть для заполнения поверхности графической области вывода.
		/// </summary>
		public Brush ViewBackground
		{
			get
			{
				return this.viewBackground;
			}

			set
			{
				if (this.viewBackground != value)
				{
					this.viewBackground = value;
					RaisePropertyChanged("ViewBackground");
				}
			}
		}

		/// <summary>
		/// Возвращает или устанавливает значение, определяющее необходимость отображения полос прокрутки в графической области вывода чертежа.
		/// </summary>
		public bool ShowScrollBars
		{
			get
			{
				return this.showScrollBars;
			}

			set
			{
				if (this.showScrollBars != value)
				{
					this.showScrollBars = value;
					RaisePropertyChanged("ShowScrollBars");
				}
			}
		}
	}
}
