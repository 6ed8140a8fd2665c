using System.Collections.Generic;

namespace Belrelio
{
    /// <summary>
    /// Tells whether an optional feature of the program (for example "ToolboxCustomization") is
    /// on; every feature is on unless the program turns it off.
    /// </summary>
    public interface IFeaturesService
    {
        bool this[string feature] { get; }
    }

    public class FeaturesService : IFeaturesService
    {
        private readonly HashSet<string> disabledFeatures = new HashSet<string>();

        public bool this[string feature]
        {
            get { return !disabledFeatures.Contains(feature); }
        }

        public void DisableFeature(string feature)
        {
            disabledFeatures.Add(feature);
        }
    }
}
