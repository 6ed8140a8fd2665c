/*
 * Storable pair of URL and target that can be sealed against edits. The setters call
 * CheckIsNotSealed, Url rejects null, and IsEmpty treats a whitespace-only URL as no link.
 */
namespace Belrelio.Drawing
{
	using Serialization;

	[StoredClass("Hyperlink")]
	public class ElementHyperlink: Immutable
	{
		string url = string.Empty;
		HyperlinkTarget target;

		[StoredProperty]
		public string Url { 
			get { 
				return url; 
			} 
			set { 
				CheckIsNotSealed ();
				if (value == null) {
					throw new System.ArgumentNullException ();
				}
				if (url != value) {
					url = value;
				}
			} 
		}
		[StoredProperty]
		public HyperlinkTarget Target { 
			get { 
				return target; 
			} 
			set { 
				// The sealed check sits inside the change test, so setting a sealed instance's
				// target to its current value does not throw.
				if (target != value) {
					CheckIsNotSealed ();
					target = value;
				}
			} 
		}

		public bool IsEmpty {
			get { return Url.IsNullOrWhiteSpace(); }
		}

		static ElementHyperlink empty;
		public static ElementHyperlink  Empty {
			get {
				// Built on first access and then sealed, so callers share one empty link that the
				// setters refuse to change.
				if (empty == null) {
					empty = new ElementHyperlink { Url = string.Empty };
					empty.Seal ();
				}
				return empty;
			}
		}

		public override bool Equals (object obj)
		{
			var other = obj as ElementHyperlink;
			return other != null && other.Url == Url && other.Target == Target;
		}

		public override int GetHashCode ()
		{
			// Hashing by Url alone stays consistent with Equals, since equal links share their
			// Url.
			return Url.GetHashCode ();
		}

		public override Immutable Clone ()
		{
			return new ElementHyperlink { Url = this.Url, Target = this.Target };
		}
	}
}
