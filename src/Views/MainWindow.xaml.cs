/*
 * Runs the main window. It binds a MainViewModel, closes itself when that model reports IsClose,
 * and stores SetNavNull in GlobalHandler so other views, such as HomePageFrm's contact button, can
 * uncheck the navigation radio buttons. The window's own buttons drag it, minimize it, toggle
 * maximize and shut the application down, while the popup handlers open or close Pop.
 */
using DordaTia.CodeAssistant.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            var mainViewModel = new ViewModels.MainViewModel();
            this.DataContext = mainViewModel;
            // 安装更新或拒绝强制更新后 IsClose 为 true：关闭窗口
            mainViewModel.PropertyChanged += (sender, e) =>
            {
                // Both the property name and the value are checked, so raising IsClose with false
                // leaves the window open.
                if (e.PropertyName == "IsClose" && mainViewModel.IsClose)
                {
                    // Invoke runs Close on the window's dispatcher thread even if the event
                    // arrives from another thread.
                    Dispatcher.Invoke(Close);
                }
            };

            GlobalHandler.SetNavNull = SetNavNull;

            //取得目前螢幕工作區域，防止使用者調整最大化視窗時超過螢幕範圍
            this.MaxHeight = SystemParameters.WorkArea.Height;
        }

        /// <summary>
        /// The glyph is updated on every size change rather than in the button handler, so it stays
        /// right however the state changed.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                button_MaxSize.Content = "❐";
            }
            else
            {
                button_MaxSize.Content = "☐";
            }
        }

        private void Navigation_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down and throws otherwise, hence the check.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void button_MiniSize_Click(object sender, RoutedEventArgs e) //最小化
        {
            WindowState = WindowState.Minimized;
        }

        private void button_MaxSize_Click(object sender, RoutedEventArgs e) //最大化
        {
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
            else
            {
                WindowState = WindowState.Maximized;
            }
        }

        private void button_Close_Click(object sender, RoutedEventArgs e) //關閉
        {
            // Shutdown ends the whole application, unlike the IsClose path, which only closes this
            // window.
            Application.Current.Shutdown();
        }

        private void PopButton_Click(object sender, RoutedEventArgs e)
        {
            Pop.IsOpen = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Only direct RadioButton children of NavPanel are unchecked, the same as in
            // SetNavNull, and then Pop is closed.
            foreach (var item in NavPanel.Children)
            {
                if (item is RadioButton)
                {
                    (item as RadioButton).IsChecked = false;
                }

            }

            Pop.IsOpen = false;
        }

        private void ButtonCheck_Click(object sender, RoutedEventArgs e)
        {
            Pop.IsOpen = false;
        }

        private void SetNavNull()
        {
            foreach (var item in NavPanel.Children)
            {
                if (item is RadioButton)
                {
                    (item as RadioButton).IsChecked = false;
                }

            }
        }
    }
}
