/*
 * Hosts the guide selection view on a GuideSelectViewModel and passes the closing of the series
 * drop-down on to the view model's SeriesSelectCommand. Two buttons open a web page with the
 * system's default handler, and each picks one of two addresses by App.ObjZhSc.
 */
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.ViewModels;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// GuideSelectFrm.xaml 的交互逻辑
    /// </summary>
    public partial class GuideSelectFrm : UserControl
    {
        
        public GuideSelectFrm()
        {
            InitializeComponent();
            this.DataContext = new GuideSelectViewModel();
        }

        /// <summary>
        /// Runs the command with a null parameter every time the drop-down closes, whether or not
        /// the selection changed; the cast fails if DataContext is no longer a
        /// GuideSelectViewModel.
        /// </summary>
        private void Series_DropDownClosed(object sender, EventArgs e)
        {
            ((GuideSelectViewModel)DataContext).SeriesSelectCommand.Execute(null);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Hyperlink only carries the Uri; when App.ObjZhSc is true the first address
                // is opened, otherwise the second.
                var link = new Hyperlink();
                if (App.ObjZhSc)
                {
                    link.NavigateUri = new Uri("https://www.vendor.example/cn/product/method.aspx?num=1");

                    if (link != null)
                        Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));
                }
                else
                {
                    link.NavigateUri = new Uri("http://www.vendor.example/en/product/method.aspx?num=1");

                    if (link != null)
                        Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));
                }

            }
            catch  { }
        }

        private void Btn_DataSheetSearch_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from building the Uri or starting the process is caught and dropped,
            // so a failed open shows nothing to the user.
            try
            {
                var link = new Hyperlink();
                if(App.ObjZhSc)
                {
                    link.NavigateUri = new Uri("https://www.vendor.example/cn/product/index.aspx");

                    if (link != null)
                        Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));
                }
                else
                {
                    link.NavigateUri = new Uri("https://www.vendor.example/en/product/index.aspx");

                    if (link != null)
                        Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri));
                }
                
            }
            catch { }
        }
    }
}
