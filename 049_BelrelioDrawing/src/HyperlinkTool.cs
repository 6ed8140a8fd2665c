namespace Belrelio.Drawing
{
	/// <summary>
	/// Производный инструмент, который обрабатывает события похождения курсора над элементом, содержащим гиперссылку.
	/// </summary>
	public class HyperlinkTool : DecoratorTool
	{
		private ElementHyperlink currentHyperlink;

		/// <summary>
		/// Инициализирует новый экземпляр класса.
		/// </summary>
		/// <param name="internalTool">Базовый инструмент, обрабатывающий события.</param>
		/// <param name="container">Контейнер сервисов.</param>
		public HyperlinkTool(Tool internalTool, IContainer container)
			: base(internalTool, container)
		{
		}

		/// <summary>
		/// Выполняет получение или установку аткивной гиперссылке.
		/// </summary>
		public ElementHyperlink CurrentHyperlink
		{
			get
			{
				return this.currentHyperlink;
			}

			private set
			{
				// The cursor is refreshed only when the hyperlink actually changes, not on every
				// mouse move.
				if (!object.Equals(this.currentHyperlink, value))
				{
					this.currentHyperlink = value;
					UpdateCursor();
				}
			}
		}

		/// <summary>
		/// Выполняет получение активной гиперссылки.
		/// </summary>
		/// <param name="data">Данные, описывающие состояние мыши.</param>
		private void UpdateHyperlink(MouseData data)
		{
			// Hit tests with a tolerance of 2 around the pointer position.
			var element = this.HitTest(data.Position, 2);
			var hsupprt = element as ISupportHyperlink;
			// Elements without a hyperlink, or with an empty one, count as no hyperlink, so the
			// cursor falls back to the inner tool's cursor.
			if (hsupprt != null && hsupprt.Hyperlink != null && !hsupprt.Hyperlink.IsEmpty)
			{
				this.CurrentHyperlink = hsupprt.Hyperlink;
			}
			else
			{
				this.CurrentHyperlink = null;
			}
		}

		/// <summary>
		/// Выполняет переопределенный метод <see cref="Tool.UpdateCursor"/>.
		/// </summary>
		protected internal override void UpdateCursor()
		{
			if (this.CurrentHyperlink == null)
			{
				base.UpdateCursor();
			}
			else
			{
				// While over a hyperlink the hand cursor overrides whatever the inner tool would
				// show.
				this.ViewSurface.SetCursor(CursorStyles.Hand, this);
			}
		}

		/// <summary>
		/// Вызывается при получении инструментом события перемещения мыши с зажатой левой клавишей мыши.
		/// </summary>
		/// <param name="data">Структура, описывающая состояние мыши.</param>
		public override void MouseMove(MouseData data)
		{
			base.MouseMove(data);
			this.UpdateHyperlink(data);
		}

		/// <summary>
		/// Вызывается при получении инструментом события отпускания левой кнопки мыши.
		/// </summary>
		/// <param name="data">Структура, описывающая состояние мыши.</param>
		public override void MouseUp(MouseData data)
		{
			base.MouseUp(data);
			this.UpdateHyperlink(data);
		}

		/// <summary>
		/// Вызывается при получении инструментом события нажатия на левую кнопку мыши.
		/// </summary>
		/// <param name="data">Структура, описывающая состояние мыши.</param>
		public override void MouseDown(MouseData data)
		{
			// The hyperlink is refreshed before the press so a click on a link navigates instead
			// of starting the inner tool's action; the inner tool never sees that press.
			this.UpdateHyperlink(data);
			if (this.CurrentHyperlink == null)
			{
				base.MouseDown(data);
			}
			else
			{
				Container.Resolve<IHyperlinkExecutor>().Navigate(this.CurrentHyperlink);
			}
		}
	}
}
