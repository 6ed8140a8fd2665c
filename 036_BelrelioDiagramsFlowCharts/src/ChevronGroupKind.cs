using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     A kind of the chevron group.
	/// </summary>
	[StoredClass("Chevrons.ChevronGroupKind")]
	public class ChevronGroupKind : Immutable
	{
		/// <summary>
		/// The setters check the sealed state, so these fields change only until the instance is
		/// sealed.
		/// </summary>
		ChevronSideKind defaultSideKind;
		bool withShear;
		bool isAlternation;

		/// <summary>
		///     Constructor.
		/// </summary>
		public ChevronGroupKind()
		{
		}

		/// <summary>
		///     Constructor.
		/// </summary>
		/// <param name="defaultSideKind"> The default <see cref="ChevronSideKind"/> for the part. </param>
		/// <param name="withShear"> Gets whether a shear is used. </param>
		/// <param name="isAlternation"> Gets whether a mirror sides are used for the adjacent parts. </param>
		public ChevronGroupKind(ChevronSideKind defaultSideKind, bool withShear, bool isAlternation)
		{
			DefaultSideKind = defaultSideKind;
			WithShear = withShear;
			IsAlternation = isAlternation;
		}

		/// <summary>
		///     Gets the default <see cref="ChevronSideKind"/> for the part.
		/// </summary>
		[StoredProperty]
		public ChevronSideKind DefaultSideKind
		{
			get { return defaultSideKind; }
			set
			{
				CheckIsNotSealed();
				defaultSideKind = value;
			}
		}

		/// <summary>
		///     Gets whether a shear is used.
		/// </summary>
		[StoredProperty]
		public bool WithShear
		{
			get { return withShear; }
			set
			{
				CheckIsNotSealed();
				withShear = value;
			}
		}

		/// <summary>
		///     Gets whether a mirror sides are used for the adjacent parts.
		/// </summary>
		[StoredProperty]
		public bool IsAlternation
		{
			get { return isAlternation; }
			set
			{
				CheckIsNotSealed();
				isAlternation = value;
			}
		}

		/// <summary>
		///     When overridden in derived class returns a copy of the <see cref="Immutable"/>.
		/// </summary>
		/// <returns> A copy of the <see cref="Immutable"/>. </returns>
		public override Immutable Clone()
		{
			// The copy is built through the public constructor, so it comes back unsealed and can
			// still be edited.
			return new ChevronGroupKind(DefaultSideKind, WithShear, IsAlternation);
		}
	}
}
