using System.Windows;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// 新版本下载进度窗口；关闭时（DialogResult 为 false）调用方取消下载
    /// </summary>
    public partial class UpgradeFrm : Window
    {
        public UpgradeFrm()
        {
            InitializeComponent();
        }

        public string FileName
        {
            get => txt_FileName.Text;
            set => txt_FileName.Text = value;
        }

        public string NewVersion
        {
            get => txt_NewVersion.Text;
            set => txt_NewVersion.Text = value;
        }

        public string Size
        {
            get => txt_Size.Text;
            set => txt_Size.Text = value;
        }

        public int ProgressValue
        {
            get => (int)bar_Progress.Value;
            set => bar_Progress.Value = value;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
