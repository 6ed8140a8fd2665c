/*
 * Builds, on first access, a map from font family to style name to file path by scanning a few
 * fixed directories for TrueType files and reading each file's name table with big-endian reads.
 * Parse records which family a file belongs to and which style slot it fills; InitFonts then fills
 * missing Regular, Bold, Italic and BoldItalic slots from an existing file and drops families that
 * got no file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Belrelio.Drawing
{
    public static class TTFHelper
    {
        private static Dictionary<string, Dictionary<string, string>> fonts;
        public static Dictionary<string, Dictionary<string, string>> Fonts
        {
            get
            {
                if (fonts == null)
                    InitFonts();
                return fonts;
            }
        }

        static void InitFonts()
        {
            fonts = new Dictionary<string, Dictionary<string, string>>();
            var ttdir = new string[]
            {
                    "/system/fonts",
                    "/system/font",
                    "/data/fonts"
            };

            foreach (var dir in ttdir)
            {
                // A failing directory is skipped and scanning goes on with the next one.
                try
                {
                    if (Directory.Exists(dir))
                        foreach (string file in Directory.GetFiles(dir, "*.ttf"))
                            Parse(file);
                }
                catch { }
            }
            var empty = new List<string>();
            // Missing slots fall back to Regular, or to the first found file, which then also
            // becomes Regular, so each kept family ends with all four slots.
            foreach (string family in fonts.Keys)
            {
                Dictionary<string, string> variants = fonts[family];
                string sample = "";
                if (variants.Values.Count > 0)
                {
                    if (variants.ContainsKey("Regular"))
                    {
                        sample = variants["Regular"];
                    }
                    else
                    {
                        sample = variants.Values.First();
                        variants.Add("Regular", sample);
                    }

                    if (!variants.ContainsKey("Bold")) variants.Add("Bold", sample);
                    if (!variants.ContainsKey("Italic")) variants.Add("Italic", sample);
                    if (!variants.ContainsKey("BoldItalic")) variants.Add("BoldItalic", sample);
                }
                else empty.Add(family);
            }
            // Removal waits until after the loop because removing keys while enumerating them
            // would throw.
            foreach (string family in empty) fonts.Remove(family);
        }

        static void Parse(string fileName)
        {
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    string family = "";
                    int ttf = reader.ReadDWord();
                    // Only files starting with one of three accepted signatures are read further.
                    if (ttf == 0x74727565 || ttf == 0x00010000 || ttf == 0x4F54544F)
                    {
                        int tables = reader.ReadWord();
                        // After the table count six header bytes are skipped; each table record
                        // then holds a tag, four skipped bytes, the table's offset and its length.
                        reader.Skip(6);
                        for (int table = 0; table < tables; table++)
                        {
                            int tag = reader.ReadDWord();
                            reader.Skip(4);
                            int start = reader.ReadDWord();
                            int length = reader.ReadDWord();
                            if (tag == 0x6E616D65) // name table
                            {
                                reader.BaseStream.Seek(start, SeekOrigin.Begin);
                                byte[] name = reader.ReadBytes(length);
                                // In the name table the record count sits at byte 2, the string
                                // storage offset at byte 4, and 12-byte records start at byte 6,
                                // so record 2 begins at byte 30.
                                int count = name.GetWord(2);
                                for (int record = 0; record < count; record++)
                                {
                                    int pos = record * 12 + 6;
                                    int platformId = name.GetWord(pos);
                                    /// <summary>
                                    /// The word at offset 6 of each record decides its use here:
                                    /// value 1 sets the current family, value 2 assigns this file
                                    /// to a style slot of that family.
                                    /// </summary>
                                    int encodingId = name.GetWord(pos + 6);
                                    if (platformId != 3) continue; // look for Microsoft platform only
                                    if (encodingId == 1)
                                    {
                                        family = name.GetString(record);
                                        if (!fonts.ContainsKey(family))
                                            fonts.Add(family, new Dictionary<string, string>());
                                    }
                                    else if (encodingId == 2 && family != "")
                                    {
                                        string type = name.GetString(record);
                                        // Bold and Italic together are tested first so a combined
                                        // style does not land in the Bold or Italic slot alone;
                                        // any other style string goes to Regular.
                                        if (type.Contains("Bold") && type.Contains("Italic"))
                                            fonts[family]["BoldItalic"] = fileName;
                                        else if (type.Contains("Bold"))
                                            fonts[family]["Bold"] = fileName;
                                        else if (type.Contains("Italic"))
                                            fonts[family]["Italic"] = fileName;
                                        else fonts[family]["Regular"] = fileName;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        static string GetString(this byte[] table, int pos)
        {
            // The string's length is at byte 8 of its record and its offset at byte 10, counted
            // from the storage offset: storage at 100 plus offset 20 starts at byte 120. The text
            // is decoded as big-endian UTF-16.
            int length = table.GetWord(pos * 12 + 6 + 8);
            int start = table.GetWord(pos * 12 + 6 + 10) + table.GetWord(4);
            return new UnicodeEncoding(true, false).GetString(table, start, length);
        }

        public static int ReadDWord(this BinaryReader reader)
        {
            // Font data is big-endian, so the bytes are reversed before BitConverter reads them;
            // 00 00 01 02 gives 258 on a little-endian machine.
            return BitConverter.ToInt32(reader.ReadBytes(4).Reverse().ToArray(), 0);
        }

        public static int ReadWord(this BinaryReader reader)
        {
            return BitConverter.ToInt16(reader.ReadBytes(2).Reverse().ToArray(), 0);
        }

        public static void Skip(this BinaryReader reader, int count)
        {
            reader.BaseStream.Position += count;
        }

        public static int GetWord(this byte[] buffer, int offset)
        {
            // Combines two bytes as an unsigned big-endian value, so 01 02 gives 258.
            return (buffer[offset] << 8) | buffer[offset + 1];
        }
    }
}
