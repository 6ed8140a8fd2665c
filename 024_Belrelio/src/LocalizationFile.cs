/*
 * Loads localized strings from an XML stream into a two-level lookup, mapping section name to
 * string name to text, and serves them with a caller-supplied fallback. The constructor parses at
 * once. The first element must be Localization, and its language, culture and description
 * attributes fill the matching properties. Each nested Section and its String children are then
 * read. Later lookups only read the dictionaries. A missing attribute becomes an empty string.
 */
namespace Belrelio
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Xml;

  public class LocalizationFile
  {
    /// <summary>
    /// Maps section ident to a map of string ident to text. Sections that share an ident merge, and
    /// a repeated string ident keeps the last value read.
    /// </summary>
    readonly Dictionary<string, Dictionary<string, string>> sections =  new Dictionary<string, Dictionary<string, string>>();

    public LocalizationFile(Stream stream)
    {
     Read(stream);
    }

    string language = "";

    public string Language
    {
      get
      {
        return language;
      }

      set
      {
        language = value;
      }
    }

    string culture = "";

    public string Culture
    {
      get
      {
        return culture;
      }

      set
      {
        culture = value;
      }
    }

    string description = "";

    public string Description
    {
      get
      {
        return description;
      }

      set
      {
        description = value;
      }
    }



    void Read(Stream stream)
    {
      // DTDs, whitespace, comments and processing instructions are skipped, so the scanning loops
      // below see mostly elements, text and end tags.
      var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, IgnoreWhitespace = true, IgnoreComments = true, IgnoreProcessingInstructions = true, ConformanceLevel = ConformanceLevel.Auto};

      XmlReader reader = XmlReader.Create(stream, settings);
      Read(reader);
      reader.Close();
    }

    private string GetAttribute(XmlReader reader, string attributeName)
    {
      return reader.GetAttribute(attributeName) ?? "";
    }

    void Read(XmlReader reader)
    {
      // Skips the XML declaration and anything else before the first element, which is then
      // checked as the root.
      while (reader.Read())
      {
        if (reader.NodeType == XmlNodeType.Element)
          break;
      }

      if (reader.Name != "Localization")
        throw new FormatException("Root element must have name 'Localization'");

      sections.Clear();

      this.Language = GetAttribute(reader, "language");
      this.Culture = GetAttribute(reader, "culture");
      this.Description = GetAttribute(reader, "description");


      // Ends at the closing Localization tag or at the end of input. Nodes outside Section
      // elements are passed over.
      while (reader.Read()  && reader.Name != "Localization")
      {
        if (reader.Name == "Section" && reader.NodeType == XmlNodeType.Element)
        {
          var sectionName = reader.GetAttribute("ident");

          if (!sections.ContainsKey(sectionName))
            sections[sectionName] = new Dictionary<string, string>();

          Dictionary<string, string> section = sections[sectionName];

          // Consumes the section's content up to its closing Section tag and picks out String
          // elements.
          while (reader.Read() && reader.Name != "Section")
          {
            if (reader.Name == "String" && reader.NodeType == XmlNodeType.Element)
            {
              var stringName = reader.GetAttribute("ident");

              var value = "";
              // An empty String element yields an empty string. Otherwise the next node, normally
              // its text, supplies the value.
              if (!reader.IsEmptyElement)
              {
                reader.Read();
                value = reader.Value;
              }

              section[stringName] = value;
            }
          }
        }
      }
    }

    public bool ContainsString(string sectionName, string stringName)
    {
      return sections != null
        && sections.ContainsKey(sectionName)
        && sections[sectionName] != null
        && sections[sectionName].ContainsKey(stringName);
    }

    /// <summary>
    /// Returns defaultValue when either the section or the string ident is absent.
    /// </summary>
    public string GetString(string sectionName, string stringName, string defaultValue)
    {
      if (sections != null && sections.ContainsKey(sectionName))
      {
        Dictionary<string, string> section = sections[sectionName];
        if(section != null && section.ContainsKey(stringName))
          return section[stringName];
      }
      return defaultValue;
    }
  }
}
