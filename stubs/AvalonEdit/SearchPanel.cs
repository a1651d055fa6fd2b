// Stand-in for ICSharpCode.AvalonEdit's search panel (not served here): a small box over the text area;
// Enter selects the next match (ignoring case), Escape closes it; Ctrl+F opens it.
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Search
{
    public class SearchPanel
    {
        private readonly TextArea textArea;
        private readonly Popup popup;
        private readonly TextBox searchBox = new TextBox { Width = 200 };

        private SearchPanel(TextArea textArea)
        {
            this.textArea = textArea;
            popup = new Popup { PlacementTarget = textArea, Placement = PlacementMode.Relative, StaysOpen = false, Child = searchBox };
            searchBox.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Enter)
                    FindNext();
                else if (e.Key == Key.Escape)
                    popup.IsOpen = false;
            };
        }

        public static SearchPanel Install(TextArea textArea)
        {
            var panel = new SearchPanel(textArea);
            textArea.CommandBindings.Add(new CommandBinding(ApplicationCommands.Find, (sender, e) => panel.Open()));
            return panel;
        }

        public void Open()
        {
            popup.IsOpen = true;
            searchBox.Focus();
        }

        private void FindNext()
        {
            string text = textArea.Text;
            if (string.IsNullOrEmpty(searchBox.Text))
                return;
            int start = textArea.SelectionStart + textArea.SelectionLength;
            int found = start < text.Length ? text.IndexOf(searchBox.Text, start, StringComparison.OrdinalIgnoreCase) : -1;
            if (found < 0)
                found = text.IndexOf(searchBox.Text, StringComparison.OrdinalIgnoreCase);
            if (found < 0)
                return;
            textArea.Select(found, searchBox.Text.Length);
            textArea.ScrollToLine(textArea.GetLineIndexFromCharacterIndex(found));
        }
    }
}
