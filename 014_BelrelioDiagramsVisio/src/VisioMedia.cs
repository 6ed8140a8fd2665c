/*
 * Holds embedded media bytes keyed by path and looks entries up by file name alone, ignoring the
 * directory part of both sides.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Belrelio.Diagrams.Visio
{
    public class VisioMedia : Dictionary<string, byte[]>
    {
        public byte[] Resolve(string target)
        {
            // Returns the first key match in dictionary enumeration order, or null when none
            // matches.
            return this.Keys.Where(key => IsMatch(key, target)).Select(key => this[key]).FirstOrDefault();
        }

        private static bool IsMatch(string key, string target)
        {
            return GetName(key) == GetName(target);
        }

        private static string GetName(string path)
        {
            return Path.GetFileName(path);
        }
    }
}
