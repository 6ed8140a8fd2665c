namespace Belrelio.Serialization
{
	/// <summary>
	/// An object that is told when the serializer starts reading it and when the whole document
	/// has been read, so it can resolve what it holds only after that.
	/// </summary>
	public interface ISupportDeserialization
	{
		void BeginDeserialization();
		void EndDeserialization();
	}
}
