/*
 * Base for every PDF object. The constructor registers the object with its PdfFile, which gives
 * its number. Subclasses write dictionary entries through WriteBody and optional stream bytes into
 * Content. Write emits the cross-reference entry, the "N 0 obj" header, the dictionary, and a
 * stream when Content is not empty. The stream is deflated and framed as zlib when the file is
 * compressed.
 */
using System.IO;
using System.IO.Compression;

namespace Belrelio.Drawing.Pdf
{
    public abstract class PdfObject
    {
        protected abstract void WriteBody(StreamWriter writer);
        public PdfObject(PdfFile file)
        {
            PdfFile = file;
            // The number is known from construction onward, so objects can refer to each other
            // before anything is written.
            Num = file.AddObject(this);
        }

        public PdfFile PdfFile { get; }
        public int Num { get; }
        /// <summary>
        /// Forcing "\n" keeps stream line ends the same on every platform.
        /// </summary>
        public StreamWriter Content { get; } = new StreamWriter(new MemoryStream()) { NewLine = "\n" };

        public void Write(StreamWriter writer)
        {
            PdfFile.SetXRef(writer, Num);
            writer.WriteLine($"{Num} 0 obj");
            // WriteBody must leave the dictionary open; it is closed either by the /Length line or
            // by the lone ">>" below.
            writer.Write("<<");
            WriteBody(writer);
            // Flushing before reading Length makes buffered text count toward the stream size.
            Content.Flush();
            if (Content.BaseStream.Length > 0)
            {
                if (PdfFile.Compressed)
                {
                    var memoryStream = new MemoryStream();
                    using (var deflateStream = new DeflateStream(memoryStream, CompressionLevel.Optimal, true))
                    {
                        Content.Flush();
                        // Content was written from the start, so it is rewound before being
                        // copied.
                        Content.BaseStream.Position = 0;
                        Content.BaseStream.CopyTo(deflateStream);
                    }
                    // The length adds 2 for the zlib header bytes and 4 for the Adler-32 trailer
                    // written below, which are not in memoryStream.
                    writer.WriteLine($"/Length {memoryStream.Length + 6} /Filter /FlateDecode>>");
                    writer.WriteLine("stream");
                    writer.Flush();
                    writer.BaseStream.WriteByte(0x78);
                    writer.BaseStream.WriteByte(0xda);
                    memoryStream.Position = 0;
                    memoryStream.CopyTo(writer.BaseStream);
                    // The checksum is over the uncompressed Content bytes, matching the zlib
                    // format.
                    WriteAdler32(writer.BaseStream, ((MemoryStream)Content.BaseStream).ToArray());
                }
                else
                {
                    Content.Flush();
                    writer.WriteLine($"/Length {Content.BaseStream.Length}>>");
                    writer.WriteLine("stream");
                    writer.Flush();
                    Content.BaseStream.Position = 0;
                    Content.BaseStream.CopyTo(writer.BaseStream);
                }

                // Puts an end-of-line between the stream data and the endstream keyword.
                writer.WriteLine("");
                writer.WriteLine("endstream");
            }
            else
            {
                writer.WriteLine(">>");
            }
            writer.WriteLine("endobj");
            writer.Flush();
        }

        /// <summary>
        /// The zlib format ends with a big-endian Adler-32 checksum of the uncompressed data.
        /// </summary>
        protected static void WriteAdler32(Stream stream, byte[] data)
        {
            // For the single byte 1: A = 2 and B = 2, so the trailer is 00 02 00 02.
            uint adlerA = 1, adlerB = 0;
            foreach (var value in data)
            {
                // 65521 is the largest prime below 65536, the modulus Adler-32 uses.
                adlerA = (adlerA + value) % 65521;
                adlerB = (adlerB + adlerA) % 65521;
            }
            stream.Write(new[] { (byte)(adlerB >> 8), (byte)adlerB, (byte)(adlerA >> 8), (byte)adlerA }, 0, 4);
        }
    }
}
