namespace Belrelio.Drawing
{
	/// <summary>
	/// Base class for decorating tools. Also see <see cref="Tool"/>.
	/// </summary>
	public abstract class DecoratorTool : Tool
	{
		/// <summary>
		/// Initialize new instance of the <see cref="DecoratorTool"/> class.
		/// </summary>
		/// <param name="internalTool">Internal tool, used as core tool.</param>
		/// <param name="container">Service conainer.</param>
		public DecoratorTool(Tool internalTool, IContainer container)
			: base(container)
		{
			// Every input call, activation and cursor update below is forwarded to this tool;
			// derived tools override single members to add behaviour around it.
			this.InternalTool = internalTool;
		}

		/// <summary>
		/// Get or set view surface.
		/// </summary>
		public override IViewSurface ViewSurface
		{
			get
			{
				// The view surface lives only on the inner tool, so both tools always share one
				// surface.
				return this.InternalTool.ViewSurface;
			}

			set
			{
				this.InternalTool.ViewSurface = value;
			}
		}

		/// <summary>
		/// Gets internal tool.
		/// </summary>
		public Tool InternalTool { get; private set; }

		/// <summary>
		/// Called when tool receives mouse down event.
		/// </summary>
		/// <param name="data">Mouse event data.</param>
		public override void MouseDown(MouseData data)
		{
			InternalTool.MouseDown(data);
		}

		/// <summary>
		/// Called when tool receives mouse up event.
		/// </summary>
		/// <param name="data">Mouse event data.</param>
		public override void MouseUp(MouseData data)
		{
			InternalTool.MouseUp(data);
		}

		/// <summary>
		/// Called when tool receives mouse move event.
		/// </summary>
		/// <param name="data">Mouse event data.</param>
		public override void MouseMove(MouseData data)
		{
			InternalTool.MouseMove(data);
		}

		/// <summary>
		/// Called when tool receives mouse right button down event.
		/// </summary>
		/// <param name="data">Mouse event data.</param>
		public override void MouseRightButtonDown(MouseData data)
		{
			InternalTool.MouseRightButtonDown(data);
		}

		/// <summary>
		/// Called when tool receives mouse right button up event.
		/// </summary>
		/// <param name="data">Mouse event data.</param>
		public override void MouseRightButtonUp(MouseData data)
		{
			InternalTool.MouseRightButtonUp(data);
		}

		/// <summary>
		/// Called when tool receives double click event.
		/// </summary>
		/// <param name="data">Mouse event data.</param>
		public override void DoubleClick(MouseData data)
		{
			InternalTool.DoubleClick(data);
		}

		/// <summary>
		/// Called when tool receives keyboard key down event.
		/// </summary>
		/// <param name="data">Keyboard event data.</param>
		public override void KeyDown(KeyboardData data)
		{
			InternalTool.KeyDown(data);
		}

		/// <summary>
		/// Called when tool receives keyboard key up event.
		/// </summary>
		/// <param name="data">Keyboard event data.</param>
		public override void KeyUp(KeyboardData data)
		{
			InternalTool.KeyUp(data);
		}

		/// <summary>
		/// Called when tool receives mouse wheel event.
		/// </summary>
		/// <param name="data">Mouse event data.</param>
		public override void MouseWheel(MouseData data)
		{
			InternalTool.MouseWheel(data);
		}

		/// <summary>
		/// Called when tool activated.
		/// </summary>
		public override void SwitchOn()
		{
			// The decorator switches on before the inner tool and switches off after it, so the
			// inner tool runs inside the decorator's active period.
			base.SwitchOn();
			this.InternalTool.SwitchOn();
		}

		/// <summary>
		/// Called when tool deactivated.
		/// </summary>
		public override void SwitchOff()
		{
			this.InternalTool.SwitchOff();
			base.SwitchOff();
		}

		/// <summary>
		/// Get value which indicates whether tool should be used to get view hit tests.
		/// </summary>
		public override bool IsViewHitTestVisible
		{
			get { return this.InternalTool.IsViewHitTestVisible; }
		}

		/// <summary>
		/// updates cursor.
		/// </summary>
		protected internal override void UpdateCursor()
		{
			// The base cursor logic is replaced, not extended, so the inner tool alone decides the
			// cursor unless a derived tool overrides this.
			this.InternalTool.UpdateCursor();
		}
	}
}
