namespace Belrelio.Drawing
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using Belrelio;

    /// <summary>
    /// Адорнер-контрол для заполнения адорнеров
    /// </summary>
    [TemplateVisualState(GroupName = "CommonStates", Name = "Pressed")]
    [TemplateVisualState(GroupName = "CommonStates", Name = HighlightedState)]
    [TemplateVisualState(GroupName = LockedStatesGroup, Name = UnlockedState)]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
    [TemplateVisualState(GroupName = LoadStatesGroup, Name = NotLoadedState)]
    [TemplateVisualState(GroupName = LoadStatesGroup, Name = LoadedState)]
    [TemplateVisualState(GroupName = LockedStatesGroup, Name = LockedState)]
    public class AdornerControl : ContentControl
    {
        #region Статические поля
        /// <summary>
        /// Идентификатор свойства Origin.
        /// </summary>
        public static readonly DependencyProperty OriginProperty = DependencyProperty.Register(
            "Origin", typeof(Vector2D), typeof(AdornerControl), new PropertyMetadata(OnOriginChanged));

        /// <summary>
        /// Идентификатор свойства ZoomScaleProperty.
        /// </summary>
        public static readonly DependencyProperty ZoomScaleProperty = DependencyProperty.Register(
            "ZoomScale", typeof(double), typeof(AdornerControl), new PropertyMetadata(OnZoomScaleChanged));

        /// <summary>
        /// Идентификатор свойства PointProperty.
        /// </summary>
        public static readonly DependencyProperty PointProperty = DependencyProperty.Register(
            "Point", typeof(Vector2D), typeof(AdornerControl), new PropertyMetadata(OnPointChanged));

        /// <summary>
        /// Идентификатор свойства Center.
        /// </summary>
        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register(
            "Center", typeof(Vector2D), typeof(AdornerControl), new PropertyMetadata(OnCenterChanged));

        /// <summary>
        /// Идентификатор свойства Point2.
        /// </summary>
        public static readonly DependencyProperty Point2Property = DependencyProperty.Register(
            "Point2", typeof(Vector2D), typeof(AdornerControl), null);

        /// <summary>
        /// Идентификатор свойства Angle.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle", typeof(double), typeof(AdornerControl), null);

        /// <summary>
        /// Идентификатор свойства IsHighlighted.
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register(
            "IsHighlighted", typeof(bool), typeof(AdornerControl), new PropertyMetadata(OnIsHighlightedChanged));

        /// <summary>
        /// Идентификатор свойства IsLocked.
        /// </summary>
        public static readonly DependencyProperty IsLockedProperty = DependencyProperty.Register(
            "IsLocked", typeof(bool), typeof(AdornerControl), new PropertyMetadata(OnIsLockedChanged));

        /// <summary>
        /// Идентификатор свойства Path.
        /// </summary>
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register(
            "Path", typeof(string), typeof(AdornerControl), null);
        #endregion

        /// <summary>
        /// Состояние рисования "Выделен"
        /// </summary>
        private const string HighlightedState = "Highlighted";

        /// <summary>
        /// Группа состояний для режима LockedStates
        /// </summary>
        private const string LockedStatesGroup = "LockedStates";

        /// <summary>
        /// Состояние рисования "Заблокирован"
        /// </summary>
        private const string LockedState = "Locked";

        /// <summary>
        /// Состояние рисования "Разблокирован"
        /// </summary>
        private const string UnlockedState = "Unlocked";

        /// <summary>
        /// Группа состояний для режима LoadStates
        /// </summary>
        private const string LoadStatesGroup = "LoadStates";

        /// <summary>
        /// Состояние рисования "Не загружен"
        /// </summary>
        private const string NotLoadedState = "NotLoaded";

        #region Поля
        /// <summary>
        /// Состояние рисования "Загружен"
        /// </summary>
        private const string LoadedState = "Loaded";

        /// <summary>
        /// Признак того, что контрол загружен.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// Адорнер, который является хозяином контрола
        /// </summary>
        private Adorner adorner;

        /// <summary>
        /// Трансформатор для установки положения контрола в соответствии
        /// с позицией адорнера.
        /// </summary>
        private TranslateTransform transform;
        #endregion

        #region Конструктор
        #region AdornerControl()
        /// <summary>
        /// Создание нового объекта класса AdornerControl по умолчанию
        /// </summary>
        public AdornerControl()
        {
            this.DefaultStyleKey = typeof(AdornerControl);
            // Position depends on ActualWidth and ActualHeight, so it is recomputed whenever the
            // control's size changes.
            this.SizeChanged += (a, b) => this.UpdatePosition();
            this.Loaded += (a, b) =>
            {
                this.isLoaded = true;
                // The owning adorner must be assigned before the control is loaded; a control
                // loaded without one throws.
                if (this.Adorner == null)
                {
                    throw new InvalidOperationException();
                }

                this.Adorner.Activate();
                this.UpdatePosition();
            };
            this.Unloaded += (a, b) =>
            {
                this.isLoaded = false;
                // Unloaded assumes Adorner is set, which Loaded has already enforced.
                this.Adorner.Deactivate();
            };
        }
        #endregion
        #endregion

        #region Свойства
        #region Adorner
        /// <summary>
        /// Представляет адорнер, который является хозяином контрола
        /// </summary>
        public Adorner Adorner
        {
            get
            {
                return this.adorner;
            }

            set
            {
                // The owner can be set only once; a second assignment throws, even with the same
                // or a null value.
                if (this.adorner != null)
                {
                    throw new InvalidOperationException();
                }

                this.adorner = value;
            }
        }
        #endregion

        #region Origin
        /// <summary>
        /// Получает или задает начальную точку
        /// </summary>
        public Vector2D Origin
        {
            get
            {
                return (Vector2D)this.GetValue(AdornerControl.OriginProperty);
            }

            set
            {
                this.SetValue(AdornerControl.OriginProperty, value);
            }
        }

        /// <summary>
        /// Обработчик изменения свойства OriginProperty
        /// </summary>
        /// <param name="d">Источник сообщения</param>
        /// <param name="e">Информация события</param>
        private static void OnOriginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The static callbacks assume d is an AdornerControl; the registration with
            // typeof(AdornerControl) ensures that.
            AdornerControl c = d as AdornerControl;
            c.OnOriginChanged((Vector2D)e.NewValue, (Vector2D)e.OldValue);
        }

        /// <summary>
        /// Выполняет обработку изменения OriginProperty
        /// </summary>
        /// <param name="newValue">Новое значение свойства</param>
        /// <param name="oldValue">Старое значение свойства</param>
        /// <example>
        /// protected override void OnOriginChanged(Vector2D newValue, Vector2D oldValue) 
        /// {
        ///     base.OnOriginChanged(newValue, oldValue);
        ///     MessageBox.Show(string.Format("Origin has changed: {0} -> {1}", oldValue, newValue));
        /// }
        /// </example>
        protected virtual void OnOriginChanged(Vector2D newValue, Vector2D oldValue)
        {
            // Origin only triggers a position refresh; the position itself is computed from Point
            // and Center.
            this.UpdatePosition();
        }
        #endregion

        #region ZoomScale
        /// <summary>
        /// Получает или задает коэффициент масштабирования
        /// </summary>
        public double ZoomScale
        {
            get
            {
                return (double)this.GetValue(AdornerControl.ZoomScaleProperty);
            }

            set
            {
                this.SetValue(AdornerControl.ZoomScaleProperty, value);
            }
        }

        /// <summary>
        /// Обработчик изменения свойства ZoomScale
        /// </summary>
        /// <param name="d">Источник сообщения</param>
        /// <param name="e">Информация события</param>
        private static void OnZoomScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AdornerControl c = d as AdornerControl;
            c.OnZoomScaleChanged((double)e.NewValue, (double)e.OldValue);
        }

        /// <summary>
        /// Выполняет обработку изменения ZoomScale
        /// </summary>
        /// <param name="newValue">Новое значение свойства</param>
        /// <param name="oldValue">Старое значение свойства</param>
        /// <example>
        /// protected override void OnZoomScaleChanged(double newValue, double oldValue) 
        /// {
        ///     base.OnZoomScaleChanged(newValue, oldValue);
        ///     MessageBox.Show(string.Format("ZoomScale has changed: {0} - > {1}", oldValue, newValue));
        /// }
        /// </example>
        protected virtual void OnZoomScaleChanged(double newValue, double oldValue)
        {
            this.UpdatePosition();
        }
        #endregion

        #region Point
        /// <summary>
        /// Получает или задает значение контрола
        /// </summary>
        public Vector2D Point
        {
            get
            {
                return (Vector2D)this.GetValue(AdornerControl.PointProperty);
            }

            set
            {
                this.SetValue(AdornerControl.PointProperty, value);
            }
        }

        /// <summary>
        /// Обработчик изменения свойства PointProperty
        /// </summary>
        /// <param name="d">Источник сообщения</param>
        /// <param name="e">Информация события</param>
        private static void OnPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AdornerControl c = d as AdornerControl;
            c.OnPointChanged((Vector2D)e.NewValue, (Vector2D)e.OldValue);
        }

        /// <summary>
        /// Выполняет обработку изменения PointProperty
        /// </summary>
        /// <param name="newValue">Новое значение свойства</param>
        /// <param name="oldValue">Старое значение свойства</param>
        /// <example>
        /// protected override void OnPointChanged(Vector2D newValue, Vector2D oldValue) 
        /// {
        ///     base.OnPointChanged(newValue, oldValue);
        ///     MessageBox.Show(string.Format("Point has changed: {0} - > {1}", oldValue, newValue));
        /// }
        /// </example>
        protected virtual void OnPointChanged(Vector2D newValue, Vector2D oldValue)
        {
            this.UpdatePosition();
        }
        #endregion

        #region Center
        /// <summary>
        /// Получает или задает значение контрола
        /// </summary>
        public Vector2D Center
        {
            get
            {
                return (Vector2D)this.GetValue(AdornerControl.CenterProperty);
            }

            set
            {
                this.SetValue(AdornerControl.CenterProperty, value);
            }
        }

        /// <summary>
        /// Обработчик изменения свойства CenterProperty
        /// </summary>
        /// <param name="d">Источник сообщения</param>
        /// <param name="e">Информация события</param>
        private static void OnCenterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AdornerControl c = d as AdornerControl;
            c.OnCenterChanged((Vector2D)e.NewValue, (Vector2D)e.OldValue);
        }

        /// <summary>
        /// Выполняет обработку изменения CenterProperty
        /// </summary>
        /// <param name="newValue">Новое значение свойства</param>
        /// <param name="oldValue">Старое значение свойства</param>
        /// <example>
        /// protected override void OnCenterChanged(Vector2D newValue, Vector2D oldValue) 
        /// {
        ///     base.OnCenterChanged(newValue, oldValue);
        ///     MessageBox.Show(string.Format("Center has changed: {0} - > {1}", oldValue, newValue));
        /// }
        /// </example>
        protected virtual void OnCenterChanged(Vector2D newValue, Vector2D oldValue)
        {
            this.UpdatePosition();
        }
        #endregion

        #region Point2
        /// <summary>
        /// Получает или задает второе значение контрола
        /// </summary>
        public Vector2D Point2
        {
            get
            {
                return (Vector2D)this.GetValue(AdornerControl.Point2Property);
            }

            set
            {
                this.SetValue(AdornerControl.Point2Property, value);
            }
        }
        #endregion

        #region Angle
        /// <summary>
        /// Получает или задает угол контрола
        /// </summary>
        public double Angle
        {
            get
            {
                return (double)this.GetValue(AdornerControl.AngleProperty);
            }

            set
            {
                this.SetValue(AdornerControl.AngleProperty, value);
            }
        }
        #endregion

        #region IsHightlighted
        /// <summary>
        /// Получает или задает признак того, что контрол подсвечен
        /// </summary>
        public bool IsHighlighted
        {
            get
            {
                return (bool)this.GetValue(AdornerControl.IsHighlightedProperty);
            }

            set
            {
                this.SetValue(AdornerControl.IsHighlightedProperty, value);
            }
        }

        /// <summary>
        /// Обработчик изменения свойства IsHighlightedProperty
        /// </summary>
        /// <param name="d">Источник сообщения</param>
        /// <param name="e">Информация события</param>
        private static void OnIsHighlightedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AdornerControl c = d as AdornerControl;
            c.OnIsHighlightedChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// Выполняет обработку изменения свойства IsHighlightedProperty
        /// </summary>
        /// <param name="newValue">Новое значение свойства</param>
        /// <param name="oldValue">Старое значение свойства</param>
        protected virtual void OnIsHighlightedChanged(bool newValue, bool oldValue)
        {
            // Highlight and lock changes redraw the visual state with transitions.
            this.ChangeVisualState(true);
        }
        #endregion

        #region IsLocked
        /// <summary>
        /// Получает или задает признак того, что контрол заблокирован
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return (bool)this.GetValue(AdornerControl.IsLockedProperty);
            }

            set
            {
                this.SetValue(AdornerControl.IsLockedProperty, value);
            }
        }

        /// <summary>
        /// Обработчик изменения свойства IsLockedProperty
        /// </summary>
        /// <param name="d">Источник сообщения</param>
        /// <param name="e">Информация события</param>
        private static void OnIsLockedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AdornerControl c = d as AdornerControl;
            c.OnIsLockedChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// Выполняет обработку изменения свойства IsLockedProperty
        /// </summary>
        /// <param name="newValue">Новое значение свойства</param>
        /// <param name="oldValue">Старое значение свойства</param>
        protected virtual void OnIsLockedChanged(bool newValue, bool oldValue)
        {
            this.ChangeVisualState(true);
        }
        #endregion

        #region Path
        /// <summary>
        /// Получает или задает путь контрола
        /// </summary>
        public string Path
        {
            get
            {
                return (string)this.GetValue(AdornerControl.PathProperty);
            }

            set
            {
                this.SetValue(AdornerControl.PathProperty, value);
            }
        }
        #endregion
        #endregion

        #region Частные методы
        #region UpdatePosition()
        /// <summary>
        /// Обновляет позицию контрола
        /// </summary>
        private void UpdatePosition()
        {
            // The position is applied only when the owner is set, the control has a parent and it
            // is loaded; otherwise it is skipped and redone on Loaded, on template apply or on
            // resize.
            if (this.Adorner != null && this.Parent != null && this.isLoaded)
            {
                // Обновление позиции родительского адорнера
                this.Adorner.UpdatePosition();

                // Обновление позиции
                if (this.transform == null)
                {
                    // The transform is created once and reused for every later update.
                    this.transform = new TranslateTransform();
                    this.RenderTransform = this.transform;
                }

                // Center is a fraction of the control size. For example, Center (0.5, 0.5) on a
                // 20×10 control gives (10, 5), so with Point (100, 100) the control's corner lands
                // at (90, 95) and the control is centred on Point.
                Vector2D center = this.Center.MultiplyComponents(new Vector2D(this.ActualWidth, this.ActualHeight));
                Point p = (Point)(this.Point - center);
                this.transform.X = p.X;
                this.transform.Y = p.Y;
            }
        }
        #endregion
        #endregion

        #region Overrids
        private Boolean IsMouseOver { get; set; }

        private Boolean IsMousePressed { get; set; }

        #region Методы
        /// <summary>
        /// Построение шаблона.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.UpdatePosition();
            // The first state is set without transitions, so the control does not animate when it
            // first appears.
            this.ChangeVisualState(false);
        }

        #region OnMouseEnter(MouseEventArgs e)
        /// <summary>
        /// Выполняет обработку обработку входа мыши в контрол
        /// </summary>
        /// <param name="e">Аргументы события</param>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            this.IsMouseOver = true;
            this.ChangeVisualState(true);
            if (this.Adorner != null)
            {
                this.Adorner.MouseEnter(MouseHelper.GetMouseData(e, this.Adorner.View.UIElement));
            }
        }
        #endregion

        #region OnMouseLeave(MouseEventArgs e)
        /// <summary>
        /// Выполняет обработку обработку выхода мыши из контрола
        /// </summary>
        /// <param name="e">Аргументы события</param>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this.IsMouseOver = false;
            this.ChangeVisualState(true);
            if (this.Adorner != null)
            {
                this.Adorner.MouseLeave(MouseHelper.GetMouseData(e, this.Adorner.View.UIElement));
            }
        }
        #endregion

        #region OnMouseLeftButtonDown(MouseButtonEventArgs e)
        /// <summary>
        /// Выполняет обработку нажатия левой кнопки мыши на контроле 
        /// </summary>
        /// <param name="e">Аргументы события</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            this.IsMousePressed = true;
            this.ChangeVisualState(true);
            if (this.Adorner != null)
            {
                // The mouse is captured only when an owner exists, so the adorner keeps receiving
                // the drag even outside the control.
                this.Adorner.MouseDown(MouseHelper.GetMouseData(e, this.Adorner.View.UIElement));
                this.CaptureMouse();
                e.Handled = true;
            }
        }
        #endregion

        #region OnMouseLeftButtonUp(MouseButtonEventArgs e)
        /// <summary>
        /// Выполняет обработку отпускания левой кнопки мыши на контроле 
        /// </summary>
        /// <param name="e">Аргументы события</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            // Release is forwarded only if the press began on this control, so a button released
            // over it after a press elsewhere is not passed to the adorner.
            if (this.Adorner != null && this.IsMousePressed)
            {
                this.Adorner.MouseUp(MouseHelper.GetMouseData(e, this.Adorner.View.UIElement));
                this.ReleaseMouseCapture();
                e.Handled = true;
            }

            // The pressed flag is cleared in every case, so the visual state cannot stay Pressed.
            this.IsMousePressed = false;
            this.ChangeVisualState(true);
        }
        #endregion

        #region OnMouseMove(MouseEventArgs e)
        /// <summary>
        /// Выполняет обработку движения мыши на контроле 
        /// </summary>
        /// <param name="e">Аргументы события</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.Adorner != null)
            {
                this.Adorner.MouseMove(MouseHelper.GetMouseData(e, this.Adorner.View.UIElement));
            }
        }
        #endregion
        #endregion

        #region Вспомогательные методы
        /// <summary>
        /// Установка визуального состояния рисования.
        /// </summary>
        /// <param name="useTransitions">Использовать ли переходы?</param>
        internal void ChangeVisualState(bool useTransitions)
        {
            // Управление состоянием рисования.
            if (!this.IsEnabled || this.IsLocked)
            {
                VisualStateHelper.GoToState(
                    this,
                    useTransitions,
                    "Disabled");
            }
            else if (this.IsHighlighted)
            {
                VisualStateHelper.GoToState(
                    this,
                    useTransitions,
                    AdornerControl.HighlightedState);
            }
            else if (this.IsMousePressed)
            {
                VisualStateHelper.GoToState(
                    this,
                    useTransitions,
                    "Pressed");
            }
            else if (this.IsMouseOver)
            {
                VisualStateHelper.GoToState(
                    this,
                    useTransitions,
                    "MouseOver");
            }
            else
            {
                VisualStateHelper.GoToState(
                    this,
                    useTransitions,
                    "Normal");
            }

            // Управление состоянием блокирования.
            if (this.IsLocked)
            {
                VisualStateHelper.GoToState(
                    this,
                    useTransitions,
                    AdornerControl.LockedState);
            }
            else
            {
                VisualStateHelper.GoToState(
                    this,
                    useTransitions,
                    AdornerControl.UnlockedState);
            }
        }
        #endregion
        #endregion
    }
}
