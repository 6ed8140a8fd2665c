namespace Belrelio.Diagrams
{
	/// <summary>
	/// Pages kept by this collection are tied to the owner passed in.
	/// </summary>
	public class PageCollection : OwnedAutomatedCollection<Page>
	{
		/// <summary>
		/// Memberwise constructor
		/// </summary>
		/// <param name="owner">Owned of collection</param>
		public PageCollection(Automated owner) : base(owner) { }
	}
}
