// Stand-in for ICSharpCode.AvalonEdit (not served here): a plain text editor over a TextBox. It shows its
// Document's text; the highlighting definition is kept but not drawn.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;

[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : ContentControl
    {
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
            "Document", typeof(TextDocument), typeof(TextEditor), new PropertyMetadata(null, OnDocumentChanged));

        public TextEditor()
        {
            TextArea = new TextArea();
            Content = TextArea;
            Document = new TextDocument();
        }

        public TextArea TextArea { get; }

        public TextDocument Document
        {
            get => (TextDocument)GetValue(DocumentProperty);
            set => SetValue(DocumentProperty, value);
        }

        public IHighlightingDefinition SyntaxHighlighting { get; set; }

        public void Copy() => TextArea.Copy();

        public void SelectAll() => TextArea.SelectAll();

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (TextEditor)d;
            if (e.OldValue is TextDocument oldDocument)
                oldDocument.TextChanged -= editor.ShowText;
            if (e.NewValue is TextDocument newDocument)
                newDocument.TextChanged += editor.ShowText;
            editor.ShowText(null, null);
        }

        private void ShowText(object sender, System.EventArgs e)
        {
            TextArea.Text = Document?.Text ?? "";
        }
    }
}

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>The editing area: a read-only, scrolling, monospaced text box.</summary>
    public class TextArea : TextBox
    {
        public TextArea()
        {
            IsReadOnly = true;
            AcceptsReturn = true;
            AcceptsTab = true;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            FontFamily = new System.Windows.Media.FontFamily("Consolas, Courier New");
            // Null set explicitly, so a right click opens the editor's menu rather than the TextBox's own
            ContextMenu = null;
            // The search panel keeps focus, so its match must stay drawn
            IsInactiveSelectionHighlightEnabled = true;
        }
    }
}

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>The editor's text; the editor shows it again whenever it changes.</summary>
    public class TextDocument
    {
        private string text = "";

        public event System.EventHandler TextChanged;

        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }
    }
}
