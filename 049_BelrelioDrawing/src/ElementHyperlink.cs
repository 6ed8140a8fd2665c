/*
 * Holds a hyperlink's URL and target as a stored value that can be sealed against change. Equality
 * compares both URL and target.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	[StoredClass("Hyperlink")]
	public class ElementHyperlink: Immutable
	{
		[StoredProperty]
		public string Url
		{
			get { return url; }
			set
			{
				// The seal check runs before the null check, even when the value is unchanged.
				CheckIsNotSealed();
				if (value == null)
					throw new ArgumentNullException();
				if (url != value)
				{
					url = value;
				}
			}
		}
		private string url = string.Empty;

		private HyperlinkTarget target;
		[StoredProperty]
		public HyperlinkTarget Target
		{
			get { return target; }
			set
			{
				if (target != value)
				{
					// Unlike Url, the seal check runs only when the value actually changes.
					CheckIsNotSealed();
					target = value;
				}
			}
		}

		public bool IsEmpty
		{
			// A URL that is only whitespace also counts as empty.
			get { return string.IsNullOrWhiteSpace(Url); }
		}

		private static ElementHyperlink empty;

		/// <summary>
		/// Created lazily on first access and sealed, so every caller shares one read-only
		/// instance.
		/// </summary>
		public static ElementHyperlink Empty
		{
			get
			{
				if (empty == null)
				{
					empty = new ElementHyperlink{Url = string.Empty};
					empty.Seal();
				}
				return empty;
			}
		}

		public override bool Equals(object obj)
		{
			var hyperlink = obj as ElementHyperlink;
			if (hyperlink == null)
				return false;
			return hyperlink.Url == Url && hyperlink.Target == Target;
		}

		public override int GetHashCode()
		{
			// Hashes Url only, so values that are Equal always share a hash.
			return Url.GetHashCode();
		}

		public override Immutable Clone()
		{
			// The copy is not sealed here, so callers can edit it.
			return new ElementHyperlink {Url = Url, Target = Target};
		}
	}
}
