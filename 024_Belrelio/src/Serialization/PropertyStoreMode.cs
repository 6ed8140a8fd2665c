namespace Belrelio.Serialization
{
	/// <summary>
	/// How a stored property whose value can't be written as an attribute is saved.
	/// </summary>
	public enum PropertyStoreMode
	{
		/// <summary>Written as a child element.</summary>
		Inline,
		/// <summary>The mode of a plain [StoredProperty]: the value is the element's content, an
		/// attribute when it fits, else a child element, as Inline.</summary>
		Content = Inline,
		/// <summary>Written as the id of an object that is stored elsewhere in the document.</summary>
		Reference,
		/// <summary>A link back to an owner (a connector's master and slave): written and read as a Reference.</summary>
		BackLink = Reference
	}
}
