using System;

namespace Belrelio.Drawing
	{
	/// <summary>
	/// Specifies events on which a behaviour executes specific action.
	/// </summary>
	[Flags]
	public enum BehaviourMask
		{
		/// <summary>
		/// A behaviour never executes it's action.
		/// </summary>
		Never = 0,
		/// <summary>
		/// A behaviour executes actcion on touch events.
		/// </summary>
		OnTouch = 1,
		/// <summary>
		/// A behaviour executes action on mouse events.
		/// </summary>
		OnMouse = 2,
		/// <summary>
		/// A behaviour executes action on pen events.
		/// </summary>
		OnPen = 4,
		/// <summary>
		/// A behaviour executes action on any event.
		/// </summary>
		Always = OnTouch | OnMouse | OnPen,
		}
	}
