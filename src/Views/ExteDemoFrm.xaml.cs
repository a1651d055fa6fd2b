/*
 * Shows text in an AvalonEdit editor, rtb_ContentArea, with a syntax definition read from an
 * embedded XSHD resource, a search panel and a context menu for copy, select all and search. The
 * constructor sets things up in order: highlighting, then the search panel that the menu's search
 * item reuses, then the menu, then the view model as DataContext. The preview wheel handler turns
 * left-Ctrl wheel turns into font size steps.
 */
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Search;
using DordaTia.CodeAssistant.ViewModels;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// ExteDemoFrm.xaml 的交互逻辑
    /// </summary>
    public partial class ExteDemoFrm : UserControl
    {

        /// <summary>
        /// Created with the control; the same instance becomes the DataContext at the end of the
        /// constructor.
        /// </summary>
        private ViewModels.ExteDemoViewModel exteDemoViewModel = new ViewModels.ExteDemoViewModel();
        public ExteDemoFrm()
        {
            InitializeComponent();
            // The syntax file is an embedded resource whose manifest name is the assembly name
            // plus ".DordaTia.xshd"; renaming the assembly or moving the file changes that name.
            string resourceName = Assembly.GetExecutingAssembly().GetName().Name + ".DordaTia.xshd";
            using (System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (XmlTextReader reader = new XmlTextReader(stream))
                {
                    // The XSHD is parsed first and then resolved against
                    // HighlightingManager.Instance, so the definition can refer to definitions
                    // registered there.
                    var customHighlightingDefinition = HighlightingLoader.LoadXshd(reader);

                    this.rtb_ContentArea.SyntaxHighlighting = HighlightingLoader.Load(customHighlightingDefinition, HighlightingManager.Instance);
                }
            }

            //搜尋框的新增
            var searchPanel = SearchPanel.Install(rtb_ContentArea.TextArea);


            var cm = new ContextMenu();
            var copy = new MenuItem();
            // FindResource reads the header once, so later changes to the resource do not update
            // the menu, and a key missing from the resources throws here.
            copy.Header = this.FindResource("mc_DemoCopy");
            copy.Click += (sender, eventArgs) =>
            {
                rtb_ContentArea.Copy();
            };
            cm.Items.Add(copy);

            var checkAll = new MenuItem();
            checkAll.Header = this.FindResource("mc_DemoCheckAll");
            checkAll.Click += (sender, eventArgs) =>
            {
                rtb_ContentArea.SelectAll();
            };
            cm.Items.Add(checkAll);

            var search = new MenuItem();
            search.Header = this.FindResource("mc_DemoSearch");
            search.Click += (sender, eventArgs) =>
            {
                // Opens the panel installed above, which this closure captures.
                searchPanel.Open();
            };
            cm.Items.Add(search);
            rtb_ContentArea.ContextMenu = cm;
            this.DataContext = exteDemoViewModel;

        }

        /// <summary>
        /// Only the left Ctrl key zooms, without scrolling; a plain wheel turn falls through and
        /// scrolls as usual.
        /// </summary>
        private void rtb_ContentArea_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (e.Delta < 0)
                {
                    // The bound is tested before the step, so sizes stop at 11 and 23. From 12,
                    // one notch down gives 11, and further notches then change nothing; likewise
                    // 22 grows to 23 and stops.
                    if (rtb_ContentArea.FontSize >= 12)
                        rtb_ContentArea.FontSize -= 1;
                }
                else
                {
                    if (rtb_ContentArea.FontSize <= 22)
                        rtb_ContentArea.FontSize += 1;
                }
                e.Handled = true;
                return;
            }

        }
    }
}
