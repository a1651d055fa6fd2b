using System.Windows.Controls;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// Notification.xaml 的交互逻辑：一条新闻的详情
    /// </summary>
    public partial class Notification : UserControl
    {
        public Notification(int id)
        {
            InitializeComponent();
            this.DataContext = new ViewModels.HomePageViewModel(id);
        }
    }
}
