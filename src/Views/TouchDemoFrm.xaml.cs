/*
 * Sets up an AvalonEdit code viewer: it loads syntax highlighting from an embedded XSHD resource,
 * adds a search panel, and builds a right-click menu for copy, select all and search. Holding left
 * Ctrl while turning the mouse wheel changes the font size within fixed limits, and a
 * TouchDemoViewModel becomes the data context.
 */
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Search;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// TouchDemoFrm.xaml 的交互逻辑
    /// </summary>
    public partial class TouchDemoFrm : UserControl
    {
        public TouchDemoFrm()
        {
            InitializeComponent();

            //实例化配置文件高亮
            string resourceName = Assembly.GetExecutingAssembly().GetName().Name + ".DordaTia.xshd";
            // The resource name is the assembly name followed by ".DordaTia.xshd"; the definition
            // is resolved against the shared HighlightingManager so it can refer to other
            // registered highlightings.
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            using (XmlTextReader reader = new XmlTextReader(s))
                rtb_ContentArea.SyntaxHighlighting = HighlightingLoader.Load(HighlightingLoader.LoadXshd(reader), HighlightingManager.Instance);

            // The installed panel is kept in a local so the Search menu item's handler can open it
            // later.
            SearchPanel thisSearchPanel = SearchPanel.Install(rtb_ContentArea.TextArea);

            // 实例化右键菜单
            ContextMenu thisContextMenu = new ContextMenu();

            MenuItem copy = new MenuItem();

            // Menu headers come from resource keys, and FindResource throws if a key is missing.
            copy.Header = this.FindResource("mc_DemoCopy");
            copy.Click += (object sender, RoutedEventArgs eventArgs) =>
            {
                // 复制事件
                rtb_ContentArea.Copy();
            };

            thisContextMenu.Items.Add(copy);

            MenuItem checkAll = new MenuItem();

            checkAll.Header = this.FindResource("mc_DemoCheckAll");
            checkAll.Click += (object sender, RoutedEventArgs eventArgs) =>
            {
                //全选事件
                rtb_ContentArea.SelectAll();
            };

            thisContextMenu.Items.Add(checkAll);

            MenuItem search = new MenuItem();
            search.Header = this.FindResource("mc_DemoSearch");
            search.Click += (object sender, RoutedEventArgs eventArgs) =>
            {
                //搜索事件
                thisSearchPanel.Open();
            };

            thisContextMenu.Items.Add(search);
            rtb_ContentArea.ContextMenu = thisContextMenu;

            // 实例化数据上下文ViewModel
            this.DataContext = new ViewModels.TouchDemoViewModel();
        }

        /// <summary>
        /// Ctrl + 滑轮 调整文字大小事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rtb_ContentArea_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only the left Ctrl key enables zoom, without scrolling; without it the wheel scrolls
            // as usual.
            e.Handled = Keyboard.IsKeyDown(Key.LeftCtrl);
            // A negative delta shrinks the text; any other delta, including zero, enlarges it.
            if (Keyboard.IsKeyDown(Key.LeftCtrl))
                if (e.Delta < 0)//缩小
                {
                    // Shrinking is allowed from 12 upward, so the smallest size is 11: at 12 one
                    // notch gives 11, and at 11 nothing changes.
                    if (rtb_ContentArea.FontSize >= 12)
                        rtb_ContentArea.FontSize--;
                }
                else
                {
                    // Likewise the largest size is 23: 22 grows to 23, and 23 stays.
                    if (rtb_ContentArea.FontSize <= 22)
                        rtb_ContentArea.FontSize++;
                }
        }
    }
}
