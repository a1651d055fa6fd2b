using System.Windows.Controls;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// HistoryVersionFrm.xaml 的交互逻辑
    /// </summary>
    public partial class HistoryVersionFrm : UserControl
    {
        public HistoryVersionFrm()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.HistoryVersionViewModel();
        }
    }
}
