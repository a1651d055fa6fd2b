using System.Windows;
using DordaTia.CodeAssistant.ViewModels;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// 下载进度窗口；关闭时（DialogResult 为 false）调用方取消下载
    /// </summary>
    public partial class DownLoadFrm : Window
    {
        private readonly DownLoadViewModel viewModel = new DownLoadViewModel();

        public DownLoadFrm()
        {
            InitializeComponent();
            this.DataContext = viewModel;
        }

        public string FileName
        {
            get => viewModel.FileName;
            set => viewModel.FileName = value;
        }

        public string Size
        {
            get => viewModel.Size;
            set => viewModel.Size = value;
        }

        public int Progress
        {
            set => viewModel.Progress = value.ToString();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
