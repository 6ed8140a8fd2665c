/*
 * Parses the start of an OpenType/TrueType stream inside the constructor, so the stream must be
 * positioned at the font's first byte. It reads the big-endian table directory. For the "name"
 * table it jumps to the naming records, collects each string's length and offset, and reads those
 * strings. ReadWord and ReadDWord reverse the bytes before BitConverter, which turns the
 * big-endian file data into host order on a little-endian machine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Belrelio.Drawing.Pdf
{
    public class OpenTypeFont
    {
        private Stream stream;
        private BinaryReader r;
        private uint version;

        public OpenTypeFont(Stream stream)
        {
            this.stream = stream;
            r = new BinaryReader(stream);
            Read();
        }

        class NameRecord
        {
            public uint Length;
            public uint Offset;
        }

        void Read()
        {
            // The offset table is 12 bytes: a 32-bit version, then numTables, searchRange,
            // entrySelector and rangeShift as 16-bit values.
            version = ReadDWord();
            var numTables = ReadWord();
            var searchRange = ReadWord();
            var entrySelector = ReadWord();
            var rangeShift = ReadWord();

            // Each table record is 16 bytes: a 4-byte tag, then a checksum, an offset and a length
            // as 32-bit values.
            for (int i = 0; i < numTables; i++)
            {
                var tag = ReadString(4);
                var checkSum = ReadDWord();
                var offset = ReadDWord();
                var length = ReadDWord();
                if (tag == "name")
                {
                    // Remembers the directory position so the loop can continue with the next
                    // table record after jumping into the name table.
                    var save = stream.Position;
                    stream.Seek(offset, SeekOrigin.Begin);

                    var format = ReadWord();
                    var count = ReadWord();
                    var stringOffset = ReadWord();

                    var nameRecords = new List<NameRecord>();

                    for (int j = 0; j < count; j++)
                    {
                        // Skips platformID, encodingID, languageID and nameID (2 bytes each),
                        // leaving the length and offset of each 12-byte name record.
                        Skip(2 + 2 + 2 + 2);
                        var length2 = ReadWord();
                        var offset2 = ReadWord();

                        var record = new NameRecord { Offset = offset2, Length = length2 };
                        nameRecords.Add(record);
                    }

                    var position = stream.Position;

                    foreach (var nameRecord in nameRecords)
                    {
                        // Each string is decoded as UTF-8, whatever platform encoding its record
                        // declares.
                        stream.Seek(position + stringOffset + nameRecord.Offset, SeekOrigin.Begin);
                        ReadString((int)nameRecord.Length);
                    }


                    stream.Position = save;
                }
            }
        }

        void Skip(int len)
        {
            stream.Position += len;
        }

        string ReadString(int len)
        {
            var buff = new Byte[len];
            stream.Read(buff, 0, len);
            return Encoding.UTF8.GetString(buff, 0, len);
        }

        uint ReadDWord()
        {
            // The bytes 00 01 00 00 are reversed to 00 00 01 00, which a little-endian
            // BitConverter reads as 0x00010000.
            return BitConverter.ToUInt32(r.ReadBytes(4).Reverse().ToArray(), 0);
        }

        uint ReadWord()
        {
            return BitConverter.ToUInt16(r.ReadBytes(2).Reverse().ToArray(), 0);
        }
    }
}
