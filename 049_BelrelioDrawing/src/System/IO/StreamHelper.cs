using System.Text;

namespace System.IO
{
    /// <summary>
    /// Extension helpers for raw stream I/O. Multi-byte values go through BitConverter, so byte
    /// order is the machine's own, and the reading and writing sides must agree on it.
    /// </summary>
    public static class StreamHelper
    {
        /// <summary>
        /// Reads the 32-bit signed integer from the stream.
        /// </summary>
        /// <param name="stream">
        /// The stream object.
        /// </param>
        /// <returns>
        /// A 32-bit signed integer read from the stream
        /// </returns>
        public static int ReadInt32(this Stream stream)
        {
            // Consumes exactly four bytes, the same count that Write(int) emits.
            byte[] buffer = ReadBytes(stream, 4);
            return BitConverter.ToInt32(buffer, 0);
        }

        /// <summary>
        /// Reads a fixed length string from the stream.
        /// </summary>
        /// <param name="stream">
        /// The stream object.
        /// </param>
        /// <param name="length">
        /// The length of the string.
        /// </param>
        /// <returns>
        /// The string read.
        /// </returns>
		public static string ReadString(this Stream stream, int length)
		{
            var buffer = ReadBytes(stream, length);
            // The length is a count of bytes, not characters, so a string with multi-byte UTF-8
            // characters must be read back with its encoded byte count.
            return Encoding.UTF8.GetString(buffer, 0, length);
        }

        /// <summary>
        /// Reads the specified number of bytes from the stream.
        /// </summary>
        /// <param name="stream">
        /// The stream object.
        /// </param>
        /// <param name="length">
        /// The length of the data to read.
        /// </param>
        /// <returns>
        /// A buffer containing the data read.
        /// </returns>
		public static byte[] ReadBytes(this Stream stream, int length)
		{
			var buffer = new byte[length];
			stream.ReadExactly(buffer);
			return buffer;
		}

        /// <summary>
        /// Writes the specified string to the stream using UTF8 encoding.
        /// </summary>
        /// <param name="stream">
        /// The stream object.
        /// </param>
        /// <param name="str">
        /// The string to write.
        /// </param>
        public static void Write(this Stream stream, string str)
        {
            // No length prefix is written, so the reader has to know the encoded byte count from
            // elsewhere.
            Write(stream, Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// Writes the specified byte array to the stream.
        /// </summary>
        /// <param name="stream">
        /// The stream object.
        /// </param>
        /// <param name="buffer">
        /// The buffer to write.
        /// </param>
        public static void Write(this Stream stream, byte[] buffer)
        {
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Writes the specified value to the stream.
        /// </summary>
        /// <param name="stream">
        /// The stream object.
        /// </param>
        /// <param name="val">
        /// The value to write.
        /// </param>
        public static void Write(this Stream stream, int val)
        {
            // Emits four bytes, matching what ReadInt32 consumes.
            Write(stream, BitConverter.GetBytes(val));
        }

        /// <summary>
        /// Writes the specified value to the stream.
        /// </summary>
        /// <param name="stream">
        /// The stream object.
        /// </param>
        /// <param name="val">
        /// The value to write.
        /// </param>
        public static void Write(this Stream stream, short val)
        {
            // Emits two bytes.
            Write(stream, BitConverter.GetBytes(val));
        }

        /// <summary>
        /// Aligns the stream position for writing the next word.
        /// </summary>
        /// <param name="stream">
        /// The stream object.
        /// </param>
        public static void AlignWord(this Stream stream)
        {
            // Moves forward to the next even position without writing anything, by zero or one
            // step. The stream must support setting Position.
            while (stream.Position % 2 != 0)
            {
                stream.Position++;
            }
        }
    }
}
