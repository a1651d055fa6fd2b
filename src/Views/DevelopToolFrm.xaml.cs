using System.Windows.Controls;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// DevelopToolFrm.xaml 的交互逻辑
    /// </summary>
    public partial class DevelopToolFrm : UserControl
    {
        public DevelopToolFrm()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.DevelopToolViewModel();
        }
    }
}
