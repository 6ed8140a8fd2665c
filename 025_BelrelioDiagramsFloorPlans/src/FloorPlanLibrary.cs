/*
 * Returns floor-plan SVG text for a key, read from an embedded resource of this assembly, by
 * passing a loader and the key to GetOrCreate on a shared static dictionary.
 */
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace Belrelio.Diagrams.FloorPlans
{
    public static class FloorPlanLibrary
    {
        private static Dictionary<string,string> lib = new Dictionary<string,string>();
        public static string GetSvg(string key)
        {
            return lib.GetOrCreate(key,(k)=>
            {
                return LoadFromResource(k);
            });
        }

        private static string LoadFromResource(string key)
        {
            var assembly = typeof(FloorPlanLibrary).GetTypeInfo().Assembly;
            // For example, key "office" is read from resource
            // "Belrelio.Diagrams.FloorPlans.Library.office.svg".
            return new StreamReader(assembly.GetManifestResourceStream("Belrelio.Diagrams.FloorPlans.Library." + key + ".svg")).ReadToEnd();
        }
    }
}
