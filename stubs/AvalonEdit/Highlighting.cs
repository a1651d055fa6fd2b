// Stand-in for ICSharpCode.AvalonEdit's highlighting (not served here): reads an .xshd file's name into a
// definition; the stand-in editor keeps it but does not draw colours.
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }

    /// <summary>The shared manager that definitions are loaded against.</summary>
    public class HighlightingManager
    {
        public static HighlightingManager Instance { get; } = new HighlightingManager();
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    /// <summary>An .xshd file as read: its name.</summary>
    public class XshdSyntaxDefinition
    {
        public string Name { get; set; }
    }

    public static class HighlightingLoader
    {
        public static XshdSyntaxDefinition LoadXshd(XmlReader reader)
        {
            return new XshdSyntaxDefinition { Name = (string)XDocument.Load(reader).Root.Attribute("name") };
        }

        public static IHighlightingDefinition Load(XshdSyntaxDefinition syntaxDefinition, HighlightingManager resolver)
        {
            return new Definition(syntaxDefinition.Name);
        }

        private class Definition : IHighlightingDefinition
        {
            public Definition(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}
