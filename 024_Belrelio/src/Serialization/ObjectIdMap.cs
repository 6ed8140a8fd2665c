/*
 * Gives each distinct object a sequential integer id, starting at 0, and keeps both directions. An
 * object seen twice gets the same id, and an id maps back to its object. Distinctness follows the
 * objects' Equals and GetHashCode.
 */
using System.Collections.Generic;

namespace Belrelio.Serialization
{
	public class ObjectIdMap
	{
		Dictionary<int, object> objRefs = new Dictionary<int, object>();
		Dictionary<object, int> ids = new Dictionary<object, int>();
		int counter = 0;

		public object GetObjectByID(int id)
		{
			object val;
			if (objRefs.TryGetValue (id, out val))
				return val;
			else
				return null;
		}

		public int GetId (object value)
		{
			int id;
			if (!ids.TryGetValue (value, out id)) {
				id = counter++;
				ids.Add (value, id);
				objRefs.Add (id, value);
			}
			return id;
		}
	}

}
