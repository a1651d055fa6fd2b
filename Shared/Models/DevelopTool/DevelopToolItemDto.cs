/*
 * One development tool entry; Title and Description are plain properties, while the ToolSheetLink
 * setter raises PropertyChanged.
 */
using System.ComponentModel;

namespace DordaTia.CodeAssistant.Shared.Models.DevelopTool
{
    /// <summary>
    /// 开发工具条目；ToolSheetLink 在列表显示后才填入，所以发出变更通知
    /// </summary>
    public class DevelopToolItemDto : INotifyPropertyChanged
    {
        private string toolSheetLink;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get; set; }

        public string Description { get; set; }

        public string ToolSheetLink
        {
            get => toolSheetLink;
            set
            {
                toolSheetLink = value;
                // Raised on every assignment, including during offline loading by reflection, when
                // no handler is attached yet.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToolSheetLink)));
            }
        }
    }
}
