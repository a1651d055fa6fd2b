// Stand-in for ICSharpCode.AvalonEdit's highlighting (not served here): reads an .xshd file's name, colours
// and keyword lists into a definition; the stand-in editor keeps it but does not draw colours.
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
        string Name { get; }

        /// <summary>Each keyword with the foreground of its colour.</summary>
        IDictionary<string, string> Keywords { get; }
    }

    public interface IHighlightingDefinitionReferenceResolver
    {
        IHighlightingDefinition GetDefinition(string name);
    }

    /// <summary>Holds the definitions loaded so far, by name.</summary>
    public class HighlightingManager : IHighlightingDefinitionReferenceResolver
    {
        private readonly Dictionary<string, IHighlightingDefinition> definitions = new Dictionary<string, IHighlightingDefinition>();

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        public IHighlightingDefinition GetDefinition(string name)
        {
            lock (definitions)
                return definitions.TryGetValue(name, out var definition) ? definition : null;
        }

        internal void Register(IHighlightingDefinition definition)
        {
            lock (definitions)
                definitions[definition.Name] = definition;
        }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    /// <summary>An .xshd file as read: its name, named colours and keyword lists.</summary>
    public class XshdSyntaxDefinition
    {
        public string Name { get; set; }

        public Dictionary<string, string> Colors { get; } = new Dictionary<string, string>();

        public List<KeyValuePair<string, List<string>>> Keywords { get; } = new List<KeyValuePair<string, List<string>>>();
    }

    public static class HighlightingLoader
    {
        public static XshdSyntaxDefinition LoadXshd(XmlReader reader)
        {
            var root = XDocument.Load(reader).Root;
            var definition = new XshdSyntaxDefinition { Name = (string)root.Attribute("name") };
            foreach (var element in root.Descendants())
            {
                if (element.Name.LocalName == "Color")
                    definition.Colors[(string)element.Attribute("name")] = (string)element.Attribute("foreground");
                else if (element.Name.LocalName == "Keywords")
                {
                    var words = new List<string>();
                    foreach (var word in element.Elements())
                        words.Add(word.Value.Trim());
                    definition.Keywords.Add(new KeyValuePair<string, List<string>>((string)element.Attribute("color"), words));
                }
            }
            return definition;
        }

        /// <summary>Turns the file into a definition and registers it with the resolver's manager.</summary>
        public static IHighlightingDefinition Load(XshdSyntaxDefinition syntaxDefinition, IHighlightingDefinitionReferenceResolver resolver)
        {
            var definition = new Definition(syntaxDefinition.Name);
            foreach (var keywords in syntaxDefinition.Keywords)
            {
                syntaxDefinition.Colors.TryGetValue(keywords.Key ?? "", out string foreground);
                foreach (var word in keywords.Value)
                    definition.Keywords[word] = foreground;
            }
            (resolver as HighlightingManager)?.Register(definition);
            return definition;
        }

        private class Definition : IHighlightingDefinition
        {
            public Definition(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public IDictionary<string, string> Keywords { get; } = new Dictionary<string, string>();
        }
    }
}
