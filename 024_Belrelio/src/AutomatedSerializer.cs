/*
 * Extends the class serializer so that Automated elements read and write their automated
 * properties alongside ordinary ones. When reading, a name is resolved first against extension
 * properties, then against the type's own automated properties, then through the base lookup. When
 * writing, the element's defined properties come first and the base serializer's properties
 * follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio
{
    /// <summary>
    /// Responsible for serialization of Automated elements.
    /// </summary>
    public class AutomatedSerializer : ClassSerializer
    {
        public AutomatedSerializer(Type type, StoredClassAttribute storedAttribute)
            : base(type, storedAttribute)
        {

        }

        protected override IPropertyData GetProperty(string name)
        {
            // A dotted name marks an extension property, which is found in the static registry
            // that AutomatedType fills; the dictionary indexer throws if that name was never
            // registered.
            if (name.Contains("."))
                return new AutomatedPropertyData(AutomatedType.extensionProperties[name]);
            else
            {
                // The type's own property table is built on the first lookup and reused
                // afterwards.
                if (automatedProperties == null)
                    CreateAutomatedProperties();

                if (automatedProperties.Contains(name))
                    return automatedProperties[name];
                else
                    return base.GetProperty(name);
            }
        }

        PropertyDataCollection automatedProperties;
        
        void CreateAutomatedProperties()
        {
            automatedProperties = new PropertyDataCollection();
            var definitions = AutomatedType.GetModelType(Type).Properties;
            foreach (var automatedProperty in definitions)
                automatedProperties.Add(new AutomatedPropertyData(automatedProperty));
        }

        /// <summary>
        /// This is a deferred iterator: nothing runs until enumeration, and the element's defined
        /// properties are yielded before the base ones.
        /// </summary>
        protected override IEnumerable<IPropertyData> GetPropertiesToSerialize(object target)
        {
            {
                var automated = target as Automated;
                foreach (var property in automated.GetDefinedProperties())
                    yield return new AutomatedPropertyData(property);
                foreach (var ns in base.GetPropertiesToSerialize(target))
                    yield return ns;
            }
        }
    }
}
