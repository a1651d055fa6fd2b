using System.Windows.Controls;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// CodeToolFrm.xaml 的交互逻辑
    /// </summary>
    public partial class CodeToolFrm : UserControl
    {
        public CodeToolFrm()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.CodeToolViewModel();
        }
    }
}
