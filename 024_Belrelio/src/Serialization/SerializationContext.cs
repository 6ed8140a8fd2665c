/*
 * Keeps the state of one run: serializing marks objects already written and numbers them through
 * an ObjectIdMap, while deserializing registers each object under its id, queues reference setters
 * for ids not yet read, and collects objects to be told when reading ends. ApplyPendingSetters and
 * ApplyEndDeserialization run those queues and empty them.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Serialization
{
	public class SerializationContext : ISerializationContext
	{
		Serializer serializer;
		ObjectIdMap idMap;
		HashSet<object> serialized = new HashSet<object>();
		Dictionary<int, object> objects = new Dictionary<int, object>();
		List<Action> pendingSetters = new List<Action>();
		List<ISupportDeserialization> deserializing = new List<ISupportDeserialization>();

		/// <summary>
		/// Without a shared map every run numbers its objects from 0.
		/// </summary>
		public SerializationContext(Serializer serializer, ISerializationBlobStorage blobStorage, ObjectIdMap sharedObjectIdMap = null)
		{
			this.serializer = serializer;
			this.BlobStorage = blobStorage;
			// A shared map keeps ids, and the objects found by them, across runs.
			this.idMap = sharedObjectIdMap ?? new ObjectIdMap();
		}

		public ISerializationBlobStorage BlobStorage { get; private set; }

		public bool AlwaysUsePendingSetter { get; set; }

		public TypeSerializer GetSerializer(Type type)
		{
			var result = serializer.Metadata.GetSerializer(type);
			if (result == null)
				throw new SerializationException("Can't serialize object. Unknown type: " + type);
			return result;
		}

		public Type GetTypeByName(string name)
		{
			return serializer.Metadata.GetTypeByName(name);
		}

		public int GetId(object value)
		{
			return idMap.GetId(value);
		}

		public bool IsMarkedSerialized(object value)
		{
			return serialized.Contains(value);
		}

		public void MarkSerialized(object value)
		{
			serialized.Add(value);
		}

		public object GetObjectByID(int id)
		{
			object value;
			// Objects registered in this run come first; the shared map answers only for ids this
			// run has not registered.
			if (objects.TryGetValue(id, out value))
				return value;
			return idMap.GetObjectByID(id);
		}

		public void RegisterObject(object value, int id)
		{
			// A repeated id replaces the earlier object.
			objects[id] = value;
		}

		public void AddPendingSetter(Action<IPropertyData, object> setValue, IPropertyData property, int refId)
		{
			// The lookup runs inside the closure, so an object registered after this call is still
			// found when the setters are applied.
			pendingSetters.Add(() => setValue(property, GetObjectByID(refId)));
		}

		public void AddSupportDeserialization(ISupportDeserialization value)
		{
			deserializing.Add(value);
		}

		/// <summary>
		/// Sets the references to objects that were read after the objects referring to them.
		/// </summary>
		public void ApplyPendingSetters()
		{
			foreach (var setter in pendingSetters)
				setter();
			// Cleared so a second call does not set the same references again.
			pendingSetters.Clear();
		}

		public void ApplyEndDeserialization()
		{
			foreach (var value in deserializing)
				value.EndDeserialization();
			deserializing.Clear();
		}
	}
}
