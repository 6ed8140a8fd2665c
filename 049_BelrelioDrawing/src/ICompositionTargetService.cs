/*
 * Exposes a Rendering event so callers can subscribe through an interface.
 */
using System;

namespace Belrelio.Drawing
{
	public interface ICompositionTargetService
	{
		event EventHandler Rendering;
	}
}
