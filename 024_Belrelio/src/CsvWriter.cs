/*
 * Writes delimited text to a stream as UTF-8, cell by cell. needComma records whether the current
 * row already has a cell, so a delimiter goes before every cell but the first in a row, and
 * WriteNewLine resets it. Flush or Close must be called for buffered text to reach the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Belrelio
{
    public class CsvWriter
    {
        /// <summary>
        /// The separator is a semicolon; needComma refers to this delimiter.
        /// </summary>
        public const string Delimiter = ";";

        private readonly Stream stream;
        private readonly StreamWriter writer;
        private bool needComma;

        public CsvWriter(Stream stream)
        {
            this.stream = stream;
            this.writer = new StreamWriter(stream, Encoding.UTF8);
        }

        public void WriteCell(string value)
        {
            // value must not be null, since the Contains checks below dereference it.
            if (needComma)
                writer.Write(Delimiter);
            // Only values containing the delimiter, a quote or a line break are quoted, with inner quotes doubled, e.g.
            // a;"b becomes "a;""b".
            if (value.Contains(Delimiter) || value.Contains("\"") || value.Contains("\n") || value.Contains("\r"))
            {
                value = value.Replace("\"", "\"\"");
                value = "\"" + value + "\"";
            }
            writer.Write(value);
            needComma = true;
        }

        public void WriteCellLine(IEnumerable<string> values)
        {
            foreach(string value in values)
                WriteCell(value);
            WriteNewLine();
        }

        public void WriteNewLine()
        {
            writer.Write(writer.NewLine);
            needComma = false;
        }

        public void Flush()
        {
            writer.Flush();
        }

        public void Close()
        {
            writer.Close();
        }
    }
}
