namespace Belrelio.Serialization
{
	/// <summary>
	/// Keeps binary data beside the XML document; the XML holds only the id that Save returns.
	/// </summary>
	public interface ISerializationBlobStorage
	{
		int Save(byte[] data);
		byte[] Load(int id);
	}
}
