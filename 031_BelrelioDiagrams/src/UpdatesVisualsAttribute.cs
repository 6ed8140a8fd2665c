/*
 * Marks a property so that each change invalidates the sender Element with a fixed InvalidateMode:
 * Visuals by default, or VisualsAndBounds when constructed with true.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Атрибут показывающий, что свойство меняет визуальное состояние.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class UpdatesVisualsAttribute : AutomatedPropertyExtensionAttribute
	{
		public UpdatesVisualsAttribute()
		{
			Mode = InvalidateMode.Visuals;
		}

		public UpdatesVisualsAttribute(bool changeBounds)
		{
			if (changeBounds)
				Mode = InvalidateMode.VisualsAndBounds;
			else
				Mode = InvalidateMode.Visuals;
		}

		/// <summary>
		/// Set only by the constructors and used on every property change.
		/// </summary>
		public InvalidateMode Mode { get; private set; }

		protected override void OnPropertyChanged(Automated sender, AutomatedPropertyKey property)
		{
			(sender as Element).Invalidate(Mode);
		}
	}
}
