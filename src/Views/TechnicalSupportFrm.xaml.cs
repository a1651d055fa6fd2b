/*
 * Hosts a support page: a WebView2 control with developer tools turned off once its core is ready,
 * a text box whose edits run a view model command, and a reflection helper that silences a
 * WebBrowser's script errors.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// TechnicalSupportFrm.xaml 的交互逻辑
    /// </summary>
    public partial class TechnicalSupportFrm : UserControl
    {
        public TechnicalSupportFrm()
        {
            InitializeComponent();
            // 设置 Edge 的异步环境
            InitializeWebView2Async();
            this.DataContext = new ViewModels.TechnicalSupportViewModel();

        }

        /// <summary>
        /// The cast assumes DataContext is still the view model set in the constructor; any other
        /// value makes it throw.
        /// </summary>
        private void PopText_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((ViewModels.TechnicalSupportViewModel)DataContext).TextChangedCommand.Execute(null);
        }

        private void WebBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
        }
        //主线程调用清除错误信息的方法 
        public void SuppressScriptErrors(WebBrowser wb, bool Hide)
        {
            FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fiComWebBrowser == null)
                return;
            object objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null)
                return;
            // This is a late-bound set of the COM browser's Silent property; if the field or its
            // value is absent, the method has already returned and nothing changes.
            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objComWebBrowser, new object[] { Hide });
        }

        /// <summary>
        /// CoreWebView2 exists only after the await completes, so settings must follow it; the
        /// constructor does not wait for this.
        /// </summary>
        private async void InitializeWebView2Async()
        {
            // 因为 myView 是通过 xaml 添加的，所以它会自己调用构造函数
            await this.myView.EnsureCoreWebView2Async(null);
            // 禁用开发者工具
            this.myView.CoreWebView2.Settings.AreDevToolsEnabled = false;

        }


    }
}
