using System.Windows.Controls;
using DordaTia.CodeAssistant.Service;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// ProductsFrm.xaml 的交互逻辑：一个产品的详情
    /// </summary>
    public partial class ProductsFrm : UserControl
    {
        public ProductsFrm(int index)
        {
            InitializeComponent();
            this.DataContext = new ShowProductsService(new HttpRestClient(), "ShowProducts").GetSingleProductsOffline(index);
        }
    }
}
