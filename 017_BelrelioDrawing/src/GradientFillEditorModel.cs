/*
 * Edits a gradient fill through a selected stop index, exposing that stop's color and its offset
 * as a percentage. Every edit clones Fill, changes the clone, seals it and assigns it back, so the
 * current fill object is never changed in place. A selection change or UpdateCore raises
 * notifications, refreshes commands and invalidates GradientLine, which draws from the same Fill
 * and StopIndex.
 */
namespace Belrelio.Drawing
{
	public abstract class GradientFillEditorModel<T> : FillTypeEditorModelOfT<T>, IGradientFillEditorModel
		where T : GradientFillBase
	{
		/// <summary>
		/// Index into Fill.Stops of the selected stop; UpdateCore resets it to 0 when it falls out
		/// of range.
		/// </summary>
		int stopIndex;

		public GradientFillEditorModel(IContainer container, FillEditorService service)
			: base(container, service)
		{
			GradientLine = new GradientLineEditorModel(container, this);
		}

		public override bool IsGradient
		{
			get { return true; }
		}

		public override Color Color
		{
			get
			{
				if (Fill == null)
					return Color.Transparent;
				return Fill.Stops[StopIndex].Color;
			}
			set
			{
				if (Fill != null && Fill.Stops.Count > stopIndex)
				{
					var gradient = Fill.GetTypedClone();
					gradient.Stops[StopIndex].Color = value;
					gradient.Seal();
					Fill = gradient;
				}
			}
		}

		/// <summary>
		/// A stored offset of 0.25 reads as 25, and setting 40 stores 0.4.
		/// </summary>
		public double Offset
		{
			get
			{
				if (Fill == null)
					return 0;
				return Fill.Stops[StopIndex].Offset * 100;
			}
			set
			{
				if (Fill != null && Fill.Stops.Count > stopIndex)
				{
					var gradient = Fill.GetTypedClone();
					gradient.Stops[StopIndex].Offset = value / 100;
					gradient.Seal();
					Fill = gradient;
				}
			}
		}

		/// <summary>
		/// Only inner stops can move; the first and last stay pinned at the ends.
		/// </summary>
		public bool CanMoveOffset
		{
			get { return Fill != null && StopIndex != 0 && StopIndex != Fill.Stops.Count - 1; }
		}

		public int StopIndex
		{
			get { return stopIndex; }
			set
			{
				if (stopIndex != value)
				{
					stopIndex = value;
					RaisePropertyChanged("StopIndex");
					RaisePropertyChanged("Color");
					RaisePropertyChanged("Offset");
					RaisePropertyChanged("CanMoveOffset");
					UpdateCommands();
					GradientLine.Invalidate();
				}
			}
		}

		public GradientLineEditorModel GradientLine { get; private set; }

		[Command]
		public void SelectNextStop()
		{
			// Wraps around, so going next from the last stop selects index 0.
			StopIndex = StopIndex < Fill.Stops.Count - 1 ? StopIndex + 1 : 0;
		}

		[Command]
		public void SelectPreviousStop()
		{
			StopIndex = StopIndex > 0 ? StopIndex - 1 : Fill.Stops.Count - 1;
		}

		[Command]
		public void DeleteGradientStop()
		{
			if (DeleteGradientStopIsEnabled())
			{
				var gradient = Fill.GetTypedClone();
				gradient.Stops.RemoveAt(stopIndex);
				gradient.Seal();

				// Being enabled means the selected stop is an inner one, so the selection steps
				// back to the stop before the removed one.
				if (StopIndex > 0)
					StopIndex -= 1;

				Fill = gradient;
			}
		}

		/// <summary>
		/// Needs at least three stops and an inner selection, so both end stops always remain.
		/// </summary>
		public bool DeleteGradientStopIsEnabled()
		{
			return Fill != null && Fill.Stops.Count > 2 && StopIndex != 0 && StopIndex != Fill.Stops.Count - 1;
		}

		GradientFillBase IGradientFillEditorModel.Fill
		{
			get { return Service.Fill as GradientFillBase; }
			set { Service.Fill = value; }
		}

		[Command]
		public void AddGradientStop()
		{
			// The new stop goes after the selected one, or before the last stop when the last is
			// selected. With offsets 0, 0.5 and 1 and stop 0 selected, nextIndex is 1, and the new
			// stop is inserted there at 0.25 with a color interpolated between stops 0 and 1.
			var nextIndex = StopIndex == Fill.Stops.Count - 1 ? Fill.Stops.Count - 1 : StopIndex + 1;
			var stop1 = Fill.Stops[nextIndex - 1];
			var stop2 = Fill.Stops[nextIndex];

			var offset = (stop1.Offset + stop2.Offset) / 2;
			var color = FillUtilities.CalculateColor(stop1.Offset, stop2.Offset, offset, stop1.Color, stop2.Color);

			var gradient = Fill.GetTypedClone();
			gradient.Stops.Insert(nextIndex, new GradientFillStop(color, offset));
			gradient.Seal();
			Fill = gradient;
			StopIndex = nextIndex;
		}

		public override void UpdateCore()
		{
			// A replacement fill may have fewer stops, so the selection is fixed before notifying.
			if (StopIndex > Fill.Stops.Count - 1)
				StopIndex = 0;
			base.UpdateCore();
			RaisePropertyChanged("Offset");
			RaisePropertyChanged("CanMoveOffset");
			UpdateCommands();
			GradientLine.Invalidate();
		}
	}
}
