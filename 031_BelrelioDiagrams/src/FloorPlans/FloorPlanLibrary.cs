/*
 * Returns SVG text for a floor-plan symbol by key. It reads the manifest resource
 * "Belrelio.Diagrams.FloorPlans.Library.<key>.svg" from this assembly and keeps the text in a
 * static dictionary, so the load runs once per key.
 */
using System.Reflection;
using System.Collections.Generic;
using System.IO;

namespace Belrelio.Diagrams.FloorPlans;

public static class FloorPlanLibrary
{
    private static Dictionary<string, string> lib = new Dictionary<string, string>();

    public static string GetSvg(string key)
    {
        return lib.GetOrCreate(key,
            k => LoadFromResource(k));
    }

    private static string LoadFromResource(string key)
    {
        var assembly = typeof(FloorPlanLibrary).GetTypeInfo().Assembly;
        // A missing resource yields a null stream, which makes the StreamReader constructor throw
        // ArgumentNullException.
        return new StreamReader(assembly.GetManifestResourceStream("Belrelio.Diagrams.FloorPlans.Library." + key + ".svg")).ReadToEnd();
    }
}
