using System;

namespace Belrelio.Serialization
{
	/// <summary>
	/// Represents an exception thrown when serialization problem occurs.
	/// </summary>
	[ExcludeDocumentation]
	public class SerializationException : Exception
	{
		/// <summary>
		/// The constructors pass through to Exception, so the message and the inner cause are kept
		/// for callers.
		/// </summary>
		public SerializationException()
		{

		}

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
