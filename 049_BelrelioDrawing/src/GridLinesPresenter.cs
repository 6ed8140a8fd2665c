namespace Belrelio.Drawing
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Shapes;

	using Belrelio;

	/// <summary>
	/// Presenter, который отображает сетку холста.
	/// </summary>
	public class GridLinesPresenter : GraphicsPresenterBase
	{
		private string RootCanvasName = "RootCanvas";
		private Canvas rootCanvas;

		/// <summary>
		/// Инициализирует новый экземпляр класса.
		/// </summary>
		public GridLinesPresenter()
		{
			this.DefaultStyleKey = typeof(GridLinesPresenter);
			// Any size change rebuilds the grid because line count and length depend on
			// ActualWidth and ActualHeight.
			this.SizeChanged += (a, b) =>
			{
				this.Invalidate();
			};
		}
		/// <summary>
		/// Свойство зависимости, определояющее шаг построения линий сетки в пикселах экрана.
		/// </summary>
		public static readonly DependencyProperty GridSpacingProperty =
			DependencyProperty.Register("GridSpacing", typeof(double), typeof(GridLinesPresenter), 
				new PropertyMetadata(new PropertyChangedCallback(OnGridSpacingChanged)));

		/// <summary>
		/// Возвращает или устанавливает шаг линий сетки.
		/// </summary>
		public double GridSpacing
		{
			get { return (double)GetValue(GridSpacingProperty); }
			set { SetValue(GridSpacingProperty, value); }
		}
		
		private static void OnGridSpacingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var o = d as GridLinesPresenter;
			o.OnGridSpacingChanged((double)e.NewValue, (double)e.OldValue);
		}

		/// <summary>
		/// Выполняет действия в ответ на изменение значения свойства <see cref="GridSpacing"/>.
		/// </summary>
		/// <param name="newValue">Новое значение.</param>
		/// <param name="oldValue">Старое значение.</param>
		protected virtual void OnGridSpacingChanged(double newValue, double oldValue)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Выполняет получение ссылок на экранные элементы из шаблона.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Stays null if the template has no Canvas named RootCanvas, in which case ReBuild
			// draws nothing.
			this.rootCanvas = GetTemplateChild(RootCanvasName) as Canvas;
		}

		/// <summary>
		/// Выполняет перестроение сетки.
		/// </summary>
		public override void ReBuild()
		{
			if (this.rootCanvas != null)
			{
				BuildGrid(this.rootCanvas);
			}
		}

		/// <summary>
		/// Выполняет построение линий сетки.
		/// </summary>
		/// <param name="canvas">Канва, на которой выполняется отображение сетки.</param>
		public void BuildGrid(Canvas canvas)
		{
			var bound = new Rectangle2D(0, 0, ActualWidth, ActualHeight);
			// Old lines are cleared first so repeated rebuilds do not pile up lines.
			canvas.Children.Clear();

			BuildLines(canvas, bound, Direction.Horiz);
			BuildLines(canvas, bound, Direction.Vert);
		}

		private void BuildLines(Canvas canvas, Rectangle2D gridArea, Direction d)
		{
			var b = new SolidColorBrush(Colors.LightGray);
			var pd = Vector2D.PerpendicularDirection(d);

			// Layout rounding is turned off so one pixel lines at fractional positions are not
			// snapped to uneven spacing.
			canvas.UseLayoutRounding = false;

			double delta = this.GridSpacing;
			// A zero or negative spacing would make the loop below never end, so no lines are
			// drawn.
			if (delta <= 0)
			{
				return;
			}

			// Starts one step in from the edge and stops before the far edge, so no line lies on
			// the border; with width 100 and spacing 25 lines fall at 25, 50 and 75.
			for (double pos = gridArea.TopLeft[d] + delta; pos < gridArea.BottomRight[d]; pos += delta)
			{
				var p1 = new Vector2D();
				var p2 = new Vector2D();

				p1[d] = pos;
				p2[d] = pos;

				// Lines are inset by one pixel at both ends along the perpendicular axis.
				p1[pd] = gridArea.TopLeft[pd] + 1;
				p2[pd] = gridArea.BottomRight[pd] - 1;

				var l = new Line();
				l.Stroke = b;
				l.StrokeThickness = 1;
				l.X1 = p1.X;
				l.Y1 = p1.Y;
				l.X2 = p2.X;
				l.Y2 = p2.Y;
				
				canvas.Children.Add(l);
			}
		}
	}
}
