using System.Windows.Controls;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// ContactUsFrm.xaml 的交互逻辑
    /// </summary>
    public partial class ContactUsFrm : UserControl
    {
        public ContactUsFrm()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.ContactUsViewModel();
        }
    }
}
