/*
 * The exception the serialization code throws, for example when GetTypeByName meets an
 * unregistered type name.
 */
using System;

namespace Belrelio.Serialization
{
	public class SerializationException : Exception
	{
		public SerializationException() { }

		public SerializationException(string message)
			: base(message)
		{
		}

		public SerializationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
