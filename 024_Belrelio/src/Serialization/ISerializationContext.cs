using System;

namespace Belrelio.Serialization
{
	/// <summary>
	/// State of one serialization or deserialization run: object ids, the serializers and the
	/// work that waits until the whole document has been read.
	/// </summary>
	public interface ISerializationContext
	{
		ISerializationBlobStorage BlobStorage { get; }

		TypeSerializer GetSerializer(Type type);
		Type GetTypeByName(string name);

		int GetId(object value);
		bool IsMarkedSerialized(object value);
		void MarkSerialized(object value);

		object GetObjectByID(int id);
		void RegisterObject(object value, int id);

		bool AlwaysUsePendingSetter { get; }
		void AddPendingSetter(Action<IPropertyData, object> setValue, IPropertyData property, int refId);
		void AddSupportDeserialization(ISupportDeserialization value);
	}
}
