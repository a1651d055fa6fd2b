using System.Windows.Controls;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// LoadingMask.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingMask : UserControl
    {
        public LoadingMask()
        {
            InitializeComponent();
        }
    }
}
